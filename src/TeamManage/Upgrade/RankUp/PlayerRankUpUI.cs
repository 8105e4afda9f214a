using System;
using System.Collections.Generic;

using UnityEngine;

using Staff;
using UnityEngine.Events;
using Spine;

namespace TeamManage.Upgrade.RankUp
{
	/// <summary>
	/// 강화 UI.
	/// 타겟 선수, 재료 선수, 재료 코치(1명), 비용, 강화 버튼
	/// </summary>
	public partial class PlayerRankUpUI : UIBase
	{
		[SerializeField]
		TargetSlotUI	uiTargetSlot;
		[SerializeField]
		RankUpPlayerListUI uiPlayerList;
		[SerializeField]
		RankUpViewUI	uiRankUpView;

		ManageRankUpStepData rankUpStepData = null;

		public	PlayerUpgradeScene	scene;
		RankUpModel			model		{get;set;}

		PlayerBase			targetPlayer
		{
			get { return  model == null ? null : model.targetPlayer; }
		}
		
		public	int			targetPlayerUid
		{
			get { return targetPlayer == null ? 0 : targetPlayer.uniqueID; }
		}

		public	int			targetBaseOverall
		{
			// PlayerBase의 targetBaseOverall을 그대로 사용하면 강화 시도하였다가 취소 시 targetBaseOverall 값이 초기화 되기 때문에 다시 계산해둠
			get
			{
				if (targetPlayer == null)
					return 0;

				// The bonus flag always includes SuperstarPowerUp, so the overall used for
				// material filtering and bonus gaps is the same boosted value each time,
				// independent of the player's cached state.
				Bit32Flag bonusFlag = default(Bit32Flag);
				bonusFlag.Active(BatterBonus.SuperstarPowerUp);

				return targetPlayer.isPitcher ? targetPlayer.playerStatus.GetPitcherOverall(bonusFlag)
											  : targetPlayer.playerStatus.GetBatterOverall(bonusFlag);
			}

		}

		PlayerBase			materialPlayer
		{
			get { return model == null ? null : model.materialPlayer; }
		}

		public	int			materialPlayerUid
		{
			get { return materialPlayer == null ? 0 : materialPlayer.uniqueID; }
		}

		StaffBase			materialStaff
		{
			get { return model == null ? null : model.materialStaff; }
		}

		public	int			materialStaffUid
		{
			get { return materialStaff == null ? 0 : materialStaff.uniqueID; }
		}

		PlayerBase[]			arr_TargetPlayers {get;set;}		// 강화 대상 선수 리스트
		PlayerBase[]			arr_MatPlayers {get;set;}			// 재료 선수 리스트
		StaffBase[]				arr_MatStaffs {get;set;}			// 재료 코치 리스트

		// Public & Protected
		/// <summary>
		/// 초기화. awake나 start 이벤트를 위해 재정의함
		/// </summary>
		public void Initialize(PlayerUpgradeScene scene)
		{
			this.scene = scene;
			Init();
		}

		/// <summary>
		/// 초기화
		/// </summary>
		public override void Init()
		{
			base.Init();

			try
			{
				if (null == model)
				{
					model = new RankUpModel();
					model.Clear();
				}
				rankUpStepData = null;

				uiTargetSlot.Initialize(this);
				uiTargetSlot.SetActive(true);

				uiPlayerList.Initialize();
				uiPlayerList.SetOnSelectMenuItem(ShowTargetPlayerList);
				uiPlayerList.SetOnClickCard(OnSelectTargetPlayer);
				uiPlayerList.SetOnInitPlayer(OnInitializeItem_TargetPlayerList);
				uiPlayerList.SetActive(true);

				uiRankUpView.Initialize();
				uiRankUpView.SetOnCardClick(OnSelectMaterialPlayer, OnSelectMaterialStaff);
				uiRankUpView.SetOnInitializeItem(OnInitializeItem_Players, OnInitializeItem_Staffs);
				uiRankUpView.SetActive(false);
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
				AppMaster.OnBack();
			}
		}

