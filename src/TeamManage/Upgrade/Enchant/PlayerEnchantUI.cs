using System;
using System.Collections.Generic;
using Net;
using UnityEngine;

namespace TeamManage.Upgrade.Enchant
{
	/// <summary>
	/// Enchant tab of the player upgrade screen. The first card tapped is the target (the server
	/// tells its enchant price), the next ones are materials (up to MAX_MATERIAL), and a trainer
	/// may be added. The gauge shows the success chance: material prices against the target price
	/// up to the enchant's cap, same-player bonuses, then the trainer's share. The server decides.
	/// </summary>
	public class PlayerEnchantUI : UIBase
	{
		public const int MAX_MATERIAL = 4;

		[SerializeField]
		private EnchantPlayerListUI uiPlayerList;
		[SerializeField]
		private PercentGaugeUI uiPercentGauge;
		[SerializeField]
		private EnchantCardItem uiTargetSlot;
		[SerializeField]
		private EnchantCardItem[] arrMaterialSlot = new EnchantCardItem[MAX_MATERIAL];
		[SerializeField]
		private UILabel label_TargetPrice;
		[SerializeField]
		private UILabel label_MaterialPrice;
		[SerializeField]
		private UILabel label_Trainer;
		[SerializeField]
		private UILabel label_BtnEnchant;

		private PlayerUpgradeScene scene;

		public int targetPlayerUid { get; private set; }

		/// <summary>
		/// Price the server asks to reach the next enchant of the target.
		/// </summary>
		public long targetBasePrice { get; private set; }

		public List<PlayerBase> lstMatPlayers { get; private set; }

		public EnchantTrainerData trainer { get; private set; }

		public PlayerBase targetPlayer
		{
			get { return targetPlayerUid != 0 ? Singleton<CardManager>.Inst.FindCard(targetPlayerUid) : null; }
		}

		public int targetPlayerID
		{
			get
			{
				PlayerBase player = targetPlayer;
				return player != null ? player.playerID : 0;
			}
		}

		public void Initialize(PlayerUpgradeScene scene)
		{
			this.scene = scene;
			lstMatPlayers = new List<PlayerBase>();
			targetPlayerUid = 0;
			targetBasePrice = 0;
			trainer = null;

			UIUtil.SetLabel(label_BtnEnchant, 880005);

			uiPercentGauge.Initialize(this);
			uiPlayerList.Initialize(this);
			Refresh();
		}

		public override void Clear()
		{
			if (uiPlayerList != null)
				uiPlayerList.Clear();
			if (uiPercentGauge != null)
				uiPercentGauge.Clear();
			if (lstMatPlayers != null)
				lstMatPlayers.Clear();
			targetPlayerUid = 0;
			targetBasePrice = 0;
			trainer = null;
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
			case Sort.LowPrice:
				result.Sort((l, r) => l.price.CompareTo(r.price));
				break;
			case Sort.HighOveroll:
				result.Sort((l, r) => r.overall.CompareTo(l.overall));
				break;
			case Sort.LowOveroll:
				result.Sort((l, r) => l.overall.CompareTo(r.overall));
				break;
			case Sort.Position:
				result.Sort(Manage.Utility.CompareByPosition);
				break;
			default:
				result.Sort((l, r) => r.price.CompareTo(l.price));
				break;
			}
			return result;
		}

		public void ApplyPlayerList(Category category, Sort sort)
		{
			uiPlayerList.SelectCategory(category);
			uiPlayerList.SelectSort(sort);
			uiPlayerList.ApplyPlayerList(GetPlayer(category, sort), true);
		}

		void RefreshPlayerList()
		{
			uiPlayerList.ApplyPlayerList(GetPlayer(uiPlayerList.category, uiPlayerList.sort));
		}

		/// <summary>
		/// Without a target the card becomes the target and its price is asked for; a tap on the
		/// target releases it with the materials; other cards are picked or unpicked as materials.
		/// </summary>
		public void OnClickCardItem(int uid)
		{
			AppSound.PlayUISound(UIEffectSound.Ok);

			PlayerBase player = Singleton<CardManager>.Inst.FindCard(uid);
			if (player == null)
				return;

			if (targetPlayerUid == 0)
			{
				targetPlayerUid = uid;
				targetBasePrice = 0;
				if (scene != null)
					scene.Send_R_TEAMCARD_ENCHANT_CARD_PRICE(uid);
			}
			else if (targetPlayerUid == uid)
			{
				targetPlayerUid = 0;
				targetBasePrice = 0;
				lstMatPlayers.Clear();
			}
			else
			{
				int index = lstMatPlayers.FindIndex(p => p.uniqueID == uid);
				if (0 <= index)
					lstMatPlayers.RemoveAt(index);
				else if (lstMatPlayers.Count < MAX_MATERIAL)
					lstMatPlayers.Add(player);
				else
					MessageUI.Active(925587, -1f, true, false, null, true);
			}

			Refresh();
			RefreshPlayerList();
		}

