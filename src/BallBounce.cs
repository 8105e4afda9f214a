/*
 * Simulates a launched ball as a fixed-length chain of bounce segments, each held in a
 * BallBounceItem. Callers set the mass, the two launch angles, the rotation and the start
 * position, then call AddForce. AddForce fills the segments in order until one fails, and each
 * segment's impact position, angles and accumulated time become the next segment's start. The
 * force is also scaled down by the surface each segment hits. Afterwards the query methods only
 * read the stored segments, mapping a time or a distance to a segment and a position.
 */
using UnityEngine;

public class BallBounce
{
	//공 만큼.
	private BallBounceItem[] m_BallBounceItem;


	//공 종류에 따라서 바뀌는 스테이터스
	private float m_fMass;					//질량
	//초구 일구의 종류
	//LD, LH, MD, MH, RD, RH
	private float m_fLRDegree;				//각도
	private float m_fLHDegree;				//고각
	private float m_fForce;					//초기힘
	private float m_fLiveTime;
	private Vector3 m_v3StartPos = Vector3.zero;
	private Quaternion m_QRotate = Quaternion.identity;

	public BallBounce()
	{
		// Every slot is filled before Initialize runs, because Initialize calls Initialize on each
		// item and would throw on a null slot.
		m_BallBounceItem = new BallBounceItem[PhysicsUtil.cfBallImpactCount];
		for(int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			m_BallBounceItem[i] = new BallBounceItem();
		}
		Initialize();
	}
	~BallBounce()
	{
	}