		/// <summary>
		/// 정리.
		/// </summary>
		public override void Clear()
		{
			if(null != model)
			{
				model.Clear();
			}

			if( uiTargetSlot!=null)
			{
				uiTargetSlot.Clear();
			}

			if( uiPlayerList!=null)
			{
				uiPlayerList.Clear();
			}

			if( uiRankUpView!=null)
			{
				uiRankUpView.Clear();
			}

			rankUpStepData = null;
			base.Clear();
		}

		/// <summary>
		/// 재료 선수로 사용할 수 있는 선수가 존재하는가.
		/// </summary>
		/// <returns></returns>
		PlayerBase[] GetMaterialPlayers()
		{
			PlayerBase[] result = null;

			try
			{
				var list = scene.GetPlayerList( Category.NonRoster);
				List< PlayerBase>	arrMat = null;
				PlayerBase item = null;
				// Material rules come from the row for the next rank (current rank + 1); with no
				// row, arrMat stays null and the method returns null.
				ManageRankUpStepData _data = ManageRankUpStepTBL.GetDataByRank(targetPlayer.rank+1);
				if(_data != null)
				{
					for (int iLoop = 0; iLoop < list.Count; ++iLoop)
					{
						item = list[iLoop];
						// The list is created on the first element, so a non-null, empty result
						// means there were candidates but none qualified; an empty source list
						// yields null.
						if (null == arrMat)
						{
							arrMat = new List<PlayerBase>();
						}
						if(item.playerEnchant < _data.matEnchantMin)
						{
							continue;
						}
						if (item.uniqueID == targetPlayerUid)
						{
							continue;
						}
						// A material must reach at least the target's overall plus matOverallGap;
						// e.g. target 80 and gap 5 requires overall 85 or more.
						if (item.overall < targetBaseOverall + _data.matOverallGap)
						{
							continue;
						}
						arrMat.Add(item);
					}
				}
				else
				{
					result = null;
				}

				if (null == arrMat)
				{
					result = null;
				}
				else
				{
					// The shown candidates are sorted with Manage.Utility.CompareByOverRall.
					arrMat.Sort(Manage.Utility.CompareByOverRall);

					result = arrMat.ToArray();
				}
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
				result = null;
			}

			return result;
		}

		/// <summary>
		/// 재료 코치로 사용할 수 있는 코치가 존재하는가.
		/// </summary>
		/// <returns></returns>
		StaffBase[] GetMaterialStaffs()
		{
			StaffBase[] result = null;

			try
			{
				List< StaffBase>	arrMat = null;
				StaffBase item = null;
				// 같은 포지션 코치인지 체크하기 위한 변수
				bool isSamePosition = false;

				var list = Singleton<StaffManager>.Inst.GetNonRosterStaffs();
				// Same next-rank row as the player filter; with no row the staff list is null and
				// the shop button shows as if none were owned.
				ManageRankUpStepData _data = ManageRankUpStepTBL.GetDataByRank(targetPlayer.rank+1);
				if(_data == null)
				{
					result = null;
					return result;
				}
				for (int iLoop = 0; iLoop < list.Count; ++iLoop)
				{
					item = list[iLoop];
					if (null == arrMat)
					{
						arrMat = new List<StaffBase>();
					}

					if(item.grade < _data.matStaffRankMin)
					{
						continue;
					}

					// 재료는 선수면 선수, 코치면 코치만 사용 가능
					isSamePosition = targetPlayer.isPitcher == true ? item.staffPosition == Staff.Position.Pitcher :
												   			item.staffPosition == Staff.Position.Batter ||
															item.staffPosition == Staff.Position.Manager;

					// 선수면 투수야구코치만, 코치면 강타야구코치 & 감독만 포함시킨다.
					// 포지션이 같아야 재료로 등록할 수 있다.
					if (isSamePosition == false)
						continue;


					arrMat.Add(item);
				}

				if (null == arrMat)
				{
					result = null;
					return result;
				}

				// Order is grade, then position, then name, so the list is stable for equal
				// grades.
				arrMat.Sort(	(left, right) =>
				{
					var value = Staff.StaffUtility.CompareByGrade(left, right);

					if (value != 0)
						return value;

					value = Staff.StaffUtility.CompareByPosition( left, right);

					if (value != 0)
						return value;

					return Staff.StaffUtility.CompareByName(left, right);
				});

				result = arrMat.ToArray();
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
				result = null;
			}

			return result;
		}

