/*
 * Builds a carousel of guide images and captions from a data table the first time it is enabled,
 * then advances it automatically. After a one-second start delay, each entry stays centered for
 * its own number of seconds before the next one is centered, and the last wraps back to the first.
 * The prev and next clicks move the same index. A negative elapsed time pauses the timer until the
 * centering callback reports that the move has finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadingGuideUI : MonoBehaviour {

	public UICenterOnChild center;
	public UIGrid grid;
	private GameObjectPool pool;
	[SerializeField]
	private GameObject prefab;
	private List<UISprite> listImage = new List<UISprite>(5);
	private List<UILabel> listText = new List<UILabel>(5);

	private List<CommonAppImageData> dataList;

	private float m_DeltaTime;
	private int m_Index;
	private bool scrollStart;
	private float scrollTimer;
	private bool isInit;

	void OnEnable() {
		Initialize();
	}

	public void Initialize() {
		// Re-enabling returns here, so the pooled children are only built once.
		if (isInit) {
			return;
		}
		pool = GameObjectPool.MakeComponent( this.gameObject, prefab, 8, 1 );
		dataList = CommonAppImageTBL.GetDataList();

		if (dataList != null && grid != null) {
			for (int i = 0; i < dataList.Count; i++) {
				var goTemp = pool.AddChild( grid.gameObject );
				goTemp.name = i.ToString();
				listImage.Add( goTemp.GetComponent<UISprite>() );
				listText.Add( GameObjectUtil.FindChildInComponent<UILabel>( goTemp.transform ) );

				UIUtil.SetLabel( listText[i], dataList[i].stringID, null );
				UIUtil.SetSprite( listImage[i], dataList[i].imageName, true );
			}
		}
		if (grid != null) {
			grid.repositionNow = true;
		}

		if (center != null) {
			center.onCenter = OnCenter;
			center.onFinished = OnCenterMoveEventFinish;
		}

		scrollStart = false;
		scrollTimer = 0.0f;

		isInit = true;
	}

	private void OnCenter( GameObject go ) {

	}

	private void OnCenterMoveEventFinish() {
		m_DeltaTime = 0.0f;
	}

	void Update () {
		if( dataList == null || dataList.Count <= 0 ){
			return;
		}

		if (!scrollStart) {
			scrollTimer += Time.deltaTime;
			if (1.0f <= scrollTimer) {
				scrollTimer = 0.0f;
				scrollStart = true;
			}
			return;
		}

		if (m_DeltaTime < 0.0f) {
			return;
		}

		m_DeltaTime += Time.deltaTime;

		if( dataList != null && dataList.Count > m_Index && dataList[m_Index] != null && dataList[m_Index].second <= m_DeltaTime ){
			CenterOn(m_Index + 1);
		}
	}

	private void CenterOn(int idx) {
		// Setting -1 halts the timer in Update until OnCenterMoveEventFinish resets it to zero, so
		// time spent animating is not counted.
		m_DeltaTime = -1.0f;
		m_Index = idx;
		// With 3 items, index 3 wraps to 0 and index -1 wraps to 2.
		if (m_Index >= listImage.Count) {
			m_Index = 0;
		} else if (m_Index < 0) {
			m_Index = listImage.Count - 1;
		}
		center.CenterOn( listImage[m_Index].transform );
	}

	public void OnClickPrev() {
		CenterOn(m_Index - 1);
	}

	public void OnClickNext() {
		CenterOn(m_Index + 1);
	}

}
