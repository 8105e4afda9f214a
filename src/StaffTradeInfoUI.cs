/*
 * Shows how many staff a trade will yield and the grade range they can come in, for the trade type
 * set by Apply. SetInfoUI reads the selected staff and looks up the yield from the count table and
 * the grade range from the per table. The trade button is enabled only while the yield is above
 * zero. Opening the trade box passes the cached values to StaffTradeBoxUI, and its OK callback is
 * relayed back out through onClickStaffTrade.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StaffTradeInfoUI : UIBase {
     public Action<List<int>, byte[], long, byte> onClickStaffTrade;

     // 획득 수량
     [SerializeField]
     private UILabel label_SuggetstTitle;
     [SerializeField]
     private UILabel label_SuggetstCnt;
     // 획득 등급
     [SerializeField]
     private UILabel label_GradeTitle;
     [SerializeField]
     private UILabel label_GradeCnt;

     // 트레이드 신청 버튼
     [SerializeField]
     private UIButton button_Trade;

     /// <summary>
     /// Cached by SetInfoUI for OnClick_OpenTradeBox. key keeps its previous value when the staff
     /// list is empty.
     /// </summary>
     private int suggestCount;
     private byte minGrade;
     private byte maxGrade;
     private int key;

     /// <summary>
     /// Cast to byte as the trade type in both table lookups.
     /// </summary>
     public Trade.StateType stateType { get; private set; } // 트레이드 종료 시 보낼 값(타입)

     public override void Init() {
          base.Init();

          UIUtil.SetLabel(label_SuggetstTitle, Manage.Utility.GetString(925705)); // 획득 수량
          UIUtil.SetLabel(label_GradeTitle, Manage.Utility.GetString(941023)); // 획득 등급
          UIUtil.SetButtonEnable(button_Trade, false, Manage.Utility.GetString(925707), CustomColor.Color_02); // 심사
     }

     public override void Clear() {
          base.Clear();

          InitCountLabel();
     }

     /// <summary>
     /// Resets the labels and disables the button until SetInfoUI supplies staff for the new type.
     /// </summary>
     public void Apply(Trade.StateType type) {
          stateType = type;
          UIUtil.SetButtonEnable(button_Trade, false, Manage.Utility.GetString(925707), CustomColor.Color_02); // 심사
          InitCountLabel();
     }

     public void SetInfoUI(List<StaffBase> staffs) {
          // A null list returns early and leaves the current labels and button as they are.
          if(staffs == null)
               return;

          SetSuggestUI(staffs);
          SetGradeLabel(staffs);
     }

     private void SetSuggestUI(List<StaffBase> staffs) {
          suggestCount = 0;
          // An empty list or a missing table row keeps the yield at zero, which greys the count
          // and disables the trade button.
          if(0 < staffs.Count) {
               StaffTradeCountData countData = StaffTradeCountTBL.GetOfferData((byte)stateType, staffs.Count);
               if(countData != null) {
                    suggestCount = countData.resultCount;
               }
          }
          bool activeBtn = 0 < suggestCount;

          UIUtil.SetLabel(label_SuggetstCnt, suggestCount.ToString(),
               activeBtn? CustomColor.Color_12 : CustomColor.Color_10);
          UIUtil.SetButtonEnable(button_Trade, activeBtn, Manage.Utility.GetString(925707),
               activeBtn ? CustomColor.Color_07 : CustomColor.Color_02);
     }

     private void SetGradeLabel(List<StaffBase> staffs) {
          minGrade = 0;
          maxGrade = 0;

          if(0 < staffs.Count) {
               // The per table row is chosen by the trade type and the first staff's grade only.
               key = StaffTradePerData.MakeKey((byte)stateType, staffs[0].grade);
               StaffTradePerData data = StaffTradePerTBL.GetData(key);
               if(data != null) {
                    int managerCnt = data.managerGradeProb.Count;
                    int coachGradeProb = data.coachGradeProb.Count;

                    // The range takes the lower of the two lists' first grades and the higher of
                    // their last grades. Example: manager grades 2 to 4 and coach grades 3 to 5
                    // give 2 to 5.
                    if(0 < managerCnt && 0 < coachGradeProb) {
                         StaffTradePerData.GradeProbability gradeProb = data.managerGradeProb[0];
                         if(gradeProb.grade < data.coachGradeProb[0].grade) {
                              minGrade = gradeProb.grade;
                         }
                         else {
                              minGrade = data.coachGradeProb[0].grade;
                         }
                         gradeProb = data.managerGradeProb[managerCnt - 1];
                         if(gradeProb.grade < data.coachGradeProb[coachGradeProb - 1].grade) {
                              maxGrade = data.coachGradeProb[coachGradeProb - 1].grade;
                         }
                         else {
                              maxGrade = gradeProb.grade;
                         }
                    }
                    else if(0 < managerCnt) {
                         minGrade = data.managerGradeProb[0].grade;
                         maxGrade = data.managerGradeProb[managerCnt - 1].grade;
                    }
                    else if(0 < coachGradeProb) {
                         minGrade = data.coachGradeProb[0].grade;
                         maxGrade = data.coachGradeProb[coachGradeProb - 1].grade;
                    }
               }
          }

          // The highlight colour is used only if some grade was found; otherwise the label stays
          // greyed with 0 and 0.
          UIUtil.SetLabel(
               label_GradeCnt, Manage.Utility.GetStringFormat(941024, new object[] { minGrade, maxGrade }),
               0 < minGrade + maxGrade ? CustomColor.Color_12 : CustomColor.Color_10);
     }

     // 카운트 컨트롤러 초기화
     private void InitCountLabel() {
          UIUtil.SetLabel(label_SuggetstCnt, 0.ToString(), CustomColor.Color_10);
          UIUtil.SetLabel(label_GradeCnt, Manage.Utility.GetStringFormat(941024, new object[] { 0, 0 }), CustomColor.Color_10);
     }

     public void OnClick_OpenTradeBox() {
          AppSound.PlayUISound(UIEffectSound.Ok);

          StaffTradeBoxUI.Open(key, suggestCount, minGrade, maxGrade, OnClick_StaffTrade);
     }

     /// <summary>
     /// Passes the popup's result through unchanged, so the receiver gets a null list and a zero
     /// kind.
     /// </summary>
     public void OnClick_StaffTrade(List<int> lstUID, byte[] lstProb, long costCash, byte kindID) {
          // 팝업(StaffTradeBoxUI) 에서 콜백 불림(트레이드 요청)
          if(onClickStaffTrade != null)
               onClickStaffTrade.Invoke(lstUID, lstProb, costCash, kindID);
     }
}
