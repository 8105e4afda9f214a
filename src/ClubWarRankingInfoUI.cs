using UnityEngine;

/// <summary>
/// Class : ClubWarRankingInfoUI
/// 컨텐츠 명 : 클럽전 시즌 정보 및 랭킹 보상 UI
/// </summary>
public class ClubWarRankingInfoUI : UIBase
{
    public override void Init()
    {
        base.Init();

		// StaticUIs and Apply have empty bodies, so this screen sets no content itself.
		StaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    #region [Private] Method
    void StaticUIs()
	{
    
	}
	#endregion [Private] Method

	#region [Public] Method
	public void Apply()
	{
		
	}
	#endregion [Public] Method
}
