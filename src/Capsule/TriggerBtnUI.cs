/*
 * Wraps one button's UI hierarchy: the constructor looks up an event marker, a name label, a
 * currency icon and original and cost price labels once, and the apply methods then fill them.
 * ApplyOnlyCoin hides the event marker and original price and shows a plain coin cost, while
 * ApplyWithEvtAndCash toggles both with the event flag.
 */
using UnityEngine;
using Garlania.Object;

namespace Capsule
{
	public class TriggerBtnUI : IGameObject
	{
		public GameObject gameObject{ get; private set; }
		public Transform transform{ get; private set; }

		private GameObject goEvt;

		private UILabel txtName;
		private UISprite spMoneyIcon;
		private UILabel txtOriginMoney;
		private UILabel txtCostMoney;

		public enum MoneyType
		{
			Coin,
		}

		/// <summary>
		/// Children are found by exact name, so renaming one in the hierarchy leaves its field
		/// null.
		/// </summary>
		public TriggerBtnUI(GameObject root)
		{
			this.gameObject = root;
			this.transform = root.transform;

			if (gameObject == null)
			{
				return;
			}

			this.goEvt = GameObjectUtil.FindChildByName(gameObject, "Evt");

			this.txtName = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "TxtName");
			this.spMoneyIcon = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "SpMoneyIcon");
			this.txtOriginMoney = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "OriginalMoney");
			this.txtCostMoney = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "CostMoney");
		}

		public void SetActive(bool active)
		{
			if (gameObject != null)
			{
				gameObject.SetActive(active);
			}
		}

		/// <summary>
		/// Uses the "ShopCoin" sprite, not the "SpMoneyIconCoin" sprite used by the other apply
		/// method.
		/// </summary>
		public void ApplyOnlyCoin(string name, int costCoin)
		{
			UIUtil.SetActive(goEvt, false);

			UIUtil.SetActive(txtOriginMoney.gameObject, false);
			UIUtil.SetLabel(txtName, name);
			UIUtil.SetSprite(spMoneyIcon, "ShopCoin");

			UIUtil.SetLabel(txtCostMoney, costCoin.ToString());
		}

		public void ApplyWithEvtAndCash(MoneyType type, string name, bool isEvt, int originMoney, int costMoney)
		{
			UIUtil.SetActive(goEvt, isEvt);

			UIUtil.SetLabel(txtName, name);

			// Any MoneyType other than Coin selects the cash sprite.
			if (type == MoneyType.Coin)
			{
				UIUtil.SetSprite(spMoneyIcon, "SpMoneyIconCoin");
			} else {
				UIUtil.SetSprite(spMoneyIcon, "SpMoneyIconCash");
			}

			// For example, isEvt true with originMoney 500 and costMoney 400 shows both 500 and
			// 400; with isEvt false, only 400 is shown.
			if (isEvt)
			{
				UIUtil.SetActive(txtOriginMoney.gameObject, true);
				UIUtil.SetLabel(txtOriginMoney, originMoney.ToString());
			}
			else
			{
				UIUtil.SetActive(txtOriginMoney.gameObject, isEvt);
			}

			UIUtil.SetLabel(txtCostMoney, costMoney.ToString());
		}
	}
}
