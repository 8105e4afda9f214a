/*
 * Drives the match camera. Initialize finds the scene object named "GameCamera", restores the last
 * chosen view, batter and pitcher cameras from PlayerPrefs, and builds a CameraSetter that loads
 * each camera type's data and animation clips. ActiveCamera applies one type's preset position,
 * rotation, lens and clip, and records its action type. FixedUpdate then, unless locked, runs the
 * shake and, for the four tracing action types, UpdateTraceCamera, which eases the look point
 * toward the ball, its landing spot or another target and adjusts position and FOV. The setters
 * and the per-step update share targetPos, goTarget, isTraceBall and isAfterError, and Initialize
 * must run first because it sets goCamera and cameraSetter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	public class GameCamera
	{
		protected GameObject goCamera { get; set; }
		protected GameObject goTarget { get; set; }

		/// <summary>
		/// Looks up the component on every access, so goCamera must be set: use it only between a
		/// successful Initialize and Destroy.
		/// </summary>
		public Camera camera { get { return goCamera.GetComponent<Camera>(); } }
		public CameraActionType actionType { get; protected set; }
		public CameraType cameraType { get; protected set; }

		protected CameraSetter cameraSetter { get; set; }

		/// <summary> 카메라 타게팅 </summary>
		private SmoothLookAt _camLookAt { get; set; }

		/// <summary> 카메라 고정 여부 </summary>
		public bool isLock { get; private set; }
		/// <summary> 선수 이름 활성화 여부 </summary>
		public bool isActiveName { get { return cameraSetter != null && cameraSetter.isActiveName && gameMgr.ballMgr.ballType != BallType.HitBall; } }

		/// <summary> 카메라 타게팅 </summary>
		public SmoothLookAt camLookAt { get { if (_camLookAt == null) _camLookAt = goCamera.AddComponent<SmoothLookAt>(); return _camLookAt; } }
		/// <summary> 포수 팔 활성화 여부 </summary>
		public bool isActiveCatcherArm { get { return cameraSetter != null && cameraSetter.isActiveCatcherArm; } }

		private float originFov { get; set; }
		private Vector3 originPosition { get; set; }
		private Quaternion originRotation { get; set; }

		/// <summary> 현재 카메라 시간 </summary>
		public float curCamTime { get; set; }

		/// <summary>
		/// Lowest height the look point is allowed to drop to when aiming at the ball or a runner.
		/// </summary>
		private const float defaultTargetY = 0.9f;
		private GameManager gameMgr { get { return Instance.gameMgr; } }

		/// <summary>
		/// Current look point, written by SetTargetPos and UpdateTraceCamera and read by
		/// SetAfterError and UpdateFOV.
		/// </summary>
		private Vector3 targetPos = Vector3.zero;
		/// <summary>
		/// Vector3.zero means no move; ActiveCamera resets it and SetMove gives it a value.
		/// </summary>
		private Vector3 movePos = Vector3.zero;

		/// <summary> 타겟을 추적하는 지 여부 </summary>
		protected bool isTraceBall { get; set; }
		/// <summary> 공 슈팅(떨어지는 공) 이후 여부 </summary>
		protected bool isAfterError { get; set; }

		/// <summary>
		/// Base FOV change rate per second, drawn again from the GameGlobal range each time
		/// SetTraceBall runs.
		/// </summary>
		private float fovSpeed = 5f;
		private float traceTime;

		// 카메라 쉐이킹 변수
		private float shakeTime;
		private float shaKeCycletime = 0.15f;
		private float shake_intensity = 20f;

		/// <summary>
		/// Separately eased look point used instead of targetPos while isAfterError is set.
		/// </summary>
		private Vector3 targetAfterError = Vector3.zero;

		public CameraType curViewCamera { get; private set; }
		public CameraType curBatterCamera { get; private set; }
		public CameraType curPitcherCamera { get; private set; }

		/// <summary>
		/// Offset of the active camera within its own group (view, batter or pitcher), e.g. 1 for
		/// Batter_View_01 + 1.
		/// </summary>
		public int curCameraNO { get; private set; }

		/// <summary>
		/// Returns false, leaving everything else unset, when the object or its Camera is missing;
		/// callers must not drive the camera after a false return.
		/// </summary>
		public bool Initialize()
		{
			goCamera = GameObject.Find("GameCamera");
			if (goCamera == null || goCamera.GetComponent<Camera>() == null)
			{
				Debug.LogError("GameCamera 세팅 오류");
				return false;
			}
			// Stored values are cast back to CameraType without a range check here; the
			// Active*Camera methods clamp them when used.
			if (PlayerPrefs.HasKey("viewCam"))
				curViewCamera = (CameraType)PlayerPrefs.GetInt("viewCam");
			else
				curViewCamera = CameraType.AutoPlayCamera_01;

			if (PlayerPrefs.HasKey("batterCam"))
				curBatterCamera = (CameraType)PlayerPrefs.GetInt("batterCam");
			else
				curBatterCamera = CameraType.Batter_View_01;

			if (PlayerPrefs.HasKey("pitcherCam"))
				curPitcherCamera = (CameraType)PlayerPrefs.GetInt("pitcherCam");
			else
				curPitcherCamera = CameraType.Pitcher_View_01;

			// None differs from every real type, so the first ActiveCamera call is never skipped
			// by its same-type check.
			cameraType = CameraType.None;
			cameraSetter = new CameraSetter();
			cameraSetter.Initialize(goCamera, CameraLevel._02);
			curCamTime = 0f;
			isLock = false;

			return true;
		}

		public void Destroy()
		{
			goCamera = null;
			goTarget = null;
			if (cameraSetter != null)
			{
				cameraSetter.Destroy();
				cameraSetter = null;
			}
		}

		public GameObject GetCameraObj()
		{
			return goCamera;
		}

		public void SetLock(bool bLock)
		{
			isLock = bLock;
		}

		public void SetTarget(GameObject go, bool trace = false)
		{
			goTarget = go;
			SetTraceBall(trace);
			SetAfterError(false);
		}

		public void SetTraceBall(bool trace)
		{
			isTraceBall = trace;
			traceTime = 0;
			// A new target or trace mode rolls a new FOV speed, so zoom pace varies from play to
			// play.
			fovSpeed = UnityEngine.Random.Range(Singleton<GameGlobal>.Inst.fovSpeedMin, Singleton<GameGlobal>.Inst.fovSpeedMax);
		}

		public void SetAfterError(bool afterError)
		{
			isAfterError = afterError;
			if (isAfterError)
			{
				// Snapshots the current look point so the view eases from where it was rather than
				// jumping to the new target.
				targetAfterError = targetPos;
			}
		}

		public void SetTargetPos()
		{
			if (!isLock)
			{
				// goTarget must be non-null here.
				targetPos = goTarget.transform.position;

				if (gameMgr.ballMgr.ballType == BallType.HitBall)
				{
					if (isTraceBall)
					{
						// While tracing a hit ball, the camera aims at half of moveCameraY; if the
						// camera sits below that height it falls back to the 0.9 floor.
						targetPos.y = Singleton<GameGlobal>.Inst.moveCameraY * 0.5f;
						var camPos = camera.transform.position;

						if (camPos.y < targetPos.y)
						{
							targetPos.y = defaultTargetY;
						}
					}
					else
					{
						targetPos.y = defaultTargetY;
					}
				}

				goCamera.transform.LookAt(targetPos);
			}
		}

		public void SetLookAt(GameObject go)
		{
			var data = cameraSetter.curCameraData;
			if (data == null)
				return;

			camLookAt.camNo = data.no;
			camLookAt.SetTarget(go);
			camLookAt.SetOffset(data.offset);
			camLookAt.SetDamping(data.damping);
		}

		public void SetMove()
		{
			var data = cameraSetter.curCameraData;

			if (data == null)
				return;

			movePos = new Vector3(camera.transform.position.x, data.position.y, data.position.z);
		}

		/// <summary> 카메라 쉐이킹 </summary>
		public void Shake()
		{
			// 기본 값 셋팅
			shakeTime = shaKeCycletime * 2;
			originFov = camera.fieldOfView;
			originPosition = goCamera.transform.position;
			originRotation = goCamera.transform.rotation;
		}

		public void ActiveCamera(CameraType type, bool mirror = false, GameObject target = null)
		{
			// Re-activating the current type does nothing, so its timer, target and clip are not
			// restarted.
			if (isLock || cameraType == type)
				return;

			gameMgr.gameInfo.nextDirectionType = IngameDirectionType.Max;
			curCamTime = 0f;

			cameraType = type;

			actionType = cameraSetter.ApplyCamera(camera, cameraType, mirror);
			// Clears the previous target and trace mode before the branch below picks who follows
			// the new target.
			SetTarget(null);

			// TraceTarget types hand the target to the SmoothLookAt component; every other type,
			// and TraceCamera_02, keeps it in goTarget for UpdateTraceCamera.
			if (cameraType != CameraType.TraceCamera_02 && actionType == CameraActionType.TraceTarget)
			{
				SetLookAt(target);
			}
			else
			{
				SetLookAt(null);
				SetTarget(target);
			}

			SetAfterError(false);
			movePos = Vector3.zero;
			gameMgr.playerMgr.ExceptActiveParts(E_PLAYER_POSITION.ePP_C);
		}

		public void ActiveViewCamera()
		{
			// Values below the first auto camera reset to it; values at or past index autoCamCount
			// − 1 become AutoPlayCamera_End, which GetCameraData resolves to the last auto entry.
			// With 4 auto cameras, AutoPlayCamera_01 + 3 and above become End.
			if (curViewCamera < CameraType.AutoPlayCamera_01)
				curViewCamera = CameraType.AutoPlayCamera_01;
			else if (curViewCamera >= CameraType.AutoPlayCamera_01 + cameraSetter.autoCamCount - 1)
				curViewCamera = CameraType.AutoPlayCamera_End;

			ActiveCamera(curViewCamera);

			curCameraNO = curViewCamera - CameraType.AutoPlayCamera_01;

			PlayerPrefs.SetInt("viewCam", (int)curViewCamera);
		}

		public CameraType NextViewCamera()
		{
			// Wraps from End back to the first auto camera; other values step up and are clamped
			// by ActiveViewCamera.
			if (curViewCamera == CameraType.AutoPlayCamera_End)
				curViewCamera = CameraType.AutoPlayCamera_01;
			else
				curViewCamera++;

			ActiveViewCamera();

			return curViewCamera;
		}

		public void ActiveBatterCamera(bool mirror)
		{
			// Only three batter views are valid; stepping past Batter_View_01 + 2 lands here and
			// wraps to Batter_View_01.
			if (curBatterCamera < CameraType.Batter_View_01 || curBatterCamera > CameraType.Batter_View_01 + 2)
				curBatterCamera = CameraType.Batter_View_01;

			ActiveCamera(curBatterCamera, mirror);

			curCameraNO = curBatterCamera - CameraType.Batter_View_01;

			PlayerPrefs.SetInt("batterCam", (int)curBatterCamera);
		}

		public CameraType NextBatterCamera(bool mirror)
		{
			curBatterCamera++;

			ActiveBatterCamera(mirror);
			return curBatterCamera;
		}

		public void ActivePitcherCamera()
		{
			// Same three-view wraparound as the batter cameras.
			if (curPitcherCamera < CameraType.Pitcher_View_01 || curPitcherCamera > CameraType.Pitcher_View_01 + 2)
				curPitcherCamera = CameraType.Pitcher_View_01;

			ActiveCamera(curPitcherCamera);

			curCameraNO = curPitcherCamera - CameraType.Pitcher_View_01;

			PlayerPrefs.SetInt("pitcherCam", (int)curPitcherCamera);
		}

		public CameraType NextPitcherCamera()
		{
			curPitcherCamera++;

			ActivePitcherCamera();
			return curPitcherCamera;
		}

		public void OnHitCamera(CameraType type)
		{
			cameraType = type;
			cameraSetter.ApplyCamera(cameraType);

			cameraSetter.isActiveName = true;
			cameraSetter.isActiveCatcherArm = true;
			actionType = cameraSetter.curCameraData.action;

			gameMgr.playerMgr.ExceptActiveParts(E_PLAYER_POSITION.ePP_C);
		}

		public void CheckDefenderCamera(bool overrun)
		{
			// Already tracing, so switching again would reset the trace.
			if (cameraType == CameraType.TraceCamera_01)
				return;

			if (cameraType == CameraType.TraceCamera_02)
				return;

			// A BatterLink camera is kept unless the runner overruns.
			if (overrun == false && actionType == CameraActionType.BatterLink)
				return;

			ActiveCamera(CameraType.TraceCamera_02);

			// ActiveCamera leaves goTarget null for this type, so the ball is set afterwards and
			// aimed at right away.
			SetTarget(gameMgr.ballMgr.ballObject);
			SetTargetPos();
		}

		public void Update()
		{
		}

		public void FixedUpdate()
		{
			// The camera timer keeps running while locked.
			curCamTime += Time.fixedDeltaTime;

			if (isLock)
				return;

			UpdateSkake();

			// action type에 따라 사용하는 카메라 다름
			switch (actionType)
			{
				case CameraActionType.TraceTarget:
				case CameraActionType.TraceHit:
				case CameraActionType.TraceHomerun:
				case CameraActionType.BatterLink:
					UpdateTraceCamera();
					break;
			}
		}

		/// <summary> 카메라 쉐이킹 </summary>
		public void UpdateSkake()
		{
			// 카메라 쉐이킹, 흔들어준다.
			if (shakeTime > 0)
			{
				shakeTime -= Time.deltaTime;
				// Triangle wave over each 0.15 s cycle: 0 at the cycle edges and 0.075 at its
				// middle, times 20 gives up to +1.5 degrees. With shakeTime 0.3 there are two
				// bumps; when it reaches 0 the last FOV value stays as it is.
				var newFov = shaKeCycletime * 0.5f - Mathf.Abs(shakeTime % shaKeCycletime - shaKeCycletime * 0.5f);
				camera.fieldOfView = originFov + (newFov * shake_intensity);
			}
		}

		private void UpdateFOV()
		{
			if (isTraceBall)
				return;

			float limitDist = 8f;

			Vector3 flatPos = targetPos;
			flatPos.y = 0f;

			// Weight grows with the target's horizontal distance from the world origin: 8 units or
			// less gives 0 and 100 or more gives 1, so 54 units gives 0.5.
			float weight = (flatPos.magnitude - limitDist) / 92f;

			if (weight < 0)
				weight = 0f;
			if (weight > 1f)
				weight = 1f;

			float remainDist = Vector3.Distance(camera.transform.position, flatPos);

			float speedBonus = 0f;

			if (cameraType == CameraType.TraceCamera_01)
			{
				speedBonus = 3f;
			}

			float minFov = cameraType == CameraType.TraceCamera_01 ? Singleton<GameGlobal>.Inst.fovAttackMin : Singleton<GameGlobal>.Inst.fovDefenseMin;
			float maxFov = cameraType == CameraType.TraceCamera_01 ? Singleton<GameGlobal>.Inst.fovAttackMax : Singleton<GameGlobal>.Inst.fovDefenseMax;

			// E.g. fixed step 0.02, fovSpeed 5, bonus 3 and 50 units left gives 0.16 + 0.01 = 0.17
			// degrees this step.
			var speed = UnityEngine.Time.fixedDeltaTime * (fovSpeed + speedBonus) + (remainDist * 0.0002f);

			// Eases toward maxFov for near targets and toward minFov for far ones.
			camera.fieldOfView = Mathf.MoveTowards(camera.fieldOfView, maxFov - ((maxFov - minFov) * weight), speed);
		}

		private void UpdateTraceCamera()
		{
			// 타게팅 대상이 있으면 대상 위치만 갱신
			if (camLookAt.target != null)
			{
				// When SmoothLookAt owns the target, only targetPos is updated for others to read;
				// position and FOV are left to that component.
				targetPos = camLookAt.target.position + camLookAt.offset;
				return;
			}

			// 따라가는 물체(오브젝트)가 없다면
			if (goTarget == null)
				return;

			traceTime += Time.fixedDeltaTime;

			// 추적할 타겟 위치
			Vector3 lookPos = targetPos;

			if (gameMgr.ballMgr.ballObject == goTarget)
			{
				if (actionType == CameraActionType.TraceHomerun)
				{
					lookPos = goTarget.transform.position;
				}
				else if (actionType == CameraActionType.BatterLink || isTraceBall)
				{
					Vector3 h = goTarget.transform.position;
					// Aims at 70% of the ball height but not below the floor, and lets the look
					// height move at most 0.5 per step from the previous look point.
					h.y = Mathf.Max(h.y * 0.7f, defaultTargetY);
					h.y = Mathf.MoveTowards(lookPos.y, h.y, 0.5f);
					lookPos = h;

					h -= goCamera.transform.position;
					h.y = 0;

					float magnitude = h.magnitude;
					float limitAngle = Singleton<GameGlobal>.Inst.limitAngleX;
					// This caps the look height at the point seen limitAngleX degrees above
					// horizontal. For example, 45 degrees at 30 units away allows camera height + 30.
					float maxRise = magnitude * Mathf.Tan(limitAngle * Mathf.Deg2Rad);
					float cameraY = goCamera.transform.position.y;
					float maxLookY = maxRise + cameraY;
					if (maxLookY < lookPos.y)
					{
						lookPos.y = maxLookY;
					}
				}
				else if (gameMgr.ballMgr.ballType == BallType.HitBall)
				{
					Vector3 goalPos;
					// Homeruns and ground doubles look toward the ball's predicted impact point;
					// other hits look toward the fielder target given for the camera.
					if (gameMgr.gameInfo.hitResult == HitResult.Homerun || gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
						goalPos = gameMgr.ballMgr.ballPhysics.GetImpactPosition(0);
					else
						goalPos = gameMgr.defenseAIMgr.CatcherTarget_For_Camera;

					if (actionType == CameraActionType.TraceHit)
					{
						goalPos.y = Mathf.Max(goalPos.y * 0.7f, defaultTargetY);
						// The step grows with elapsed trace time: with impact time 2 s and
						// traceTime 0.5, the look point may move 0.35 units this step.
						lookPos = Vector3.MoveTowards(lookPos, goalPos, traceTime * 1.4f / gameMgr.ballMgr.ballPhysics.GetImpactTime(0));
					}
					else
					{
						goalPos.y = Mathf.Max(goalPos.y, defaultTargetY);
						lookPos = goalPos;
					}
				}
				else
				{
					var goalPos = goTarget.transform.position;
					goalPos.y = defaultTargetY;
					lookPos = Vector3.MoveTowards(lookPos, goalPos, 0.7f);
				}
			}
			else
			{
				var goalPos = goTarget.transform.position;
				goalPos.y = Mathf.Max(goalPos.y, defaultTargetY);
				// Targets other than the ball are followed at up to 0.3 units per step, kept above
				// the floor height.
				lookPos = Vector3.MoveTowards(lookPos, goalPos, 0.3f);
			}

			if (actionType == CameraActionType.BatterLink)
			{
				// 타자 위치 기준으로 카메라 이동
				var data = cameraSetter.curCameraData;
				Vector3 batterPos = gameMgr.attackTeam.curBatter.GetPosition();
				batterPos.y = data.position.y;

				Vector3 camPos = Quaternion.FromToRotation(Vector3.forward, targetPos - batterPos) * data.position;
				if (camPos.y < 1f)
					camPos.y = 1f;
				camPos.x += gameMgr.attackTeam.curBatter.GetPosition().x;
				camPos.z += gameMgr.attackTeam.curBatter.GetPosition().z;

				// Keeps the camera at least 1 unit high and moves it by at most 0.15 per step.
				camera.transform.position = Vector3.MoveTowards(camera.transform.position, camPos, 0.15f);
			}
			else if (!isTraceBall && movePos != Vector3.zero)
			{
				var flatPos = targetPos;
				flatPos.y = 0;

				float remainDist = Vector3.Distance(camera.transform.position, flatPos);
				float speedBonus = cameraType == CameraType.TraceCamera_01 ? 3f : 0f;
				var speed = Time.fixedDeltaTime * (fovSpeed + speedBonus) + (remainDist * 0.0002f);

				camera.transform.position = Vector3.MoveTowards(camera.transform.position, movePos, speed);
			}

			targetPos = lookPos;

			if (!isAfterError)
			{
				goCamera.transform.LookAt(targetPos);
			}
			else
			{
				// Each step covers a fixed-step fraction of the remaining gap, e.g. 2% at 0.02 s,
				// so the view closes in smoothly and slows down near the target.
				targetAfterError = Vector3.MoveTowards(targetAfterError, targetPos, Time.fixedDeltaTime * Vector3.Distance(targetAfterError, targetPos));
				goCamera.transform.LookAt(targetAfterError);
			}

			// BatterLink cameras keep their preset FOV.
			if (actionType != CameraActionType.BatterLink)
				UpdateFOV();
		}

		/// <summary>
		/// Holds each camera type's table data, indexed by type, plus auto-play cameras in a
		/// separate list, and applies a chosen entry to a Camera.
		/// </summary>
		public class CameraSetter
		{
			private ICameraData[] camData;
			private List<ICameraData> autoCamData;
			private CameraLevel camLevel = CameraLevel._02;

			public CameraData curCameraData { get; private set; }
			public bool isActiveName { get; set; }
			public bool isActiveCatcherArm { get; set; }

			public int autoCamCount { get { return autoCamData.Count; } }

			public void Initialize(GameObject camera, CameraLevel level)
			{
				// One slot per CameraType; a slot stays null when the table has no rows for that
				// type.
				camData = new ICameraData[(int)CameraType.Max];
				autoCamData = new List<ICameraData>();
				camLevel = level;

				Animation anim = camera.GetComponent<Animation>();
				if (anim == null)
					anim = camera.AddComponent<Animation>();

				for (int i = 0; i < (int)CameraType.Max; i++)
				{
					var list = new List<CameraData>();
					if (!CameraDataTBL.GatherFromTBL((CameraType)i, camLevel, list))
						continue;

					// Auto-play types are appended to the list in type order, only for types that
					// have table rows.
					if (i >= (int)CameraType.AutoPlayCamera_01 && i <= (int)CameraType.AutoPlayCamera_01 + 10)
					{
						// Several rows for one type are wrapped in a CameraDataEx; a single row is
						// stored as is.
						if (1 < list.Count)
							autoCamData.Add(new CameraDataEx(list));
						else
							autoCamData.Add(list[0]);
					}
					else
					{
						if (1 < list.Count)
							camData[i] = new CameraDataEx(list);
						else
							camData[i] = list[0];
					}

					foreach (var data in list)
					{
						if (string.IsNullOrEmpty(data.animationClip))
							continue;

						// Each clip is loaded from Resources once, under its own name, and skipped
						// if the Animation component already has it.
						if (anim.GetClip(data.animationClip) != null)
							continue;

						var clip = Resources.Load(string.Format("{0}", data.animationClip)) as AnimationClip;
						if (clip != null)
							anim.AddClip(clip, data.animationClip);
					}
				}
			}

			public void Destroy()
			{
				camData = null;
			}

			public void ApplyCamera(CameraType camType)
			{
				curCameraData = GetCameraData(camType);
			}

			public CameraActionType ApplyCamera(Camera camera, CameraType camType, bool mirror)
			{
				curCameraData = GetCameraData(camType);

				// With no data the camera is left as it was and None is returned.
				if (curCameraData == null)
					return CameraActionType.None;

				// Mirroring negates the x position and the y rotation, reflecting the preset
				// across the vertical plane through the parent's origin.
				if (mirror)
				{
					camera.transform.localPosition = new Vector3(-curCameraData.position.x, curCameraData.position.y, curCameraData.position.z);
					camera.transform.localEulerAngles = new Vector3(curCameraData.rotation.x, -curCameraData.rotation.y, curCameraData.rotation.z);
				}
				else
				{
					camera.transform.localPosition = curCameraData.position;
					camera.transform.localEulerAngles = curCameraData.rotation;
				}

				camera.fieldOfView = curCameraData.fov;
				camera.nearClipPlane = curCameraData.near;
				camera.farClipPlane = curCameraData.far;
				isActiveName = curCameraData.activeName;
				isActiveCatcherArm = curCameraData.activeCatcherArm;

				// The Animation component added in Initialize either plays the preset clip or is
				// stopped, so a clip from the previous camera does not continue.
				if (!string.IsNullOrEmpty(curCameraData.animationClip))
					camera.gameObject.GetComponent<Animation>().Play(curCameraData.animationClip);
				else
					camera.gameObject.GetComponent<Animation>().Stop();

				return curCameraData.action;
			}

			private CameraData GetCameraData(CameraType camType)
			{
				ICameraData data = null;

				// AutoPlayCamera_End maps to the last auto entry; other auto types index the list
				// by their offset from AutoPlayCamera_01.
				if (camType >= CameraType.AutoPlayCamera_01 && camType < CameraType.AutoPlayCamera_01 + 10)
					data = autoCamData[camType - CameraType.AutoPlayCamera_01];
				else if (camType == CameraType.AutoPlayCamera_End)
					data = autoCamData[autoCamData.Count - 1];
				else
					data = camData[(int)camType];

				if (data == null)
					return null;

				return data.getData;
			}

			private void OnActiveName(bool active)
			{
			}
		}
	}
}
