using System;
using System.Collections.Generic;
using Net;
using UnityEngine;

namespace TeamManage.Upgrade.Training
{
	/// <summary>
	/// Training tab of the player upgrade screen: pick a player from the list, pick a phase the
	/// player's enchant opens, and train it for the phase's point cost. The server answers with the
	/// grade and the stats gained (Recv_Training).
	/// </summary>
	public class PlayerTrainingUI : UIBase
	{
		[SerializeField]
		private TrainingPlayerListUI uiPlayerList;
		[SerializeField]
		private PlayerTrainingInfoUI uiTrainingInfo;
		[SerializeField]
		private PlayerTrainingPhaseSelectUI uiPhaseSelect;
		[SerializeField]
		private UILabel label_Cost;
		[SerializeField]
		private UILabel label_BtnTraining;

		private PlayerUpgradeScene scene;

		public int targetPlayerUid { get; private set; }

		public TrainingPhase selectedPhase { get; private set; }

		public PlayerBase targetPlayer
		{
			get { return targetPlayerUid != 0 ? Singleton<CardManager>.Inst.FindCard(targetPlayerUid) : null; }
		}

		public void Initialize(PlayerUpgradeScene scene)
		{
			this.scene = scene;
			targetPlayerUid = 0;
			selectedPhase = TrainingPhase.PhysicalStrength;

			UIUtil.SetLabel(label_BtnTraining, 925640);

			uiTrainingInfo.Init();
			uiTrainingInfo.onReleaseCardItem = OnReleaseCardItem;
			uiPhaseSelect.Init();
			uiPhaseSelect.onClickPhase = OnClickPhase;
			uiPlayerList.Initialize(this);

			Refresh();
		}

		public override void Clear()
		{
			if (uiPlayerList != null)
				uiPlayerList.Clear();
			if (uiTrainingInfo != null)
				uiTrainingInfo.Clear();
			targetPlayerUid = 0;
			scene = null;
			base.Clear();
		}

		/// <summary>
		/// The players of a category in the order of sort; empty without a scene.
		/// </summary>
		public List<PlayerBase> GetPlayer(Category category, Sort sort)
		{
			List<PlayerBase> players = (scene != null) ? scene.GetPlayerList(category) : null;
			List<PlayerBase> result = (players != null) ? new List<PlayerBase>(players) : new List<PlayerBase>();

			switch (sort)
			{
			case Sort.HighOveroll:
				result.Sort((l, r) => r.overall.CompareTo(l.overall));
				break;
			case Sort.LowOveroll:
				result.Sort((l, r) => l.overall.CompareTo(r.overall));
				break;
			case Sort.HighPhase:
				result.Sort((l, r) => GetCompletePhaseCount(r).CompareTo(GetCompletePhaseCount(l)));
				break;
			case Sort.LowPhase:
				result.Sort((l, r) => GetCompletePhaseCount(l).CompareTo(GetCompletePhaseCount(r)));
				break;
			default:
				result.Sort(Manage.Utility.CompareByPosition);
				break;
			}
			return result;
		}

		static int GetCompletePhaseCount(PlayerBase player)
		{
			int count = 0;
			for (TrainingPhase phase = TrainingPhase.Phase_1; phase < TrainingPhase.Max; phase++)
			{
				if (player.IsTrainingComplete(phase))
					count++;
			}
			return count;
		}

		public void ApplyPlayerList(Category category, Sort sort)
		{
			uiPlayerList.SelectCategory(category);
			uiPlayerList.SelectSort(sort);
			uiPlayerList.ApplyPlayerList(GetPlayer(category, sort));
		}

		/// <summary>
		/// A tap on a card makes it the target; a tap on the target releases it.
		/// </summary>
		public void OnClickCardItem(int uid)
		{
			AppSound.PlayUISound(UIEffectSound.Ok);

			if (targetPlayerUid == uid)
			{
				OnReleaseCardItem(uid);
				return;
			}

			if (Singleton<CardManager>.Inst.FindCard(uid) == null)
				return;

			targetPlayerUid = uid;
			selectedPhase = TrainingPhase.PhysicalStrength;
			Refresh();
		}

		public void OnReleaseCardItem(int uid)
		{
			targetPlayerUid = 0;
			Refresh();
		}

		void OnClickPhase(TrainingPhase phase)
		{
			selectedPhase = phase;
			Refresh();
		}

		/// <summary>
		/// The point cost of the selected phase for the target (0 without one).
		/// </summary>
		public int GetCost()
		{
			PlayerBase player = targetPlayer;
			if (player == null)
				return 0;

			TrainingStepData step = ManageTrainingStepTBL.Find(player.isPitcher, (byte)selectedPhase);
			return (step != null) ? step.point : 0;
		}

		void Refresh()
		{
			PlayerBase player = targetPlayer;

			uiTrainingInfo.Apply(player);
			uiPhaseSelect.Apply(player, selectedPhase);
			uiPlayerList.UpdateSelect(targetPlayerUid);
			UIUtil.SetLabel(label_Cost, GetCost().ToString("N0"));
		}

		/// <summary>
		/// Trains the selected phase: needs a target, a phase its enchant opens and is not done
		/// yet, and enough training points.
		/// </summary>
		public void OnClickTraining()
		{
			AppSound.PlayUISound(UIEffectSound.Ok);

			PlayerBase player = targetPlayer;
			if (player == null)
			{
				MessageUI.Active(925624, -1f, true, false, null, true);
				return;
			}

			if (ManageTrainingStepTBL.GetEnableMaxPhaseByEnchant(player.playerEnchant) < selectedPhase || player.IsTrainingComplete(selectedPhase))
			{
				MessageUI.Active(925587, -1f, true, false, null, true);
				return;
			}

			int cost = GetCost();
			if (Singleton<UserBase>.Inst.trainingPoint.value < cost)
			{
				MessageUI.Active(string.Format("{0} {1}", Manage.Utility.GetString(UIString.ID.SEASON_LABEL_TRAININGPOINT), Manage.Utility.GetString(925246)), 1.5f, true);
				return;
			}

			GProtocol.OnSend_R_TEAMCARD_TRAINING(player.uniqueID, (byte)selectedPhase, cost);
		}

		/// <summary>
		/// The server's training answer: the card now holds the new grade and stats.
		/// </summary>
		public void Recv_Training(PlayerBase curPlayer)
		{
			if (curPlayer != null)
				targetPlayerUid = curPlayer.uniqueID;
			Refresh();
			uiPlayerList.ApplyPlayerList(GetPlayer(uiPlayerList.category, uiPlayerList.sort));
		}
	}
}
