/*
 * Drives one umpire character in the Match scene. Initialize binds the Animator, finds the root
 * dummy, foot step and shadow children, passes this judge to each JudgeStateMachineBase behaviour,
 * places the character and builds a bone lookup. Update, which a caller must run every frame,
 * keeps the shadow under the foot step and turns the judge toward the ball while head look is on.
 * Turn, out and safe calls fire animator triggers, while the position helpers snap the object onto
 * the Floor layer. Initialize must run first, because the other methods use its fields without
 * checking them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class Judge
    {
        /// <summary>
        /// Only Initialize assigns this; SetPosition and SetDefaultPosition do nothing while it is
        /// null.
        /// </summary>
        public GameObject playerObject { get; private set; }
        /// <summary>
        /// Parent of every bone collected by LoadBiped and the start point for the foot step and
        /// shadow search.
        /// </summary>
        public GameObject playerRootDummy { get; set; }
        public GameObject playerFootStep { get; set; }
        public GameObject playerShadow { get; set; }
        public Animator animator { get; set; }
        public PlayerAnimatorParameterManager parameter { get; set; }
        public E_PLAYER_POSITION playerRole { get; set; }
        public AIHeadLookAt HeadLookComponent { get; set; }

        /// 초기화
        public bool Initialize(E_PLAYER_POSITION eRole, GameObject go, bool bTool = false)
        {
            playerRole = eRole;
            playerObject = go;
            animator = playerObject.GetComponent<Animator>();
            if (animator == null)
            {
                Debug.LogError(string.Format(hej.azd("4452C2D376C1EC698864F3D6BE3BAA79746C699B6A6B7087F5654D75D98A3465D83C3BA66B72A9BDE1059C2F57A06182"), playerObject.name, this.playerRole));
                return false;
            }
            playerRootDummy = playerObject.transform.Find(hej.azc("AFFF3D449878AF31D159535D7E8323B65A2DE9F55E0B5732CFF137E3E885")).gameObject;

            Transform[] aChildData = playerRootDummy.GetComponentsInChildren<Transform>();
            {
                // GetComponentsInChildren also returns the root dummy itself. If several
                // transforms share a searched name, the last one visited is kept.
                foreach (Transform t in aChildData)
                {
                    if ((t.name.Equals(hej.azc("776AB30AA42565185B95667851E7FD41C5623DC9B08FA83E13F82B056F5B"))))
                    {
                        playerFootStep = t.gameObject;
                    }
                    if ((t.name.Equals(hej.azd("B849348E89AA7299BC67ED7B25A3D9C7E94A0516D201818AB70DF8419F59543929EFAEDF2E0BA2BC08"))))
                    {
                        playerShadow = t.gameObject;
                    }
                }
            }
            //어태치
            parameter = new PlayerAnimatorParameterManager(animator);

            // Each state machine behaviour gets a back reference, so its callbacks can reach this
            // judge's parameters and positions.
            var m_Behaviours = animator.GetBehaviours<JudgeStateMachineBase>();
            if (m_Behaviours != null)
            {
                for (int i = 0; i < m_Behaviours.Length; ++i)
                {
                    m_Behaviours[i].Initialize(this);
                }
            }

            SetDefaultPosition();

            // AddComponent adds a new AIHeadLookAt on every call, so running Initialize twice
            // leaves two on the object.
            HeadLookComponent = go.AddComponent<AIHeadLookAt>();
            // Must follow the root dummy lookup, because LoadBiped walks playerRootDummy.
            LoadBiped();

            return true;
        }
        /// <summary>
        /// Not a MonoBehaviour, so nothing here runs unless the owner calls it.
        /// </summary>
        public void Update()
        {
            if (playerObject != null)
            {
                UpdateShadow();
            }

            if (HeadLookComponent != null && HeadLookComponent.enabled)
            {
                Vector3 vPos = Instance.gameMgr.ballMgr.GetBallPos();
                HeadLookComponent.TargetPos = vPos;

                // Flattening the target to ground height keeps a high ball from tilting the whole
                // body, so the body mostly turns around the vertical axis while the head still
                // tracks the real ball position.
                vPos.y = 0;
                playerObject.transform.LookAt(vPos);
            }
        }

        void UpdateShadow()
        {
            if (playerShadow != null)
            {
                // A hidden shadow is left where it was.
                if (playerShadow.activeSelf)
                {
                    playerShadow.transform.position = Utility.GetShadowPos(GetFootStepPos());
                }
            }


        }
        /// <summary>
        /// Clears the move and throw flags, stops head tracking so Update no longer turns the
        /// judge, then puts the judge in a starting state. The home plate judge gets a different
        /// state name from the base judges.
        /// </summary>
        public void Reset(bool bTurnEnd = false)
        {
            parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bMoveComplete.ToString(), false);
            parameter.SetParameterBOOL(E_PARAMETER_JUDGE.bThrow.ToString(), false);
            HeadLookComponent.enabled = false;

            if (playerRole == E_PLAYER_POSITION.ePP_JUDGE_H)
                PlayAnimationState(hej.azd("E894D306D9574DBD34CCBD56338000B91ACE7E7E547C57C66E"));
            else
                PlayAnimationState(hej.azc("82E8"));
            SetDefaultPosition();
        }

        /// 애니메이션 플레이
        public void PlayAnimationState(string szStateName)
        {
            if (animator == null)
            {
                Debug.LogError(hej.azd("67E292193957E3BC14831258CED59C5B613F637545FA3AE8EC6A56D1F642"));
                return;
            }
            // Plays on layer 0 and jumps straight to the state without blending.
            animator.Play(szStateName, 0);
        }

        ////////////////////위치 쎗팅
        #region position setting
        public void RepositionRootDummy()
        {
            // The object moves to where the dummy drifted, snapped to the floor, and then the
            // dummy goes back onto the object. For example, a dummy at local (1,0,2) on an object
            // at the origin gives an object near (1, floor+0.05, 2) and a dummy at local zero.
            SetPosition(playerRootDummy.transform.position);
            playerRootDummy.transform.localPosition = Vector3.zero;
        }
        public Vector3 GetFootStepPos()
        {
            return playerFootStep.transform.position;
        }
        public void RepositionFootStep(bool bForce = false)
        {
            // The height is dropped so that only the horizontal drift of the foot step carries
            // over; SetPosition then finds the floor height.
            Vector3 vFootRealPos = playerFootStep.transform.position;
            vFootRealPos.y = 0;
            SetPosition(vFootRealPos, bForce);
            playerFootStep.transform.localPosition = Vector3.zero;
        }
        public void SetPosition(Vector3 vPosition, bool bForce = false)
        {
            // Only x is checked, so a NaN in y or z passes through.
            if (float.IsNaN(vPosition.x))
            {
                Debug.LogError(hej.azc("C3F6373B8510B8C1EE2A0B46D51B81BD036A4DB3BC02BD44883C0D2A"));
                return;
            }
            // The ray starts at height 100 and runs 200 units down, so it finds floor anywhere
            // between y=100 and y=-100. On a miss the given position is kept as it is.
            Vector3 aRayStart = new Vector3(vPosition.x, 100, vPosition.z);
            RaycastHit hit;
            Vector3 vMovePos = vPosition;
            int nRayCastLayerMask = PhysicsUtil.MakeLayer(GameObjectLayer.Floor);
            if (Physics.Raycast(aRayStart, new Vector3(0, -1, 0), out hit, 200, nRayCastLayerMask))
            {
                vMovePos = hit.point;
            }
            // Negative heights are clamped. A hit at y=-0.3 becomes 0 and then 0.05 after the
            // offset below.
            vMovePos.y = vMovePos.y < 0.0f ? 0.0f : vMovePos.y;

            // 지형 텍스쳐 출력 위치가 Ray와 정확하게 일치하지 않아서 캐릭터의 다리가 매달리는 현상.
            vMovePos.y += 0.05f;

            if (playerObject != null)
            {
                playerObject.transform.position = vMovePos;
            }
        }

        /// 디폴트 포지션
        public void SetDefaultPosition()
        {
            if (playerObject != null)
            {
                // Unlike SetPosition, this places the judge at the role's default spot without a
                // floor raycast.
                playerObject.transform.position = Utility.GetDefaultPosition(playerRole);

                // The pitcher keeps its current rotation, every judge role faces home plate, and
                // any other role is left unrotated.
                switch (playerRole)
                {
                    case E_PLAYER_POSITION.ePP_PITCHER:
                        break;
                    case E_PLAYER_POSITION.ePP_JUDGE_H:
                        playerObject.transform.LookAt(Utility.GetBasePos(BaseType.Base_H));
                        break;
                    case E_PLAYER_POSITION.ePP_JUDGE_1B:
                        playerObject.transform.LookAt(Utility.GetBasePos(BaseType.Base_H));
                        break;
                    case E_PLAYER_POSITION.ePP_JUDGE_2B:
                        playerObject.transform.LookAt(Utility.GetBasePos(BaseType.Base_H));
                        break;
                    case E_PLAYER_POSITION.ePP_JUDGE_3B:
                        playerObject.transform.LookAt(Utility.GetBasePos(BaseType.Base_H));
                        break;
                }
            }
        }
        #endregion
        ////////////////////위치 쎗팅 끝
        #region PreCondition
        public void SetTurnResult(TurnResult result, bool bBallCount = true)
        {
            // Only Strike, StrikeOut, Foul and the three walk-type results fire a trigger. Out,
            // Safe, the home run cases and the rest leave the animator unchanged.
            switch (result)
            {
                case TurnResult.Strike:
                    parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tStrike.ToString());
                    break;
                case TurnResult.StrikeOut:
                    parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tSO.ToString());
                    break;
                case TurnResult.Out:
                case TurnResult.Safe:
                    break;
                case TurnResult.Foul:
                    parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tFoul.ToString());
                    break;
                case TurnResult.Ball:
                case TurnResult.BaseOnBalls:
                case TurnResult.HitByPitch:
                    parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tBall.ToString());
                    break;
                case TurnResult.GroundRuleDouble:
                    break;
                case TurnResult.Homerun:
                    break;
                case TurnResult.Grandslam:
                    break;
                case TurnResult.InFieldFly:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Four cases: out without contend gives a normal out, out with contend gives a normal
        /// safe, not out with contend gives a dynamic safe, and otherwise a normal safe.
        /// </summary>
        public void SetOut(bool bOut, bool bContend = false)
        {
            if (bOut)
            {

                if (bContend)
                {
                    //규정 재정으로 세이프되었을 경우

                    parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tSafe_Normal.ToString());
                }
                else
                {
                    parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tOut_Normal.ToString());
                }
            }
            else
            {
                if (bContend)
                {
                    parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tSafe_Dynamic.ToString());
                }
                else
                {
                    parameter.SetParameterTRIGGER(E_PARAMETER_JUDGE.tSafe_Normal.ToString());
                }
            }

        }
        #endregion

        ///체형테이블
        #region biped setting
        public void LoadScaleData(int nScaleID)
        {
            // Needs LoadBiped to have run, because it reads hashBone. The name, scale and position
            // arrays are read by the same index, so entry i of each describes one bone.
            ScaleData pRootData = ScaleDataTBL.GetData(nScaleID);

            if (pRootData == null)
                return;

            for (int i = 0; i < pRootData.szName.Length; ++i)
            {
                // Names with no matching bone are skipped rather than treated as errors.
                if (hashBone.TryGetValue(pRootData.szName[i], out GameObject pObject) == false)
                    continue;

                pObject.transform.localScale = pRootData.localScale[i];
                pObject.transform.localPosition = pRootData.localPos[i];
            }
        }

        /// <summary>
        /// Maps a bone name to its object. The root dummy sits under a fixed key, and for any other
        /// name the first object found keeps the entry.
        /// </summary>
        public Dictionary<string, GameObject> hashBone;

        public void LoadBiped()
        {
            // Clearing instead of replacing lets LoadBiped be called again without stale bones.
            if (hashBone == null)
                hashBone = new Dictionary<string, GameObject>();
            else
                hashBone.Clear();

            hashBone.Add(hej.azd("CBDD5AF6F29CEFD64A19F6F8D00DF04AD6825D9"), playerRootDummy);

            // Visits every descendant depth first, each parent before its children.
            IterateChildren(playerRootDummy, CHCallBack, true);
        }

        public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
        {
            DoIterate(gameObject, childHandler, recursive);
        }

        public delegate void ChildHandler(GameObject child);   //!< 자식이 가진 컴포넌트 순회 핸들러 타입

        /**
        @brief 게임 오브젝트 순회
        @param [in] gameObject 순회 대상의 부모(순회 시작 전 기준) 게임 오브젝트
        @param [in] isRecursive true면 재귀적으로, false면 한 단계만
        @param [in] childHandler 각 자식 게임 오브젝트에 대한 핸들러
        */
        private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
        {
            int nChildCount = 0;
            Transform child = null;
            // childCount is read again on each pass, so the loop follows the live hierarchy.
            for (nChildCount = 0; nChildCount < gameObject.transform.childCount; nChildCount++)
            {
                child = gameObject.transform.GetChild(nChildCount);
                childHandler(child.gameObject);

                if (recursive)
                {
                    DoIterate(child.gameObject, childHandler, true);
                }
            }
        }
        private void CHCallBack(GameObject child)
        {

            // A duplicate name is ignored, so the first object in depth-first order wins and the
            // root dummy's entry can't be overwritten.
            if (hashBone.ContainsKey(child.name) == false)
                hashBone.Add(child.name, child);

        }

        #endregion
    }
}
