/*
 * Keeps an in-memory list of ball records, which are loaded from and saved to a line-per-value
 * text layout, and tracks a current index for browsing them. The constructor clears the list and
 * fills it through LoadData. LoadData and the insert methods share lastID, so new records get IDs
 * above the loaded ones. DeleteData and the Get methods move curIndex, which always indexes into
 * ballList.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class BallDataManager {
	private List<BallData> ballList;
	
	// 2010.01.26 
	// 현재 선택된 공의 인덱스 
	private int curIndex;
	
	// 2010.01.26
	// 현재 선택된 공의 정보 
	private BallData curBallData;
	
	/// <summary>
	/// GetID pre-increments this, so after a load ending with uID 1000005 (raised to 1000006 at the
	/// end of LoadData), the next insert receives 1000007.
	/// </summary>
	private int lastID = 1000000; 
	
	public BallDataManager(TextAsset ta) {
		ballList = new List<BallData>();
		LoadData(ta);
	}
	
	private int GetID() {
		return ++lastID;
	} 
	
	/// <summary>
	/// Only the first count entries of SPMax and SPMin are copied, so both arrays need at least
	/// count elements or the loop throws.
	/// </summary>
	public void InsertData(string name,int count,Vector3[] SPMax,Vector3[] SPMin,float fInTime,float fOutTime,float fMinSpeed,float fMaxSpeed,float fThrowViewThrowRatio,float fHitViewThrowRatio) {
		BallData d = new BallData();
		d.uID = GetID();
		d.dataName = name;
		d.count = count;
		d.SPMax = new Vector3[count];
		d.SPMin = new Vector3[count];
		
		// 2010.01.26
		// 시간 정보 추가 
		d.inTime = fInTime;
		d.outTime = fOutTime;
		
		// 2010.01.26
		// 속도 추가
		d.minSpeed = fMinSpeed;
		d.maxSpeed = fMaxSpeed;
				
		// 2009.11.25  
		// 추가 
		d.throwViewThrowRatio = fThrowViewThrowRatio;
		d.hitViewThrowRatio = fHitViewThrowRatio;
				
		for(int i=0;i<count;i++) {
			d.SPMax[i] = SPMax[i];
			d.SPMin[i] = SPMin[i];
		}			
		ballList.Add(d);		
	}
	
	public BallData InsertData(string name) {
		BallData d = new BallData();
		d.uID = GetID();
		d.dataName = name;
		ballList.Add(d);
		return d;		
	}
	
	/// <summary>
	/// Only the first record whose name matches is removed. Returning right after Remove keeps the
	/// foreach from advancing over the changed list, which would throw. curIndex drops to 0 whether
	/// or not a match was found.
	/// </summary>
	public void DeleteData(string name) {
		foreach(BallData d in ballList) {
			if(d.dataName==name) {
				ballList.Remove(d);
				// 2010.01.26
				// 현재 선택된 공의 인덱스는 0으로 
				this.curIndex = 0;
				return;
			}
		}
		// 2010.01.26
		// 현재 선택된 공의 인덱스는 0으로 
		this.curIndex = 0;
	}
	
	private void Clear() {
		ballList.Clear();
	}
			
	/// <summary>
	/// Record layout: uID, name, count, count×3 max floats, count×3 min floats, then inTime,
	/// outTime, minSpeed, maxSpeed and the two ratios. A malformed or missing line makes int.Parse
	/// or float.Parse throw.
	/// </summary>
	public void LoadData(TextAsset ta) {
		Clear();
		
		MemoryStream ms = new MemoryStream(ta.bytes);
		StreamReader sr = new StreamReader(ms);
		
		string s;
		int count;
		// Vector3 is a struct, so each array slot gets its own copy of v.
		Vector3 v = new Vector3();
		BallData d = null;

		// The first header line is parsed and then overwritten; only the second line, the record
		// count, drives the loop.
		s = sr.ReadLine();
		count = int.Parse(s);
		s = sr.ReadLine();
		count = int.Parse(s);
		
		for(int i=0;i<count;i++) {
			d = new BallData();
			
			s = sr.ReadLine();
			d.uID = int.Parse(s);
			
			// 2010.01.26
			lastID = d.uID;
			
			d.dataName = sr.ReadLine();
			s = sr.ReadLine();
			d.count = int.Parse(s);
									
			d.SPMax = new Vector3[d.count];		
			for(int j=0;j<d.count;j++) {				
				s = sr.ReadLine();
				v.x = float.Parse(s);
				s = sr.ReadLine();
				v.y = float.Parse(s);
				s = sr.ReadLine();
				v.z = float.Parse(s);
				d.SPMax[j] = v;
			}
			
			d.SPMin = new Vector3[d.count];
			for(int j=0;j<d.count;j++) {	
				s = sr.ReadLine();
				v.x = float.Parse(s);
				s = sr.ReadLine();
				v.y = float.Parse(s);
				s = sr.ReadLine();
				v.z = float.Parse(s);
				d.SPMin[j] = v;
			}
			
			// 2010.01.26
			// 시간 정보 추가 
			s = sr.ReadLine();
			d.inTime = float.Parse(s);
			s = sr.ReadLine();
			d.outTime = float.Parse(s);
			
			// 2010.01.26
			// 속도 정보 추가 
			s = sr.ReadLine();
			d.minSpeed = float.Parse(s);
			s = sr.ReadLine();
			d.maxSpeed = float.Parse(s);
			
			// 2009.11.25 
			// 추가     
			s = sr.ReadLine();
			d.throwViewThrowRatio = float.Parse(s);
			s = sr.ReadLine();
			d.hitViewThrowRatio = float.Parse(s);
			
			ballList.Add(d);
		}
		
		// lastID holds the last record's uID here, not the largest one.
		lastID++;
			
		sr.Close();
	}
	
	/// <summary>
	/// The filename is appended directly to Application.dataPath. The layout matches what LoadData
	/// reads, with "1" as the first header line.
	/// </summary>
	public void SaveData(string filename) {
		FileInfo fi = new FileInfo(Application.dataPath+filename);
		StreamWriter sr = fi.CreateText();
		
		sr.WriteLine("1");
		sr.WriteLine(ballList.Count.ToString());
		
		foreach(BallData d in ballList) {
			sr.WriteLine(d.uID.ToString());
			sr.WriteLine(d.dataName);
			sr.WriteLine(d.count.ToString());
			
			for(int i=0;i<d.count;i++) {
				sr.WriteLine(d.SPMax[i].x.ToString());
				sr.WriteLine(d.SPMax[i].y.ToString());
				sr.WriteLine(d.SPMax[i].z.ToString());
			}
			for(int i=0;i<d.count;i++) {
				sr.WriteLine(d.SPMin[i].x.ToString());
				sr.WriteLine(d.SPMin[i].y.ToString());
				sr.WriteLine(d.SPMin[i].z.ToString());
			}
			
			// 2010.01.26
			// 시간 정보 추가 
			sr.WriteLine(d.inTime.ToString());
			sr.WriteLine(d.outTime.ToString());
			
			// 2010.01.26
			// 속도 정보 추가 
			sr.WriteLine(d.minSpeed.ToString());
			sr.WriteLine(d.maxSpeed.ToString());
			
			// 2009.11.25 
			// 추가     
			sr.WriteLine(d.throwViewThrowRatio.ToString());
			sr.WriteLine(d.hitViewThrowRatio.ToString());
		}
		
		sr.Close();
	}
	
	/// <summary>
	/// Throws when the list is empty.
	/// </summary>
	public BallData GetFirstBallData() {
		this.curIndex = 0;
		return ballList[0];
	}
	
	// 2010.01.26
	// 현재 인덱스에 맞는 공을 얻어냄 
	public BallData GetCurBallData() {
		// An out-of-range index falls back to 0 rather than throwing, except when the list is
		// empty.
		if(this.curIndex < 0) {
			curIndex = 0;
		} else {
			if(ballList.Count <= curIndex) {
				curIndex = 0;
			} 
		}
			
		return ballList[this.curIndex];
	}

	// 2010.01.26
	public BallData GetPrevBallData() {
		// Stops at the first record instead of wrapping: from index 0 it stays at 0.
		curIndex--;
		if(curIndex < 0) {
			curIndex = 0;
		} else {			
			if(ballList.Count > curIndex) {
			} else {				
				curIndex = ballList.Count - 1;
			}
		}		
		return ballList[curIndex];
	}
		
	// 2010.01.26
	public BallData GetNextBallData() {
		// Wraps past the end. With 3 records, index 2 becomes 3 and then 0.
		curIndex++;
		if(ballList.Count > curIndex) {
		} else {	
			curIndex = 0;
		}
		if(curIndex < 0) {
			curIndex = 0;
		}
		return ballList[curIndex];
	}
}
