using UnityEngine;
using LitJson;
 
 //スキルデータ
public class SkillData
{
	//ユニークID
	public int	uniqueID;
	//名前用ID
	public int	nameID;
	//スキルタイプ
	public int	skillType;
	//スキルタイプ（等級）
	public int  skillGrade;
	//発動条件タイプ
	public SkillTermsType	termsType;
	//発動条件値
	public int	termsValue;
	//ポジション（前中後）
	public int	position;
	//サブポジション（防攻速・・・）
	public int	subPosition;
	//得意状況
	public int	skillSituation;
	//補正ステータス
	public AddStatData[]	addStat;
 
	//説明文ID
	public int	skillExplainID;
	//スキルアイコン
	public string skillIcon;
	
	
	
	public SkillData(){
		// Only the array is allocated; its three entries stay null until they are assigned.
		addStat = new AddStatData[3];
	}
}