		/// <summary>
		/// 기본 확률 계산
		/// 기본 강화 성공 확률
		/// </summary>
		/// <returns></returns>
		public	decimal			GetBaseRate()
		{
			decimal result;

			try
			{
				if (null != model)
				{
					if( rankUpStepData != null)
					{
						result = rankUpStepData.GetRate();
					}
					else
					{
						result = 0;
					}
					// Without a target the base rate is 0 even if rankUpStepData was left from an
					// earlier selection.
					result = (targetPlayer == null) ? 0 : result;
				}
				else
				{
					result = 0;
				}
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
				result = 0;
			}

			return result;
		}

		/// <summary>
		/// 추가 강화 확률 계산
		/// </summary>
		/// <returns></returns>
		public	decimal			GetBonusRate()
		{
			decimal result = 0;
			try
			{
				if (null != model)
				{
					// The bonus is the sum of the overall-gap bonus and the coach-grade bonus;
					// each is 0 when its material is not chosen.
					result = (targetPlayer == null) ? 0 : GetOverallBonus() + GetStaffRankBonus();
				}
				else
				{
					result = 0;
				}
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
				result = 0;
			}             

			return result;
		}

		// 오버롤 비교에 따라 강화 확률 값 리턴
		decimal GetOverallBonus()
		{
			decimal result = 0;
			int _overallGap = 0;
			try
			{
				if(rankUpStepData == null)
					return 0;

				if(materialPlayer == null)
				{
					_overallGap = 0;
				}
				else
				{
					// Gap is measured above the minimum allowed overall; e.g. material 88, target
					// 80, matOverallGap 5 gives 3. Filtered materials therefore never give a
					// negative gap.
					_overallGap = materialPlayer.overall - 
											(targetBaseOverall + rankUpStepData.matOverallGap);
				}

				result = (materialPlayer == null) ? 0 : ManageRankUpBonusTBL.GetRankUpBonusSuccessRate(RankupBonusType.PlayerOverall, _overallGap);
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
				result = 0;
			}

			return result;
		}

