/*
 * Declares two enums: TrackingType lists three tracking options, ZoneType three zones.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

namespace hive
{
	public enum TrackingType{
		PARTYTRACK,
		ADJUST,
		TUNE,
	}
	public enum ZoneType{
		SANDBOX,
		TEST,
		REAL,
	}
}