	public void Initialize()
	{
		m_v3StartPos = Vector3.zero;
		m_fMass = 0;
		m_fLRDegree = 0;
		m_fLHDegree = 0;
		m_fForce = 0;

		m_QRotate = Quaternion.identity;

		for(int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
			m_BallBounceItem[i].Initialize();
		m_fLiveTime = 0.0f;
	}

	public void SetMass(float fMass)
	{
		m_fMass = fMass;
	}
	public void SetLHDegree(float fDegree)
	{
		m_fLHDegree = fDegree;
	}
	public float GetLHDegree()
	{
		return m_fLHDegree;
	}
	public void SetLRDegree(float fDegree)
	{
		m_fLRDegree = fDegree;
	}
	public float GetLRDegree()
	{
		return m_fLRDegree;
	}
	public void SetRotation(Quaternion qt)
	{
		m_QRotate = qt;
	}
	public Quaternion GetRotation()
	{
		return m_QRotate;
	}
	public void SetStartPos(Vector3 v3Pos)
	{
		m_v3StartPos = v3Pos;
	}
	public Vector3 GetStartPos()
	{
		return m_v3StartPos;
	}
	public float GetLiveTime()
	{
		return m_fLiveTime;
	}
	public BallBounceItem GetBallBounceItem(int index)
	{
		return m_BallBounceItem[index];
	}
	//실제 물질 수치가 아닌 감쇄 수치
	private float CalcAttenValue(float fLHDegree, float matAttenValue)
	{
		// Piecewise linear in the absolute high angle, scaled by the material value. From 0 to 15
		// degrees it blends cfBoundAtten1 to cfBoundAtten2, from 15 to 30 it blends cfBoundAtten2
		// to cfBoundAtten3, and from 30 to 90 it blends cfBoundAtten3 to cfBoundAtten4. At 90 or
		// more the material value comes back unscaled. Example: 45 degrees gives t = (45 - 30) /
		// 60 = 0.25, a quarter of the way from cfBoundAtten3 toward cfBoundAtten4.
		float fAbsLHDegree = Mathf.Abs(fLHDegree);
		if(fAbsLHDegree < 15)
			return Mathf.Lerp(PhysicsUtil.cfBoundAtten1, PhysicsUtil.cfBoundAtten2, fAbsLHDegree / 15.0f) * matAttenValue;
		else if(fAbsLHDegree >= 15 && fAbsLHDegree < 30)
			return Mathf.Lerp(PhysicsUtil.cfBoundAtten2, PhysicsUtil.cfBoundAtten3, ((fAbsLHDegree - 15.0f) / 15.0f)) * matAttenValue;
		else if(fAbsLHDegree >= 30 && fAbsLHDegree < 90)
			return Mathf.Lerp(PhysicsUtil.cfBoundAtten3, PhysicsUtil.cfBoundAtten4, (fAbsLHDegree - 30.0f) / 60.0f) * matAttenValue;
		else if(fAbsLHDegree >= 90)
			return matAttenValue;
		else
			return matAttenValue;
	}
	public bool AddForce(float fForce, bool bConverted)
	{
		float fMass = 0.0f,
		      fLRDegree = 0.0f,
		      fLHDegree = 0.0f,
		      fImpactForce = 0.0f;
		Vector3 v3Pos = Vector3.zero;
		Quaternion qInitRotate = Quaternion.identity;
		BallBounceItem bbItem = null;


		// When bConverted is false, the raw value passes through PhysicsUtil.ConvertForce; when it
		// is true, the value is used as given.
		if(bConverted == false)//단위를 변화시킴 라인당 속도 -> 실제 이동속도
			m_fForce = PhysicsUtil.ConvertForce(fForce);
		else
			m_fForce = fForce;

		// Restarts at zero and adds each segment's impact time, so after a full run it is the
		// total time over all segments.
		m_fLiveTime = 0.0f;

		//초기 변수
		fMass = m_fMass;
		fLRDegree = m_fLRDegree;
		fLHDegree = m_fLHDegree;
		fImpactForce = m_fForce;
		v3Pos = m_v3StartPos;
		//회전
		qInitRotate = m_QRotate;

		for(int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			bbItem = m_BallBounceItem[i];
			// A false return from a segment aborts the run. Later segments then keep their earlier
			// state, and the live time holds only a partial sum.
			bbItem.Initialize();

			bbItem.SetMass(fMass);
			bbItem.SetLRDegree(fLRDegree);
			bbItem.SetLHDegree(fLHDegree);
			bbItem.SetRotate(qInitRotate);
			bbItem.SetStartPos(v3Pos);
			bbItem.SetStartTime(m_fLiveTime);

			if(bbItem.AddForce(fImpactForce, true, false, 0, 0.0f) == false)
				return false;

			//다음 바운드의 시작 정보
			v3Pos = bbItem.GetImpactPos();
			fLRDegree = bbItem.GetImpactLRDegree();
			fLHDegree = bbItem.GetImpactLHDegree();
			// The next rotation is rebuilt from the impact's horizontal angle alone; any tilt in
			// the launch rotation does not carry over.
			qInitRotate = Quaternion.Euler(0, fLRDegree, 0);
			m_fLiveTime += bbItem.GetImpactTime();

			// Scales the force for the next segment by the attenuation for the surface just hit,
			// using the impact high angle. Normal, HomerunChecker and Max share the normal factor,
			// and any attribute not listed leaves the force unchanged.
			switch(bbItem.GetImapctMeshAttribute())
			{
			case MeshAttribute.NN_Normal:
			case MeshAttribute.HR_HomerunChecker:
			case MeshAttribute.Max:
				fImpactForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundNormal);
				break;
			case MeshAttribute.MD_Mound:
				fImpactForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundMound);
				break;
			case MeshAttribute.HD_Stand:
				fImpactForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundStand);
				break;
			case MeshAttribute.WB_Web:
				fImpactForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundWeb);
				break;
			case MeshAttribute.HD_Cement:
				fImpactForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundCement);	
				break;
			case MeshAttribute.FS_Fence:
				fImpactForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundFence);
				break;
			case MeshAttribute.IR_WireMesh:
				fImpactForce *= CalcAttenValue(fLHDegree, PhysicsUtil.cfBoundWire);
				break;
			}
		}
		return true ;
	}
	//-----transform정보 넘겨주는 부분
	public Vector3 GetPosition(float fTime)
	{
		// Takes the first segment whose time range holds fTime and evaluates it at the time
		// relative to that segment's start. A time outside every range returns Vector3.zero, which
		// looks the same as a real origin.
		for(int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			if(m_BallBounceItem[i].CheckMyTimeRange(fTime))
			{
				return m_BallBounceItem[i].CalcPosition(fTime - m_BallBounceItem[i].GetStartTime());
			}
		}
		return Vector3.zero;
	}
	/// <summary>
	/// Unlike the one-argument overload, fTime here is local to the segment.
	/// </summary>
	public Vector3 GetPosition(int index, float fTime)
	{
		return m_BallBounceItem[index].CalcPosition(fTime);
	}
	public Vector3 GetImpactPosition(int index)
	{
		return m_BallBounceItem[index].GetImpactPos();
	}
	public Vector3 GetYPos(int index, float fHeight, out float fTime)
	{
		return m_BallBounceItem[index].GetYPos(fHeight, out fTime);
	}
	//out of bound를 체크
	public bool IsOverFence(out int index)
	{
		for(int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			if(m_BallBounceItem[i] != null)
			{
				if(m_BallBounceItem[i].IsOverFence() == true)
				{
					index = i;
					return true;
				}
			}
		}
		// A value of -1 means no segment reported leaving the field.
		index = -1;
		return false;
	}
	public float GetImpactTime(int index)
	{
		// Returns the segment's end time.
		return m_BallBounceItem[index].GetEndTime();
	}
	//펜스 충돌을 체크
	public bool IsCollision(out Vector3 collisionPos, out int index)
	{
		for(int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			if(m_BallBounceItem[i] != null)
			{
				if(m_BallBounceItem[i].GetFenceCollision() == true)
				{
					collisionPos = m_BallBounceItem[i].GetImpactPos();
					index = i;
					return true;
				}
			}
		}
		collisionPos = Vector3.zero;
		// A value of -1 means no segment reported a fence hit.
		index = -1;
		return false;
	}
	public float GetZPosTime(int index, float zPos)
	{
		return m_BallBounceItem[index].GetZPosTime(zPos);
	}
	public float GetZPosTime(float zPos)
	{
		float fCurImpact = 0.0f;
		// Subtracts each segment's impact Z from the remaining distance until the distance falls
		// inside a segment, then adds that segment's start time. Example: impacts of 30 and 20
		// with zPos 40 leave 10 inside the second segment. A distance beyond every segment returns
		// 0.
		for(int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			fCurImpact = m_BallBounceItem[i].GetImpactZPos();
			if(zPos > fCurImpact)
			{
				zPos -= fCurImpact;
			}
			else
			{
				return m_BallBounceItem[i].GetStartTime() + m_BallBounceItem[i].GetZPosTime(zPos);
			}
		}
		return 0.0f;
	}
	//v3Position : 현재의 공의 위치 정보
	//변환 후의 결과 값
	public bool CheckBoundPosition(Vector3 v3Position, out Vector3 v3Result)
	{
		// This is a straight-line distance from the launch point, not a Z offset.
		float fZDistance = Vector3.Distance(m_v3StartPos, v3Position); //초구로부터의 거리
		float fMinZDistance = 0.0f;
		
		//BallImpact (발사된 공이 bound되는 지점이 몇번 있는지)
		for(int i = 0; i < PhysicsUtil.cfBallImpactCount; i++)
		{
			//각각의 bounding 정보들마다
			fMinZDistance = Vector3.Distance(m_BallBounceItem[i].GetImpactPos(), m_v3StartPos);

			// Returns at the first segment whose impact is no farther from the start than the
			// point. Segment 0 uses the full distance; later segments first subtract the previous
			// impact's distance. A point nearer than every impact gives false and Vector3.zero.
			if(fZDistance >= fMinZDistance)//초구의 거리 보다 크거나 같다면
			{
				//impact시킨다.
				if(i == 0)//첫번째 불운드
				{
					float fTime = m_BallBounceItem[i].GetZPosTime(fZDistance);//impact되는 시간
					v3Result = GetPosition(i, fTime);
					return true;
				}
				else 
				{
					Vector3 v3preVelocity = m_BallBounceItem[i - 1].GetImpactPos();//기존 바운드로
					float fPreDistance = Vector3.Distance(m_v3StartPos, v3preVelocity);
					fZDistance -= fPreDistance;
					float fTime = m_BallBounceItem[i].GetZPosTime(fZDistance);
					v3Result = GetPosition(i, fTime);
					return true;
				}
			}
		}
		v3Result = Vector3.zero;
		return false;
	}
}