		// 코치 등급 비교에 따라 강화 확률 값 리턴
		decimal GetStaffRankBonus()
		{
			decimal result = 0;
			try
			{
				if(rankUpStepData == null || materialStaff == null)
					return 0;

				// The gap is coach grade minus the table minimum; a coach at the minimum grade
				// gives 0.
				result = ManageRankUpBonusTBL.GetRankUpBonusSuccessRate(RankupBonusType.StaffRank, materialStaff.grade - rankUpStepData.matStaffRankMin);
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// The players of a category that may be ranked up, in the order of sort.
		/// </summary>
		PlayerBase[]		GetPlayer(Category category, Sort sort)
		{
			List<PlayerBase> list = (scene != null) ? scene.GetPlayerList(category) : null;
			if (list == null)
				return null;

			List<PlayerBase> result = new List<PlayerBase>(list);
			result.RemoveAll(player => player.rank >= GameCommonTBL.GetData(GameCommonData.DEFAULT_PLAYER_RANK_MAX));
			switch (sort)
			{
			case Sort.LowPrice:		result.Sort((l, r) => l.price.CompareTo(r.price));			break;
			case Sort.HighOverall:	result.Sort((l, r) => r.overall.CompareTo(l.overall));		break;
			case Sort.LowOverall:	result.Sort((l, r) => l.overall.CompareTo(r.overall));		break;
			default:				result.Sort((l, r) => r.price.CompareTo(l.price));			break;
			}
			return result.ToArray();
		}

		/// <summary>
		/// 강화 대상 선수 보여주기
		/// </summary>
		/// <param name="category">카테고리.</param>
		/// <param name="sort">정렬 방식.</param>
		/// <param name="showMsg">아무도 선택하지 않았을 시 메시지박스 표시 여부</param>
		public	void			ShowTargetPlayerList(Category category, Sort sort, bool showMsg = true)
		{
			if( uiPlayerList != null )
			{
				arr_TargetPlayers = GetPlayer(category, sort);

				if (arr_TargetPlayers == null || arr_TargetPlayers.Length == 0)
				{
					// The message is skipped while the guide view is active.
					if (showMsg == true && MainUI.IsActiveUI(UI.GuideView) == false)//같은 프레임에 면담API의 메시지 호출로 막힘
					{
						//선수 강화 불가
						MessageUI.Active(925587);
					}
				}

				// The wrap count is Length/4 plus Length%4; e.g. 10 players gives 2 + 2 = 4. Items
				// past the array end are hidden in OnInitializeItem_TargetPlayerList.
				uiPlayerList.SetWrapContent( arr_TargetPlayers != null ? arr_TargetPlayers.Length / 4 + arr_TargetPlayers.Length % 4 : 0);
			}
		}

		// uiPlayerList 스크롤 생성할 때 초기화
		void			OnInitializeItem_TargetPlayerList(RankUpPlayerListCardItem item, int idx)
		{
			try
			{
				if(null != item)
				{
					PlayerBase player = null;

					if (null != arr_TargetPlayers)
					{
						if (idx < arr_TargetPlayers.Length)
						{
							player = arr_TargetPlayers[idx];
						}
						else
						{
							item.SetActive(false);
							return;
						}
					}
					else
					{
						item.SetActive(false);
						return;
					}

					if(player == null)
					{
						item.SetActive(false);
						return;
					}

					item.SetActive(true);
					item.ApplyPlayer(player);

					// 이전에 선택한 선수 표시해주기
					if (targetPlayer == null)
					{
					}
					else
					{
						int uid = item.uniqueID;
						if (uid.Equals(targetPlayerUid))
						{
							item.SetSelect(Card.SelectType.Dest);
						}
					}
				}
			}
			catch(Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}

		/// <summary>
		/// 강화 대상 선수 선택
		/// </summary>
		/// <param name="uniqueId">선택 선수 ID.</param>
		public	void			OnSelectTargetPlayer(int uniqueId)
		{
			var player = Singleton<CardManager>.Inst.FindCard(uniqueId);

			if (null == player)
				return;

			if (player.isLock == true)
			{
				MessageUI.Active(925626);
				return;
			}

			// The max-rank check repeats in UpdateTargetPlayer, which can be called directly
			// without this path.
			if (player.rank >= GameCommonTBL.GetData(GameCommonData.DEFAULT_PLAYER_RANK_MAX))
			{
				//최고 강화 레벨의 선수입니다.
				MessageUI.Active(925588);
				return ;
			}

			// 이미 타겟 선수로 선택된 선수면 선택 해제
			if (targetPlayerUid.Equals(player.uniqueID))
			{
				if (null != uiPlayerList)
				{
					uiPlayerList.SetSelect(targetPlayerUid, Card.SelectType.None);
				}

				if (null != model)
				{
					model.SetTargetPlayer(null);
				}

				// 대상 선수 비우기
				if (null != uiTargetSlot)
				{
					uiTargetSlot.DeselectTarget();
				}
			}
			else
			{
				// 이전 대상 선수 선택 표시 지우기
				if (null != uiPlayerList && null != targetPlayer)
				{
					// The old mark must be cleared before UpdateTargetPlayer replaces the model
					// value, since targetPlayerUid reads from the model.
					uiPlayerList.SetSelect(targetPlayerUid, Card.SelectType.None);
				}

				UpdateTargetPlayer(player);
			}
		}

		public void		UpdateTargetPlayer(PlayerBase player)
		{
			if (null == player)
				return;

			if (player.rank >= GameCommonTBL.GetData(GameCommonData.DEFAULT_PLAYER_RANK_MAX))
			{
				return;
			}

			if (null == uiTargetSlot)
			{
				return;
			}

			if (null != uiPlayerList)
			{
				// The model is only updated when uiPlayerList exists; otherwise the slot is
				// refreshed with the previous target.
				model.SetTargetPlayer(player);
				uiPlayerList.SetSelect(targetPlayerUid, Card.SelectType.Dest);
			}

			uiTargetSlot.SelectTarget(targetPlayer);
		}

		/// <summary>
		/// 타겟 플레이어 등록 - 재료-타겟 선택 화면으로 UI 전환
		/// </summary>
		public	void		OnRegisterTargetPlayer() 
		{
			AppSound.PlayUISound( UIEffectSound.Ok);
			// This only sends the request; RegisterTargetPlayer switches the screen.
			scene.sceneProtocol.OnSend_R_RANK_UP_ENCHANT_DEST_CHOICE(targetPlayerUid);
		}

		/// <summary>
		/// UI전환
		/// 강화대상 및 강화용 리스트 중 버튼상태에 따라 reload
		/// </summary>
		public void RegisterTargetPlayer()
		{
			if (null != uiTargetSlot)
			{
				uiTargetSlot.SetActive(false);
			}

			if( null != uiPlayerList )
			{
				uiPlayerList.SetActive( false );
			}

			if (null != uiRankUpView)
			{
				// rankUpStepData must be set here before GetBaseRate, the bonus methods and the
				// material item callbacks, which all read it.
				rankUpStepData = ManageRankUpStepTBL.GetDataByRank( targetPlayer == null ? 0 : targetPlayer.rank + 1 );
				uiRankUpView.SetActive(true);
				uiRankUpView.UpdateTargetPlayer(targetPlayer, targetBaseOverall);
				// The bonus is shown as 0 because no material is chosen yet on entry.
				uiRankUpView.UpdateRate(GetBaseRate(), 0);
				uiRankUpView.SetToggle_Player(true);
				ShowMaterialPlayerList();
			}
		}

		/// <summary>
		/// 선수, 코치 비교 버튼 클릭 시
		/// 체크된 상태에 따라 강화용 리스트 갱신
		/// </summary>
		/// <param name="toggle_PlayerOrCoach"></param>
		public void OnClickToggle_PlayerOrStaff(UIToggle toggle_PlayerOrCoach)
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			if(toggle_PlayerOrCoach != null)
			{
				if (toggle_PlayerOrCoach.value)
				{
					ShowMaterialPlayerList();
				}
				else
				{
					ShowMaterialStaffList();
				}
			}
		}

		/// <summary>
		/// 재료UI에서 잡을 클릭했을 시 재료 잡 표시 업데이트
		/// 체크된 상태에 따라 강화용 리스트 갱신
		/// </summary>
		/// <param name="toggle_PlayerOrCoach"></param>
		public void OnClick_EmptySlot_Player(UIToggle toggle_PlayerOrCoach)
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			// Switches to the player list only when the toggle is currently on the coach side;
			// otherwise nothing changes.
			if (toggle_PlayerOrCoach.value == false)
			{
				uiRankUpView.SetToggle_Player(true);
				ShowMaterialPlayerList();
			}
		}

		/// <summary>
		/// 재료UI에서 코치 슬롯 클릭했을 시 재료 코치 표시 업데이트
		/// 체크된 상태에 따라 강화용 리스트 갱신
		/// </summary>
		/// <param name="toggle_PlayerOrCoach"></param>
		public void OnClick_EmptySlot_Staff(UIToggle toggle_PlayerOrCoach)
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			// Switches to the coach list only when the toggle is currently on the player side.
			if (toggle_PlayerOrCoach.value == true)
			{
				uiRankUpView.SetToggle_Player(false);
				ShowMaterialStaffList();
			}
		}

