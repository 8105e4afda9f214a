/*
 * A card slot that shows either a player card from the base class or a staff card built here, plus
 * a badge and label for an extra rate percentage. AttatchCardItem creates the staff card under
 * cardRoot after the base attaches its own card. ApplyPlayer and ApplyStaff then switch which of
 * the two is visible. staffUID remembers the last staff applied until Clear resets it.
 */
using UnityEngine;

public class RankUpMaterialCardItem : Unit.CardItem
{
	// StaffSmallCardUI
	[SerializeField] private GameObject prefab_SmallCard_Staff;
	private StaffSmallCardUI staffCard { get; set; }
	public int staffUID { get; private set; }
	// AdditionalIcon
	[SerializeField] private UISprite sprite_AdditionalRate;
	[SerializeField] private UILabel label_AdditionalName;
	[SerializeField] private UILabel label_AdditionalValue;
	//----------------------------------------------------------------------
	// Public Method
	//----------------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		// Initialize
		Initialize();
	}
	protected override void AttatchCardItem()
	{
		try
		{
			base.AttatchCardItem();
			// StaffSmallCardUI
			{
				var gm = (GameObject)GameObject.Instantiate(prefab_SmallCard_Staff);
				staffCard = gm.GetComponent<StaffSmallCardUI>();
				staffCard.transform.parent = cardRoot;
				staffCard.transform.localPosition = Vector3.zero;
				// Resetting the local transform after parenting places the staff card at
				// cardRoot's origin with no leftover offset, rotation or scale from the prefab.
				staffCard.transform.localRotation = Quaternion.identity;
				staffCard.transform.localScale = Vector3.one;

				// Copying the layer keeps the staff card drawn by the same cameras as this item.
				staffCard.gameObject.layer = gameObject.layer;
			}
		}
		catch (System.Exception e)
		{
			// A failure is only logged, so staffCard can stay null; ApplyStaff, SetSelect_Staff
			// and SetOnClickUID_Staff check for that.
			Debug.LogError(e.ToString());
			return;
		}
	}
	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize()
	{
		SetActive(false);
		// Staff
		SetAdditionalRate(0f);
		// Staff
		UIUtil.SetLabel(label_AdditionalName, SystemTextUtil.CommonText_UhID.RANKUP_UP_RATE, null);
	}
	/// <summary>
	/// Playerのアクティブ
	/// </summary>
	/// <param name="active"></param>
	void SetActive_Player(bool active)
	{
		card.SetActive(active);
	}
	/// <summary>
	/// Staffのアクティブ
	/// </summary>
	/// <param name="active"></param>
	void SetActive_Staff(bool active)
	{
		staffCard.SetActive(active);
	}
	/// <summary>
	/// クリア
	/// </summary>
	public override void Clear()
	{
		// Reset before the base clear so no staff stays recorded on an emptied slot.
		staffUID = 0;
		base.Clear();
	}
	#region ApplyPalyer
	/// <summary>
	/// カードを表示
	/// </summary>
	/// <param name="player"></param>
	public override void ApplyPlayer(PlayerBase player)
	{
		if (card != null)
		{
			base.ApplyPlayer(player);
			// Player
			card.SetActive(true);
			// Staff
			staffCard.SetActive(false);
		}
	}
	#endregion
	#region ApplyStaff
	/// <summary>
	/// スタッフを表示
	/// </summary>
	/// <param name="staff"></param>
	public void ApplyStaff(StaffBase staff)
	{
		// A null staff hides the whole item and leaves staffUID unchanged.
		if (staff == null)
		{
			SetActive(false);
			return;
		}
		// Recorded before the staffCard check, so the UID is kept even when no staff card exists.
		this.staffUID = staff.uniqueID;
		SetActive(true);
		if (staffCard != null)
		{
			staffCard.Apply(staff);

			staffCard.SetActive(true);
			card.SetActive(false);
		}
	}
	/// <summary>
	/// スタッフを選択
	/// </summary>
	/// <param name="type"></param>
	public void SetSelect_Staff(StaffCard.SelectType type)
	{
		if (staffCard != null)
		{
			// None deselects the card; any other type selects it with that type.
			staffCard.SetSelected(type != StaffCard.SelectType.None, type);
		}
	}
	#endregion
	#region 外部設定
	/// <summary>
	/// 上昇率の設定
	/// </summary>
	/// <param name="rate"></param>
	public void SetAdditionalRate(float rate)
	{
		// The badge shows only for a positive rate, but the value label is always written, e.g.
		// 12.6 gives "13%" and 0 gives "0%" with the badge hidden.
		UIUtil.SetActive(this.sprite_AdditionalRate, rate > 0f);
		UIUtil.SetLabel(this.label_AdditionalValue, 
						string.Format("{0}%", rate.ToString("f0")), null);
	}
	/// <summary>
	/// スタッフ選択のコールバック
	/// </summary>
	/// <param name="onClickUID"></param>
	public void SetOnClickUID_Staff(StaffCardUI.dgOnClickCard onClickUID)
	{
		if (staffCard != null)
		{
			staffCard.onClickUID = onClickUID;
		}
	}
	#endregion
	//----------------------------------------------------------------------
	// Private Method
	//----------------------------------------------------------------------
}
