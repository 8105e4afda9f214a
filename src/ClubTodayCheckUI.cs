/* ClubTodayCheckUI.cs

	오늘의 체크 사용자 정보
	- 오늘의 체크에 체크한 사용자 닉네임 나열 스크롤 뷰
*/
using System.Collections.Generic;
using UnityEngine;


public class ClubTodayCheckUI : UIBase
{
	[SerializeField] private UIScrollView uiScrollView;

	[SerializeField] private UIGrid uiGrid;

    // 오늘의 체크 텍스트
    [SerializeField] private UILabel label_TodayCheck;

    // 체크  ..명/..명 텍스트
    [SerializeField] private UILabel label_CheckValue;

	// 누적 체크 텍스트
	[SerializeField] private UILabel label_Accumulate;

	public GameObjectPool goPool { get; private set; }
	
	// 갱신할때 사용할 멤버
	private List<ClubSmallMemberItemUI> memberInfoList	= new List<ClubSmallMemberItemUI>();

	public override void Init()
	{
		base.Init();

		// 기본 텍스트 출력.
		UIUtil.SetLabel(label_TodayCheck, 970401);	//오늘의 체크
		UIUtil.SetLabel(label_Accumulate, 970402);	//누적 : 0

		Init_CheckMember();
	}

	/// <summary>
	/// 체크했던 사용자를 출력하기위한 오브젝트 생성.
	/// </summary>
	private void Init_CheckMember()
	{
		// The pool is built once here; Apply relies on it existing.
		goPool	= GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(Value.Get<string>(22))), 30, 10);
	}
	/// <summary>
	/// memberList 에 담긴 유저 정보를 확인
	/// 유저 닉네임과, 유저 등급을 출력한다.
	/// </summary>
	/// <param name="memberList"></param>
	public void Apply(List<int> memberList)
	{
		// 리스트가 없으면 처리하지 않음.
		if(memberList == null)
			return;

		// 오늘의 체크에 체크한 리스트 적용.
		Apply_memberList(memberList);

		
		// 오늘의 체크한 멤버를 출력해준다.
		UIUtil.SetLabel (label_CheckValue, string.Format (Manage.Utility.GetString(970403), memberList.Count, Singleton<ClubManager>.Inst.members.length));
	}

	/// <summary>
	/// 유저의 닉네임을 출력
	/// </summary>
	/// <param name="memberList"></param>
	private void Apply_memberList(List<int> memberList)
	{
		if(memberList == null)
			return;

		memberInfoList.Clear();
		// Returns the previous rows to the pool so the grid holds only the current list.
		goPool.Remove(uiGrid.gameObject);

		ClubSmallMemberItemUI clubMemberInfoControl = null;
		Club.User userInfo = null;
		GameObject go = null;

		for(int i = 0; i < memberList.Count; ++i)
		{
			go = goPool.AddChild(uiGrid.gameObject);

			if(go != null)
				clubMemberInfoControl = go.GetComponent<ClubSmallMemberItemUI>();

			// Member ids are resolved against the club's member list.
			userInfo = Singleton<ClubManager>.Inst.members.Find(memberList[i]);
			clubMemberInfoControl.Apply(userInfo);
			memberInfoList.Add(clubMemberInfoControl);
		}

		// Runs after all rows are added, so the view starts at the top of the new list.
		uiScrollView.ResetPosition();
		uiGrid.Reposition();
	}
}