		/// <summary>
		/// The server's price for the target's next enchant.
		/// </summary>
		public void Update_TargetSlot(int destCardUID, long basePrice)
		{
			if (destCardUID != targetPlayerUid)
				return;

			targetBasePrice = basePrice;
			Refresh();
		}

		public long GetMaterialPrice()
		{
			long sum = 0;
			foreach (PlayerBase player in lstMatPlayers)
				sum += player.price;
			return sum;
		}

		/// <summary>
		/// The materials' share of the chance (0 to 1): their price against the target's price times
		/// the enchant's price rate, up to its cap, plus the bonus of each copy of the target player.
		/// </summary>
		public float GetMaterialRate(out float max)
		{
			max = 0f;
			PlayerBase target = targetPlayer;
			if (target == null || targetBasePrice <= 0)
				return 0f;

			EnchantPerData perData;
			if (!ManageEnchantPerTBL.TryGetData(target.playerEnchant, out perData))
				return 0f;

			max = (float)perData.Get_MaxPerValue();
			double need = targetBasePrice * perData.Get_MaterialPricePerValue();
			float rate = need > 0 ? (float)(GetMaterialPrice() / need) : 0f;
			rate = Mathf.Min(rate, max);

			foreach (PlayerBase player in lstMatPlayers)
			{
				EnchantEqualPlayerData equal;
				if (player.playerID == target.playerID && ManageEnchantEqualPlayerTBL.TryGetValue(player.playerEnchant, out equal) && equal != null)
					rate += (float)equal.Get_AdditionalRate();
			}
			return Mathf.Clamp01(rate);
		}

		/// <summary>
		/// The trainer's share (0 to 1), with the trainer event rate.
		/// </summary>
		public float GetTrainerRate()
		{
			if (trainer == null)
				return 0f;
			return trainer.ratio * (100f + MANAGE_LOBBY_INFO.enchantTrainerEvtRate) / 10000f;
		}

		void Refresh()
		{
			PlayerBase target = targetPlayer;

			if (uiTargetSlot != null)
			{
				UIUtil.SetActive(uiTargetSlot, target != null);
				if (target != null)
					uiTargetSlot.ApplyPlayer(target);
			}

			for (int i = 0; i < arrMaterialSlot.Length; i++)
			{
				EnchantCardItem slot = arrMaterialSlot[i];
				if (slot == null)
					continue;
				bool has = i < lstMatPlayers.Count;
				UIUtil.SetActive(slot, has);
				if (has)
				{
					slot.ApplyPlayer(lstMatPlayers[i]);
					slot.Set_AdditionalRate(target != null && lstMatPlayers[i].playerID == target.playerID, lstMatPlayers[i].playerEnchant);
				}
			}

			UIUtil.SetLabel(label_TargetPrice, targetBasePrice.ToString("N0"));
			UIUtil.SetLabel(label_MaterialPrice, GetMaterialPrice().ToString("N0"));
			UIUtil.SetLabel(label_Trainer, trainer != null ? TeamManage.Utility.GetTrainerGradeName(trainer.grade) : string.Empty);

			float max;
			float material = GetMaterialRate(out max);
			uiPercentGauge.SetLabel_Max(max * 100f);
			uiPercentGauge.SetSlider_Material(material);
			uiPercentGauge.SetSlider_Trainer(GetTrainerRate());
			uiPercentGauge.UpdateLabel_Per();
		}

		public void OnClickTrainer()
		{
			AppSound.PlayUISound(UIEffectSound.Ok);
			TrainerSelectPopupUI.Open(trainer != null ? trainer.grade : (byte)0, OnSelectTrainer);
		}

		void OnSelectTrainer(EnchantTrainerData data)
		{
			trainer = data;
			Refresh();
		}

		/// <summary>
		/// Sends the enchant: needs a target with its price and at least one material.
		/// </summary>
		public void OnClickEnchant()
		{
			AppSound.PlayUISound(UIEffectSound.Ok);

			PlayerBase target = targetPlayer;
			if (target == null || targetBasePrice <= 0)
			{
				MessageUI.Active(925624, -1f, true, false, null, true);
				return;
			}

			if (lstMatPlayers.Count == 0)
			{
				MessageUI.Active(925587, -1f, true, false, null, true);
				return;
			}

			if (scene != null)
				scene.Send_R_TEAMCARD_ENCHANT(target, new List<PlayerBase>(lstMatPlayers), trainer != null ? trainer.itemId : 0);
		}

		/// <summary>
		/// The server's enchant answer: the materials are gone, the result effect shows the card
		/// before and after.
		/// </summary>
		public void Recv_Enchant(PlayerBase prevPlayer, PlayerBase curPlayer, bool isSuccess)
		{
			lstMatPlayers.Clear();
			trainer = null;
			if (curPlayer != null)
			{
				targetPlayerUid = curPlayer.uniqueID;
				targetBasePrice = 0;
				if (scene != null)
					scene.Send_R_TEAMCARD_ENCHANT_CARD_PRICE(curPlayer.uniqueID);
			}

			EffectPlayerEnchant.Open(prevPlayer, curPlayer, isSuccess);
			Refresh();
			RefreshPlayerList();
		}
	}
}