		// 재료UI의 선수 버튼을 클릭시 강화용 선수 및 코치 표시 갱신
		private void ShowMaterialPlayerList()
		{
			if(null != uiRankUpView)
			{
				arr_MatPlayers = GetMaterialPlayers();

				uiRankUpView.SetWrapContent(arr_MatPlayers != null ? arr_MatPlayers.Length : 0);

				uiRankUpView.SetActive_BtnShopPopUp(false);
				// The no-material message shows when the list is null or empty; the shop button is
				// hidden on the player tab.
				uiRankUpView.SetActive_NonMaterialPlayerDesc(arr_MatPlayers == null ? true : 0.Equals(arr_MatPlayers.Length));

				UIButton button = uiRankUpView.go_BtnShopOpen.GetComponent<UIButton>();
				if(null != button)
				{
					// Clearing first keeps repeated list refreshes from stacking shop handlers on
					// the button.
					button.onClick.Clear();
					button.onClick.Add(new EventDelegate((MonoBehaviour)this, Constants.strOnClick_ShopOpen));
				}
			}
		}

		/// <summary>
		/// 강화용 선수에서 플레이어를 선택한 경우
		/// </summary>
		/// <param name="uniqueId">강화용 선수 ID</param>
		public	void			OnSelectMaterialPlayer(int uniqueId)
		{
			var player = Singleton<CardManager>.Inst.FindCard(uniqueId);

			if (player == null)
				return;

			if (player.isLock == true)
			{
				MessageUI.Active(925626);
				return ;
			}

			// 이미 선택한 선수면 선택 취소
			if (materialPlayerUid.Equals(player.uniqueID))
			{
				ReleaseMaterialPlayer();
			}
			else if (uiRankUpView != null)
			{
				//기존 재료 선수 선택 아이콘 지우기
				if (materialPlayer != null)
				{
					// The previous mark is cleared before the model changes, because
					// materialPlayerUid reads from the model.
					uiRankUpView.SetSelect_Player( materialPlayerUid, Card.SelectType.None);
				}

				model.SetMaterialPlayer(player);

				uiRankUpView.SetSelect_Player(materialPlayerUid, Card.SelectType.Src);

				// Uses the same gap formula as GetOverallBonus so the slot and the total rate
				// agree.
				uiRankUpView.UpdateMaterialPlayer(materialPlayer, GetAdditionalRate_Player(materialPlayer.overall - (targetBaseOverall + rankUpStepData.matOverallGap)));
			}

			if (uiRankUpView != null)
			{
				uiRankUpView.SetToggle_Player(true);

				// The list is rebuilt after every selection change so item marks and bonus labels
				// match the model.
				ShowMaterialPlayerList();

				uiRankUpView.UpdateRate(GetBaseRate(), GetBonusRate());
			}
		}

