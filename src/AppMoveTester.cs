/*
 * Debug overlay that draws a fixed grid of small IMGUI buttons. Each button passes its own pair of
 * integers to AppMove.Action, so a tester can jump straight to a screen or in-game mode. Buttons
 * sit in columns 100 px apart and rows 40 px apart. Each is 98×38, leaving a 2 px gap between
 * neighbours. Nothing is kept between frames; the whole grid is rebuilt on every OnGUI pass.
 */
using UnityEngine;

public class AppMoveTester : MonoBehaviour 
{
	/// <summary>
	/// Attaches a new tester to the given object and returns it. Unity allows several components of
	/// one type on an object, so calling this twice draws the grid twice.
	/// </summary>
	public static AppMoveTester Build(GameObject goParent)
	{
		return goParent.AddComponent<AppMoveTester>();
	}

	void OnGUI()
	{
		// Copies the skin's button style, so shrinking the font to 10 changes only these buttons
		// and leaves the shared skin alone.
		GUIStyle MyButtonStyle = new GUIStyle (GUI.skin.button);
		MyButtonStyle.fontSize = 10;

		// Arguments are x, y, style, the two codes sent to AppMove.Action, and the caption; only
		// the two codes decide what a click does.
		Act( 10,  20, MyButtonStyle, 100,  0, "(100,0)환경설정화면");
		Act( 10,  60, MyButtonStyle, 110,  0, "(110,0)환경설정-공지사항");
		Act( 10, 100, MyButtonStyle, 120,  0, "(120,0)환경설정-약관 1");
		Act( 10, 140, MyButtonStyle, 120,  1, "(120,1)환경설정-약관 2");
		Act( 10, 180, MyButtonStyle, 120,  2, "(120,2)환경설정-개인정보 수집 및 위탁처리");
		Act( 10, 220, MyButtonStyle, 200,  0, "(200,0)환경설정-고객센터");
		Act( 10, 260, MyButtonStyle, 200,  1, "(200,1)환경설정-자주 묻는 질문");

		Act(110,  20, MyButtonStyle, 200,  2, "(200,2)");
		Act(110,  60, MyButtonStyle, 200,  3, "(200,3)");
		Act(110, 100, MyButtonStyle, 200,  4, "(200,4)이벤트화면");
		Act(110, 140, MyButtonStyle, 200,  5, "(200,5)튜토리얼");
		Act(110, 180, MyButtonStyle, 200,  6, "(200,6)티켓뽑기 목록");
		Act(110, 260, MyButtonStyle, 210,  0, "(210,0)스토어-상품목록");

		Act(210,  20, MyButtonStyle, 210,  1, "(210,1)스토어-응모권목록");
		Act(210,  60, MyButtonStyle, 210,  2, "(210,2)스토어-티켓119 목록)");
		Act(210, 100, MyButtonStyle, 210,  3, "(210,3)스토어-응모권사용");
		Act(210, 140, MyButtonStyle, 300,  0, "(300,0)티켓뽑기-일반가챠");
		Act(210, 180, MyButtonStyle, 300,  1, "(300,0)티켓뽑기-추첨");
		Act(210, 220, MyButtonStyle, 300,  2, "(300,2)");
		Act(210, 260, MyButtonStyle, 300,  3, "(300,3)계약(선수)");

		Act(310,  20, MyButtonStyle, 300,  4, "(300,4)계약 조회");
		Act(310,  60, MyButtonStyle, 400,  0, "(400,0)인터넷 주문");
		Act(310, 100, MyButtonStyle, 400,  1, "(400,1)우편번호 검색");
		Act(310, 140, MyButtonStyle, 400,  2, "(400,2)결제내역");
		Act(310, 180, MyButtonStyle, 500,  0, "(500,0)결과화면");
		Act(310, 220, MyButtonStyle, 510,  0, "(510,0)특전시그마 변신화면");
		Act(310, 260, MyButtonStyle, 520,  2, "(520,2)타수, 3번째앵글, Hit결과화면");
		Act(310, 300, MyButtonStyle, 520,  1, "(150,0)베스트 배팅");

		Act(410,  20, MyButtonStyle, 530,  0, "(530,0)쿠폰 사용");
		Act(410,  60, MyButtonStyle, 540,  0, "(500,0)홈런왕 배팅");
		Act(410, 140, MyButtonStyle, 200,  7, "(200,7)계약서없음");
		Act(410, 180, MyButtonStyle, 200,  8, "(200,8)계약서없음");
		Act(410, 220, MyButtonStyle, 200,  9, "(210,3)계약서없음");

		Act(510,  20, MyButtonStyle, 800,  0, "(800,0)인게임(스테이지셀렉트)");
		Act(510,  60, MyButtonStyle, 800,100, "(800,100)인게임(1:1 대전 030선수)");		
		Act(510, 100, MyButtonStyle, 800,101, "(800,101)인게임(튜토리얼-030선수1이닝턴제)");
		Act(510, 140, MyButtonStyle, 800,200, "(800,201)인게임(도전모드,Normal,028선수 2이닝 턴제)");
		Act(510, 180, MyButtonStyle, 800,201, "(800,301)인게임(업적모드,Noraml,027선수 3이닝 턴제)");
		Act(510, 220, MyButtonStyle, 800,300, "(800,301)인게임(업적모드,H         ,030선수 3이닝 턴제)");
		Act(510, 260, MyButtonStyle, 800,301, "(800,401)인게임(특전이벤트,Normal,029선수 4이닝 턴제)");
		
		Act(610,  20, MyButtonStyle, 800,400, "(800,501)인게임(승리기도, Normal, 020선수 5이닝 턴제)");
		Act(610,  60, MyButtonStyle, 800,500, "(800,601)인게임(봉쇄기도, Normal, 010선수 6이닝 턴제)");
		Act(610, 100, MyButtonStyle, 800,501, "(800,700)인게임(홈런기도, Normal, 010선수 7이닝 턴제)");
		Act(610, 140, MyButtonStyle, 800,600, "(800,800)인게임(베스팅기도, Normal, 015선수 8이닝 턴제)");
		Act(610, 180, MyButtonStyle, 800,601, "(800,900)인게임(리버스기도, Normal, 015선수 9이닝 턴제)");
		Act(610, 220, MyButtonStyle, 800,700, "(800,890)서버다운이벤트(Normal, 145선수 9이닝 턴제)");
		Act(610, 260, MyButtonStyle, 800,800, "(800,895)팀플투표전이벤트(Normal, 145선수 10이닝 턴제)");

		Act(710,  20, MyButtonStyle, 800,810, "(800,810)");
		Act(710,  60, MyButtonStyle, 800,820, "(800,820)");
		Act(710, 100, MyButtonStyle, 900,  0, "(900,0)");
		Act(710, 140, MyButtonStyle, 900,  1, "(900,1)");
		Act(710, 180, MyButtonStyle, 900,  2, "(900,2)");
	}

	/// <summary>
	/// Unity calls OnGUI several times per frame, once per GUI event, and GUI.Button returns true
	/// only on the event that completes a click. So AppMove.Action fires once per click, not once
	/// per frame.
	/// </summary>
	void Act(int x, int y, GUIStyle style, int val1, int val2, string Title)
	{
		if( GUI.Button( new Rect( x, y, 98, 38 ), Title, style ) )
		{
			AppMove.Action( val1, val2 );							
		}
	}
}
