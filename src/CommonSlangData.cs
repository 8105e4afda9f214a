/*
 * Plain row type pairing a numeric id with a string value.
 */
using UnityEngine;
using Manage;

public class CommonSlangData
{
	public int uID;
	public string value;
}
