/*
 * Shows one of four line images for a play-style group: a normal or an end line, each in an on or
 * an off form. Init hides all four, and SetLine and SetEndLine each show one image and hide the
 * other three, so they can be called in any order.
 */
using UnityEngine;

public class PlayStyleLineGroupUI : UIBase {

  // =================================
  // 定数 & static
  // =================================

  // =================================
  // インスペクタ参照
  // =================================

  [SerializeField] GameObject line_On;      // オン時ライン画像
  [SerializeField] GameObject line_Off;     // オフ時ライン画像
  [SerializeField] GameObject line_End_On;  // オン時終端ライン画像
  [SerializeField] GameObject line_End_Off; // オフ時終端ライン画像

  // =================================
  // メンバ
  // =================================

  // =================================
  // public/protected メソッド
  // =================================

  /**
   * 初期化 
   */
  public void Init(){
    // After Init nothing is visible until SetLine or SetEndLine runs.
    UIUtil.SetActive( line_On, false );
    UIUtil.SetActive( line_Off, false );
    UIUtil.SetActive( line_End_On, false );
    UIUtil.SetActive( line_End_Off, false );
  }


  /** オン/オフライン再設定
   * @param isActiveOn: trueの場合オン画像を表示。falseの場合オフ画像を表示
   */
  public void SetLine( bool isActiveOn ){
    UIUtil.SetActive( line_On, isActiveOn );
    // Off takes the inverse flag, so exactly one of the pair shows.
    UIUtil.SetActive( line_Off, !isActiveOn );

    // Clears the end pair so a group switched from end to normal never shows both.
    UIUtil.SetActive( line_End_On, false );
    UIUtil.SetActive( line_End_Off, false );
  }


  /** オン/オフ終端ライン再設定
   * @param isActiveOn: trueの場合オン画像を表示。falseの場合オフ画像を表示
   */
  public void SetEndLine( bool isActiveOn ){
    // Clears the normal pair for the same reason when switching to an end line.
    UIUtil.SetActive( line_On, false );
    UIUtil.SetActive( line_Off, false );

    UIUtil.SetActive( line_End_On, isActiveOn );
    UIUtil.SetActive( line_End_Off, !isActiveOn );
  }

  // =================================
  // private/protected メソッド
  // =================================

  // =================================
  // イベントハンドラ
  // =================================

};
