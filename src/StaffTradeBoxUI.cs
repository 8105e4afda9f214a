/*
 * Runs a popup in which the player raises the chance of a grade increase for a staff trade by
 * spending cost. Open activates the popup, and Init sets its fixed labels; Apply then resets the
 * running totals, stores the callback and loads two tables by key. The option table gives the
 * target grade, up to three probability steps with costs, and a cap. The per table gives the base
 * probability for that grade. Each step button adds its probability and cost while the total added
 * stays within the cap, and OK passes the per-step press counts and the total cost to the
 * callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StaffTradeBoxUI : UIBase {
     /// <summary>
     /// Set by Apply; OnClickOK invokes it with a null list, the press counts, the summed cost and
     /// a zero kind.
     /// </summary>
     public Action<List<int>, byte[], long, byte> onClickStaffTrade;

     [SerializeField]
     private Unit.StringUIs stringUIs;
     // 획득 수량
     [SerializeField]
     private UILabel label_SuggesttCnt;
     // 획득 등급
     [SerializeField]
     private UILabel label_GradeCnt;
     // 상승 확률
     [SerializeField]
     private UILabel label_GradeUp;
     // 최대 상승 가능
     [SerializeField]
     private UILabel label_Desc;
     // 후보 확률 1/2/3 버튼
     [SerializeField]
     private UIButton[] button_Increase;
     [SerializeField]
     private UILabel[] label_Button;
     // 탐색 비용
     [SerializeField]
     private UILabel label_Cost;

     // 결과 상승 확률
     private int resultProb;
     // 결과 비용
     private long resultCost;
     // 최대 상승 확률
     private int maxProb;
     // 상승 등급
     private byte increaseGrade;
     // 기본 확률(최저 등급 인원수x확률)
     private int defaultProb;

     /// <summary>
     /// Per-step values at matching indexes, filled by SetTradeOptionTBLData: probability step, how
     /// many times that step was pressed, and its cost.
     /// </summary>
     private int[] probVal = new int[3];
     private byte[] probCount = new byte[3];
     private long[] costVal = new long[3];

     public override void Init() {
          base.Init();

          Unit.StringUIs.SetLabel(stringUIs, 0, 941025); // 획득 수량
          Unit.StringUIs.SetLabel(stringUIs, 1, 925705); // 획득 등급
          Unit.StringUIs.SetLabel(stringUIs, 2, 941023); // 상승 등급
          Unit.StringUIs.SetLabel(stringUIs, 3, 941026); // 상승 확률
          Unit.StringUIs.SetLabel(stringUIs, 4, 900415); // 규칙   
          Unit.StringUIs.SetLabel(stringUIs, 5, 900082); // 재설정
          Unit.StringUIs.SetLabel(stringUIs, 6, 900081); // 확인
     }

     /// <summary>
     /// Resets the totals to the base probability and zero cost. The base is whatever defaultProb
     /// holds at that moment, which can come from an earlier Apply.
     /// </summary>
     public override void Clear() {
          base.Clear();

          resultProb = defaultProb;
          resultCost = 0;

          for(int i = 0; i < probCount.Length; i++) {
               probCount[i] = 0;
          }
     }

     /// <summary>
     /// Closes through OnClose, so the state is reset, and reports true.
     /// </summary>
     public override bool Shuts() {
          OnClose();
          return true;
     }

     public void OnClose() {
          AppSound.PlayUISound(UIEffectSound.Cancel);

          Clear();
          SetActive(false);
     }

     public void Apply(int key, int suggestCount, byte minGrade, byte maxGrade,
          Action<List<int>, byte[], long, byte>onClickStaffTrade) {
          // Clearing happens before the tables load, so press counts and cost start at zero;
          // SetTradePerTBLData then overwrites resultProb when it finds a matching grade.
          Clear();

          this.onClickStaffTrade = onClickStaffTrade;

          SetInfoUI(suggestCount, minGrade, maxGrade);
          SetSelectUI(key, maxGrade);
     }

     private void SetInfoUI(int suggestCount, byte minGrade, byte maxGrade) {
          UIUtil.SetLabel(label_SuggesttCnt, suggestCount.ToString(), CustomColor.Color_12);
          UIUtil.SetLabel(label_GradeCnt, Manage.Utility.GetStringFormat(941024, new object[] { minGrade, maxGrade }), CustomColor.Color_12);
     }

     /// <summary>
     /// Table data must load first, because every label below reads the fields it fills.
     /// </summary>
     private void SetSelectUI(int key, byte maxGrade) {
          SetTBLData(key);

          UIUtil.SetLabel(label_GradeUp, Manage.Utility.GetStringFormat(941027, new object[] { increaseGrade, resultProb }));

          for(int i = 0; i < label_Button.Length; i++) {
               UIUtil.SetLabel(label_Button[i], Manage.Utility.GetStringFormat(941029, new object[] { probVal[i] }));
          }

          UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(941028, new object[] { maxProb }));

          RefreshUI();
     }

     private void SetTBLData(int key) {
          SetTradeOptionTBLData(key);
          SetTradePerTBLData(key);
     }

     /// <summary>
     /// A missing row returns early and keeps the values from the previous Apply. Table values are
     /// scaled by 1,000,000 and truncated, so 5,000,000 becomes 5.
     /// </summary>
     private void SetTradeOptionTBLData(int key) {
          StaffTradeOptionData data = StaffTradeOptionTBL.GetData(key);
          if(data == null)
               return;

          increaseGrade = data.increaseGrade;

          for(int i = 0; i < data.lstIncrease.Count; i++) {
               // Only three slots exist, so any table entries after the third are skipped.
               if(probVal.Length <= i || costVal.Length <= i)
                    continue;

               probVal[i] = (int)(data.lstIncrease[i].probVal / 1000000.0);
               costVal[i] = data.lstIncrease[i].cost;
          }

          maxProb = (int)(data.maxProb / 1000000.0);
     }

     private void SetTradePerTBLData(int key) {
          StaffTradePerData data = StaffTradePerTBL.GetData(key);
          if(data == null)
               return;

          // kindID 1 reads the manager probability list and 2 the coach list; other kinds leave
          // the base probability unchanged. The first entry whose grade equals increaseGrade sets
          // both the base and the current result.
          if(data.kindID == 1) {
               for(int i = 0; i < data.managerGradeProb.Count; i++) {
                    if(increaseGrade == data.managerGradeProb[i].grade) {
                         resultProb = defaultProb = (int)(data.managerGradeProb[i].probability / 1000000.0);
                         break;
                    }
               }
          }
          else if(data.kindID == 2) {
               for(int i = 0; i < data.coachGradeProb.Count; i++) {
                    if(increaseGrade == data.coachGradeProb[i].grade) {
                         resultProb = defaultProb = (int)(data.coachGradeProb[i].probability / 1000000.0);
                         break;
                    }
               }
          }
     }

     private void RefreshUI() {
          UIUtil.SetLabel(label_GradeUp, Manage.Utility.GetStringFormat(941027, new object[] { increaseGrade, resultProb }));
          UIUtil.SetLabel(label_Cost, Manage.Utility.GetMoneyText(resultCost));

          RefreshButton();
     }

     /// <summary>
     /// A button is enabled when its step fits in the remaining room and the result is below 100.
     /// Example: maxProb 30, base 10, result 25 leaves room for 15, so a step of 10 is enabled and
     /// a step of 20 is not.
     /// </summary>
     private void RefreshButton() {
          bool percent = false;
          bool increase;
          for(int i = 0; i < button_Increase.Length; ++i) {
               increase = maxProb - (resultProb - defaultProb) >= probVal[i];

               percent = increase && resultProb < 100;
               UIUtil.SetButtonEnable(button_Increase[i], percent);
          }
     }

     /// <summary>
     /// On overflow, the totals stay unchanged and a message is shown. The press is counted on the
     /// first step whose value equals prob, so equal step values all count on the lower index.
     /// </summary>
     private void CalcValue(int prob, long cost) {
          if(!CheckMaxProb(prob)) {
               resultProb += prob;
               resultCost += cost;

               if(prob == probVal[0]) {
                    probCount[0]++;
               }
               else if(prob == probVal[1]) {
                    probCount[1]++;
               }
               else if(prob == probVal[2]) {
                    probCount[2]++;
               }

               RefreshUI();
          }
          else {
               MessageUI.Active(941030);
          }
     }

     /// <summary>
     /// Compares only the amount added above the base with the cap, and reaching the cap exactly is
     /// allowed. Example: base 10, result 30, prob 10, maxProb 30 gives 30, which is not over.
     /// </summary>
     private bool CheckMaxProb(int prob) {
          int calc = resultProb - defaultProb + prob;

          return calc > maxProb;
     }

     public void OnClick_FirstButton() {
          AppSound.PlayUISound(UIEffectSound.Ok);

          CalcValue(probVal[0], costVal[0]);
     }

     public void OnClick_SecondButton() {
          AppSound.PlayUISound(UIEffectSound.Ok);

          CalcValue(probVal[1], costVal[1]);
     }

     public void OnClick_ThirdButton() {
          AppSound.PlayUISound(UIEffectSound.Ok);

          CalcValue(probVal[2], costVal[2]);
     }

     public void OnClickReset() {
          AppSound.PlayUISound(UIEffectSound.Ok);

          Clear();
          RefreshUI();
     }

     public void OnClickOK() {
          if(onClickStaffTrade != null) {
               // probCount is handed over by reference and OnClose zeroes it right after, so the
               // callback must read the counts before it returns.
               onClickStaffTrade.Invoke(null, probCount, resultCost, 0);
          }

          OnClose();
     }

     public static void Open(int key, int suggestCount, byte minGrade, byte maxGrade,
          Action<List<int>, byte[], long, byte> onClickStaffTrade) {
          // If the popup cannot be activated, nothing is set up; Init must run before Apply so the
          // fixed labels are in place.
          StaffTradeBoxUI popupUI = MainUI.ActiveUI<StaffTradeBoxUI>(UI.StaffTradePopupUI, new UIResc("Wnd_StaffTrade"));
          if(popupUI != null) {
               popupUI.Init();
               popupUI.Apply(key, suggestCount, minGrade, maxGrade, onClickStaffTrade);
          }
     }
}
