using UnityEngine;

// 対人戦用のパラメータテーブルクラス
public class VersusUserManageData 
{
	public int   type;					//!< 種別

	public int   warning_point;			//!< 警告ポイント
	public int   walkout_point;			//!< 途中切断ポイント

	/// <summary>
	/// Every instance starts with ten slots, indexed 0 to 9.
	/// </summary>
	public int[] point = new int[10]; //!< 獲得ポイント
};