		void ReleaseMaterialPlayer()
		{
			if (uiRankUpView != null)
			{
				// The mark is cleared before the model is reset, while materialPlayerUid still
				// holds the old id.
				uiRankUpView.SetSelect_Player( materialPlayerUid, Card.SelectType.None);
				uiRankUpView.ClearMaterialPlayerSlot();
			}

			model.SetMaterialPlayer(null);
		}

		/// <summary>
		/// 재료용 선수 리스트 RegisterPlayerUI 스크롤 생성할 때 초기화
		/// </summary>
		/// <param name="item"></param>
		/// <param name="idx"></param>
		void			OnInitializeItem_Players(RankUpMaterialCardItem item, int idx)
		{
            if (null != item)
            {
                PlayerBase player = null;
                if (null != arr_MatPlayers)
                {
                    if (idx < arr_MatPlayers.Length)
                    {
                        player = arr_MatPlayers[idx];
                    }
                    else
                    {
						item.SetActive(false);
                        return;
                    }
                }
                else
                {
					item.SetActive(false);
                    return;
                }

				if(player == null)
				{
					item.SetActive(false);
					return;
				}

				item.SetActive(true);
				item.ApplyPlayer(player);

                // 이전에 선택한 선수 표시해주기
                if (null != materialPlayer)
                {
                    int uid = item.uniqueID;
                    if (uid.Equals(materialPlayerUid))
                    {
                        item.SetSelect(Card.SelectType.Src);
                    }
                }

				// Each card shows the bonus it would give, using the same gap as GetOverallBonus.
				item.SetAdditionalRate( GetAdditionalRate_Player( player.overall - (targetBaseOverall + rankUpStepData.matOverallGap) ) );
			}
		}

