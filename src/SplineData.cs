/*
 * Holds four position curves of 257 floats each and seven square tables, from 4×4 up to 10×10, all
 * filled by copying raw bytes from one binary resource. Initialize must run first: it sizes every
 * array and then reads them in a fixed order, so the file layout must match that order exactly.
 * Callers fetch an array by index through GetPositionData, or by side length through GetRapGTable,
 * and get null for any other value.
 */
using System;
using UnityEngine;

public class SplineData
{
	[HideInInspector]
	public float[] SPPosition0;
	[HideInInspector]
	public float[] SPPosition1;
	[HideInInspector]
	public float[] SPPosition2;
	[HideInInspector]
	public float[] SPPosition3;
	[HideInInspector]
	public float[] rapGTable4;
	[HideInInspector]
	public float[] rapGTable5;
	[HideInInspector]
	public float[] rapGTable6;
	[HideInInspector]
	public float[] rapGTable7;
	[HideInInspector]
	public float[] rapGTable8;
	[HideInInspector]
	public float[] rapGTable9;
	[HideInInspector]
	public float[] rapGTable10;

	/// <summary>
	/// Each position array gets SPL_WEIGHT+1 entries, which is 257 floats, so indices 0 through 256
	/// inclusive are valid.
	/// </summary>
	const int SPL_WEIGHT = 256;


	//-----------------------------------------------------
	public SplineData()
	{
	}


	//-----------------------------------------------------
	public bool Initialize()
	{
		SPPosition0 = new float[SPL_WEIGHT+1];
		SPPosition1 = new float[SPL_WEIGHT+1];
		SPPosition2 = new float[SPL_WEIGHT+1];
		SPPosition3 = new float[SPL_WEIGHT+1];
		// Each table holds dim×dim floats; for example, rapGTable7 has 7×7 = 49 entries.
		rapGTable4 = new float[16];
		rapGTable5 = new float[25];
		rapGTable6 = new float[36];
		rapGTable7 = new float[49];
		rapGTable8 = new float[64];
		rapGTable9 = new float[81];
		rapGTable10 = new float[100];

		return ReadSplineData();
	}

	bool ReadSplineData()
	{
		TextAsset packageTextAsset = Resources.Load("Table/spline_data.bytes") as TextAsset;
		byte[] tableByte = packageTextAsset.bytes;

		System.IO.MemoryStream stream = new System.IO.MemoryStream(tableByte);
		System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
		byte[] buff;

		// Each byte count is the array length times four bytes per float: 257 × 4 = 1028 for each
		// curve, and 49 × 4 = 196 for the 7×7 table. Buffer.BlockCopy copies the bytes unchanged,
		// so the values take the platform's byte order. If the file is too short for any block,
		// the copy throws.
		buff = reader.ReadBytes(1028);
		Buffer.BlockCopy(buff, 0, SPPosition0, 0, 1028);
		buff = reader.ReadBytes(1028);
		Buffer.BlockCopy(buff, 0, SPPosition1, 0, 1028);
		buff = reader.ReadBytes(1028);
		Buffer.BlockCopy(buff, 0, SPPosition2, 0, 1028);
		buff = reader.ReadBytes(1028);
		Buffer.BlockCopy(buff, 0, SPPosition3, 0, 1028);
		buff = reader.ReadBytes(64);
		Buffer.BlockCopy(buff, 0, rapGTable4, 0, 64);
		buff = reader.ReadBytes(100);
		Buffer.BlockCopy(buff, 0, rapGTable5, 0, 100);
		buff = reader.ReadBytes(144);
		Buffer.BlockCopy(buff, 0, rapGTable6, 0, 144);
		buff = reader.ReadBytes(196);
		Buffer.BlockCopy(buff, 0, rapGTable7, 0, 196);
		buff = reader.ReadBytes(256);
		Buffer.BlockCopy(buff, 0, rapGTable8, 0, 256);
		buff = reader.ReadBytes(324);
		Buffer.BlockCopy(buff, 0, rapGTable9, 0, 324);
		buff = reader.ReadBytes(400);
		Buffer.BlockCopy(buff, 0, rapGTable10, 0, 400);

		// Returns true once every block has been copied; a missing or short file surfaces as an
		// exception rather than as false.
		reader.Close();
		stream.Close();

		return true;
	}

	//-----------------------------------------------------
	public float[] GetPositionData( int pos )
	{
		// Indices 0 to 3 map to the four curves, and any other value returns null, so callers must
		// check the result before indexing it.
		switch( pos )
		{
		case 0:
			return SPPosition0;
		case 1:
			return SPPosition1;
		case 2:
			return SPPosition2;
		case 3:
			return SPPosition3;
		}
		return null;
	}

	//-----------------------------------------------------
	public float[] GetRapGTable( int dim )
	{
		// Selects by side length, not by list position; for example, GetRapGTable(8) returns the
		// 64-entry table.
		switch( dim )
		{
		case 4:
			return rapGTable4;
		case 5:
			return rapGTable5;
		case 6:
			return rapGTable6;
		case 7:
			return rapGTable7;
		case 8:
			return rapGTable8;
		case 9:
			return rapGTable9;
		case 10:
			return rapGTable10;
		}
		return null;
	}
	//-----------------------------------------------------
	void Clear()
	{
		SPPosition0 = null;
		SPPosition1 = null;
		SPPosition2 = null;
		SPPosition3 = null;
		rapGTable4 = null;
		rapGTable5 = null;
		rapGTable6 = null;
		rapGTable7 = null;
		rapGTable8 = null;
		rapGTable9 = null;
		rapGTable10 = null;
	}
	
	void Update()
	{
	}
}
