/*
 * Dialog that edits the in-game push notification categories as bits in pushFlag and hands the
 * result back on OK. Open loads the prefab, calls Apply, then stores the OK callback. Apply
 * reloads the bits from GameSetting.IsPushGame, fills the four toggle rows and routes their clicks
 * to OnClickToggle. Each toggle sets or clears one bit, then brings the ALL bit into line with the
 * other rows, so ALL stays on only while every other row is on. OK copies the bits into
 * OptionCommonUI.gamePushFlag; both OK and close end in OnClose, which clears pushFlag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net;
using Manage;

public class OptionPushBoxUI : UIBase
{
  public System.Action onClickOK;

  /// <summary>
  /// Seeded from GameSetting.IsPushGame, but Apply replaces it each time the dialog opens.
  /// </summary>
  public Bit32Flag pushFlag = new Bit32Flag((uint)(GameSetting.IsPushGame));

  [SerializeField]
  UILabel lable_OK;

  [SerializeField]
  SmallBoxBaseFrameUI baseFrameUI;

  /// <summary>
  /// Apply indexes this list directly, so it needs at least four rows in the order ALL, SHOP,
  /// AUCTION, TURNVERSUS; RefreshPushState also assumes row 0 is ALL.
  /// </summary>
  public List<OptionPushBoxItemUI> lstOptionItem = new List<OptionPushBoxItemUI>();

  //====================================================================
  //! プロパティ
  //====================================================================
  bool isAllKey
  {
    get { return pushFlag.IsActive((int)PushType.ALL); }
  }

  bool isShopKey
  {
    get { return pushFlag.IsActive((int)PushType.SHOP); }
  }

  bool isTrainingKey
  {
    get { return pushFlag.IsActive((int)PushType.TRAINING); }
  }

  bool isAuctionKey
  {
    get { return pushFlag.IsActive((int)PushType.AUCTION); }
  }

  bool isTurnVersusKey
  {
    get { return pushFlag.IsActive((int)PushType.TURNVERSUS); }
  }

  //=====================================================
  // パブリックメソッド.
  //=====================================================
  //------------------------------------------
  // 初期化.
  //------------------------------------------
  public override void Init()
  {
    base.Init();
  }
  
  /// @fn    public override bool Shuts()
  /// @brief 終了する際の処理.
  public override bool Shuts()
  {
    OnClose();

    return true;
  }

  //------------------------------------------
  // 適応する.
  //------------------------------------------
  public void Apply()
  {
    pushFlag = new Bit32Flag((uint)(GameSetting.IsPushGame));
    baseFrameUI.SetTitleString(TextUtility.GetCommonText("Option", "OptionPushBoxUITitleCaption"));
    lable_OK.SetTextLocalize(TextUtility.GetCommonText("Common", "OKLabel"));

    lstOptionItem[0].Apply(PushType.ALL, isAllKey, TextUtility.GetCommonText("Option", "LeftButton"), TextUtility.GetCommonText("Option", "RightButton"));
    lstOptionItem[1].Apply(PushType.SHOP, isShopKey, TextUtility.GetCommonText("Option", "Push_Shop_Left"), TextUtility.GetCommonText("Option", "Push_Shop_Right"));
    lstOptionItem[2].Apply(PushType.AUCTION, isAuctionKey, TextUtility.GetCommonText("Option", "Push_Auction_Left"), TextUtility.GetCommonText("Option", "Push_Auction_Right"));
    lstOptionItem[3].Apply(PushType.TURNVERSUS, isTurnVersusKey, TextUtility.GetCommonText("Option", "Push_TurnVersus_Left"), TextUtility.GetCommonText("Option", "Push_TurnVersus_Right"));

    // When ALL was saved on, this forces every listed row's bit and display on, so the rows agree
    // with ALL even if their own bits were stored off.
    if (isAllKey)
    {
      RefreshAllPushState(true);
    }

    foreach (var item in lstOptionItem)
    {
      if (item != null)
      {
        item.onClickToggle = OnClickToggle;
      }
    }
  }

  // 閉じる.
  public void OnClose()
  {
    AppSound.PlayUISound(UIEffectSound.Cancel);

    // Pending bits are discarded here; Open brings them back from GameSetting through Apply.
    pushFlag.Clear();

    SetActive(false);
  }

  //! OKボタンを押した
  public void OnClickOK()
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    // ゲーム内PUSH設定.
    OptionCommonUI.gamePushFlag.value = this.pushFlag.value;

    // The copy to OptionCommonUI.gamePushFlag above must come before OnClose, which clears
    // pushFlag; OnClose also plays the cancel sound after the OK sound.
    if (onClickOK != null)
    {
      onClickOK();
    }

    OnClose();
  }

  //! トグルを押したらイベント
  public void OnClickToggle(int type, bool isActive)
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    // The bit is updated before Refresh because the ALL branch reads isAllKey from pushFlag.
    SetPushOption((PushType)type, isActive);

    Refresh((PushType)type);
  }

  //------------------------------------------
  // フラグのセット.
  //------------------------------------------
  private void SetPushOption(PushType type, bool isActive)
  {
    if (isActive)
    {
      pushFlag.Active((int)type);
    }
    else
    {
      pushFlag.Remove((int)type);
    }
  }

  //------------------------------------------
  // リフレッシュ.
  //------------------------------------------
  private void Refresh(PushType type)
  {
    if (type == PushType.ALL)
    {
      RefreshAllPushState(isAllKey);
    }
    else
    {
      RefreshPushState();
    }
  }

  //------------------------------------------
  // リフレッシュ.
  //------------------------------------------
  private void RefreshAllPushState(bool isActive)
  {
    // 全ON.
    if (isActive)
    {
      // Turning ALL on sets every row's bit, including ALL's own, and shows each row on; turning
      // it off clears them all.
      foreach (var item in lstOptionItem)
      {
        if (item == null) continue;

        // ビットを立てる
        pushFlag.Active((int)item.pushType);

        // ボタンを表示・非表示
        item.Refresh(isActive);
      }

    }
    // 全OFF.
    else
    {
      foreach (var item in lstOptionItem)
      {
        if (item == null) continue;

        pushFlag.Remove((int)item.pushType);

        item.Refresh(isActive);
      }
    }
  }

  private void RefreshPushState()
  {
    // Reads each row's isStateActive rather than pushFlag. Example: with ALL on, switching SHOP
    // off finds SHOP inactive, clears the ALL bit and shows row 0 off, leaving the other bits set.
    foreach (var item in lstOptionItem)
    {
      if (item == null) continue;
      if (item.pushType == PushType.ALL) continue;

      // ビットが立っていないなら全ONを解除して抜ける.
      if (item.isStateActive == false)
      {
        pushFlag.Remove((int)PushType.ALL);
        lstOptionItem[0].Refresh(false);
        return;
      }
    }

    // 全部選択されていたら.
    // 全ON.
    pushFlag.Active((int)PushType.ALL);
    // Reached only when every non-ALL row is active, so switching the last remaining row on turns
    // ALL on too.
    lstOptionItem[0].Refresh(true);
  }

  //=====================================================
  // スタティックパブリックメソッド.
  //=====================================================
  public static OptionPushBoxUI Open(Action onClickOK)
  {
    // When MainUI returns null, neither Apply nor the callback is set and null is returned.
    OptionPushBoxUI ui = MainUI.ActiveUI<OptionPushBoxUI>(UI.OptionPushBoxUI, new UIResc(@"Prefabs/DialogSmall/OptionPushBoxUI"));
    if (ui != null)
    {
      ui.Apply();
      ui.onClickOK = onClickOK;
    }
    return ui;
  }
}