		float GetAdditionalRate_Player(int range)
		{
			return (float)ManageRankUpBonusTBL.GetRankUpBonusSuccessRate(RankupBonusType.PlayerOverall, range);
		}

		/// <summary>
		/// 강화용 코치 보여주기
		/// </summary>
		private void ShowMaterialStaffList()
		{
			if(null != uiRankUpView)
			{
				arr_MatStaffs = GetMaterialStaffs();

				uiRankUpView.SetWrapContent(arr_MatStaffs != null ? arr_MatStaffs.Length : 0);

				// On the coach tab the shop button appears only when no coach qualifies.
				uiRankUpView.SetActive_BtnShopPopUp(arr_MatStaffs == null ? true : 0.Equals(arr_MatStaffs.Length));
				uiRankUpView.SetActive_NonMaterialPlayerDesc(false);

				UIButton button = uiRankUpView.go_BtnShopOpen.GetComponent<UIButton>();
				if(null != button)
				{
					button.onClick.Clear();
					button.onClick.Add(new EventDelegate((MonoBehaviour)this, Constants.strOnClick_ShopOpen));
				}
			}
		}

		/// <summary>
		/// 강화용 코치에서 지명된 코치를 선택한 경우
		/// </summary>
		/// <param name="uniqueId">강화용 코치 ID</param>
		public	void			OnSelectMaterialStaff(int uniqueId)
		{
			var staff = Singleton<StaffManager>.Inst.FindCard(uniqueId);

			if (staff == null)
				return;

			if (staff.isLock == true)
			{
				MessageUI.Active(925589);
				return;
			}

			// The previous id is kept before the model can change, for the toggle-off comparison.
			int prevStaffUid = materialStaffUid;

			// 이미 선택한 코치면 선택 취소
			if (prevStaffUid.Equals(staff.uniqueID))
			{
				ReleaseMaterialStaff();
				uiRankUpView.SetToggle_Player(false);
			}
			// UI 변환
			else if (null != uiRankUpView)
			{
				// 기존 재료 코치 선택 아이콘 지우기
				if (null != materialStaff)
				{
					// Clears the old coach mark before the model switches to the new coach.
					uiRankUpView.SetSelect_Staff(materialStaffUid, StaffCard.SelectType.None);
				}

				model.SetMaterialStaff(staff);

				uiRankUpView.SetSelect_Staff(materialStaffUid, StaffCard.SelectType.Src);

				uiRankUpView.UpdateMaterialStaff(materialStaff, GetAdditionalRate_Staff(materialStaff.grade - rankUpStepData.matStaffRankMin) );
			}

			if (null != uiRankUpView)
			{
				ShowMaterialStaffList();

				// 확률 갱신
				uiRankUpView.UpdateRate(GetBaseRate(), GetBonusRate());
			}
		}
		
		void ReleaseMaterialStaff()
		{
			if (uiRankUpView != null)
			{
				// The mark is cleared before the model is reset, while materialStaffUid still
				// holds the old id.
				uiRankUpView.SetSelect_Staff(materialStaffUid, StaffCard.SelectType.None);
				uiRankUpView.ClearMaterialStaffSlot();
			}

			model.SetMaterialStaff(null);
		}

