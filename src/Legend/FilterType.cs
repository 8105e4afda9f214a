/*
 * Names three list filters, numbered from zero: Release, Team and Position.
 */
using UnityEngine;
using LitJson;

namespace Legend
{
	public enum FilterType
	{
		Release = 0,
		Team,
		Position,
	}
}
