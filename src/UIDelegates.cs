/*
 * Global delegate types that UI components use as callbacks, grouped by feature: auction,
 * messages, season pages, clicks and generic UI events. Most of them return void. dgOnClickEvent
 * and dgOnNextEvent return bool, and when several handlers are attached to one of these, only the
 * last handler's result comes back. The Ex variants take a dgOnUIEvent refresh callback alongside
 * their data.
 */
using System;
using System.Collections.Generic;

public delegate void dgAuctionFavorite(int playerNo, bool isFavorite);
public delegate void dgAuctionPageChange(PlayerRecruit.AuctionState stat);
public delegate void dgAuctionRecruitPlayer(Auction.DefaultInfo info);
public delegate void dgAuctionRegistBoxOpen(bool isReregist);
/// <summary>
/// isReregist marks a re-registration, and the handler receives the registration info with it.
/// </summary>
public delegate void dgAuctionRegistComplete(bool isReregist, Auction.DefaultRegistInfo info);
public delegate void dgAuctionRegistPadValue(int value, RegistPadInfo.Type type);
public delegate void dgAuctionRegistPlayer(Auction.DefaultRegistInfo info);
public delegate void dgAuctionSearchInfo(Auction.SearchInfo info);
public delegate void dgAuctionSearchList(List<int> playerIDs);
public delegate void dgAuctionSearchName(string name);
public delegate void dgAuctionSearchPosition(PlayerPosition pos, bool value);
/// <summary>
/// enchant and rank are bytes, so each one ranges from 0 to 255.
/// </summary>
public delegate void dgAuctionTicketBoxEvent(int playerID, int ticketCount, byte enchant, byte rank);

public delegate void dgEventFinish(IEvent _event);
public delegate void dgMessage();
public delegate void dgMsgInvoke(MsgID selMsgID);

public delegate void dgOnChangePage(SeasonMainScene.Page selPage, bool forced);
public delegate void dgOnChangePlayRoster(int roster);
public delegate void dgOnChangeReward(bool isReward);

public delegate void dgOnClickBuffItem(int buffID, bool bActive);
public delegate void dgOnClickButton(Versus.eModeType eMode);
public delegate bool dgOnClickEvent();
public delegate void dgOnClickEventIndex(int nIndex);
public delegate void dgOnClickExchange(byte slotNo);
public delegate void dgOnClickPadKey(PlayerPositionPadKeyUI.KeyType keyType, bool value);
public delegate void dgOnClickPlayType(Match.PlayType eType);
public delegate void dgOnClickRecruit(byte playerIndex);
public delegate void dgOnClickRegistRecordBtn();
/// <summary>
/// Passes the mode together with the IVersusMode UI that raised the click.
/// </summary>
public delegate void dgOnClickRoster(Versus.eModeType eMode, IVersusMode uiVsMode);
/// <summary>
/// Carries the mode, the game rule and the inning type in a single call.
/// </summary>
public delegate void dgOnClickRule(Versus.eModeType eMode, Match.GameRule ruleType, Versus.eInningType inningType);
public delegate void dgOnClickScouter(byte scoutKind);
public delegate void dgOnClickScouterOption(SCOUTER_OPTION_TYPE type, byte optionState);
public delegate void dgOnClickSynergy(SynergyData data);

public delegate void dgOnEventBuffItem(int buffID);
public delegate void dgOnIndexEvent(int index);
public delegate bool dgOnNextEvent();
public delegate void dgOnSelectCombo(byte index);
public delegate void dgOnTabChange(VersusHistoryBoxUI.eTabType eMode);

public delegate void dgOnUIEvent();
public delegate void dgOnUIEventArg1(int value);
/// <summary>
/// Hands over a dgOnUIEvent so that the handler can run the refresh itself.
/// </summary>
public delegate void dgOnUIEventArg1Ex(int value, dgOnUIEvent refresh);
public delegate void dgOnUIEventArg2(int value, int value2);
public delegate void dgOnUIEventArg2Ex(int value, int value2, dgOnUIEvent refresh);
/// <summary>
/// Takes one bool, while Arg1 and Arg2 take ints.
/// </summary>
public delegate void dgOnUIEventArg3(bool value);
public delegate void dgOnUIEventEx(dgOnUIEvent refresh);