		/// <summary>
		/// 재료용 코치 리스트 RegisterPlayerUI 스크롤 생성할 때 초기화
		/// </summary>
		/// <param name="item"></param>
		/// <param name="idx"></param>
		void			OnInitializeItem_Staffs(RankUpMaterialCardItem item, int idx)
		{
            if (null != item)
            {
                StaffBase staff = null;

                if (null != arr_MatStaffs)
                {
                    if (idx >= arr_MatStaffs.Length)
                    {
                        item.SetActive(false);
                        return;
                    }

                    staff = arr_MatStaffs[idx];

					//data가 null일 경우 다른 포지션으로 간주하고 건너뜀.
					if(staff == null)
                    {
						item.SetActive(false);
                        return;
					}
				}
                else
                {
					item.SetActive(false);
                    return;
                }

                item.SetActive(true);

                item.ApplyStaff( staff );

                // 이전에 선택한 코치 표시해주기
                if(null != materialStaff)
                {
                    int Id = item.staffUID;
                    if (Id.Equals(materialStaffUid))
                    {
						item.SetSelect_Staff(StaffCard.SelectType.Src);
                    }
                }

				// Each coach card shows the bonus from its grade above matStaffRankMin.
				item.SetAdditionalRate( GetAdditionalRate_Staff( staff.grade - rankUpStepData.matStaffRankMin ) );
            }
    }

		float GetAdditionalRate_Staff(int range)
		{
			return (float)ManageRankUpBonusTBL.GetRankUpBonusSuccessRate(RankupBonusType.StaffRank, range);
		}

		/// <summary>
		/// 타겟 선수 전부 선택 해제
		/// </summary>
		public	void			OnReleaseTargetPlayer() 
		{
			ReleaseTargetPlayer(true);
		}

		public	void			ReleaseTargetPlayer(bool showMsg) 
		{
			// Materials are released first, while the view still exists, so their marks and slots
			// are cleared.
			ReleaseMaterialPlayer();
			ReleaseMaterialStaff();

			if( null != uiRankUpView )
			{
				uiRankUpView.SetActive( false );
			}

			model.SetTargetPlayer(null);

			if (null != uiTargetSlot)
			{
				uiTargetSlot.Initialize(this);
				uiTargetSlot.SetActive(true);
			}

			if( null != uiPlayerList)
			{
				// 타겟 선수 세팅창 유지
				{
					uiPlayerList.SetActive( true );
					// Keeps the current category and sort of the target list when returning to it.
					ShowTargetPlayerList(uiPlayerList.category, uiPlayerList.sort, showMsg);
				}
			}
		}

		/// <summary>
		/// 강화 시도
		/// </summary>
		public	void			OnDoingRankUp() 
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			// A uid of 0 is sent for any material not selected.
			scene.sceneProtocol.OnSend_R_RANK_UP_ENCHANT(targetPlayerUid, materialPlayerUid, materialStaffUid);
		}

		/// <summary>
		/// 상점 클릭해서 이벤트 겜창 open
		/// </summary>
		public void OnClick_ShopOpen()
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			ShopPopUp.Open(ShopKind.NormalProduct, 1);
			// Both shop buttons register under the same key, and closing the shop refreshes the
			// coach list.
			RefreshUI.Register(Constants.strOnClick_ShopOpen, RefreshType.Shop_Close, ShowMaterialStaffList);
		}

		public void OnClick_ShopOpen_Staff()
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			ShopPopUp.Open(ShopKind.Staff, 0);
			RefreshUI.Register(Constants.strOnClick_ShopOpen, RefreshType.Shop_Close, ShowMaterialStaffList);
		}

		/// <summary>
		/// 강화 대상 선수, 재료 선수, 재료 코치 선택 정보
		/// </summary>
		class RankUpModel
		{
			public PlayerBase	targetPlayer	{ get; private set; }
			public PlayerBase	materialPlayer	{ get; private set; }
			public StaffBase	materialStaff	{ get; private set; }

			public void Clear()
			{
				targetPlayer = null;
				materialPlayer = null;
				materialStaff = null;
			}

			public void SetTargetPlayer(PlayerBase targetPlayer)
			{
				this.targetPlayer = targetPlayer;
			}

			public void SetMaterialPlayer(PlayerBase materialPlayer)
			{
				this.materialPlayer = materialPlayer;
			}

			public void SetMaterialStaff(StaffBase materialStaff)
			{
				this.materialStaff = materialStaff;
			}
		}
	}
}
