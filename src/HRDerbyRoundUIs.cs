/*
 * Drives the round widgets of a home-run derby bracket. ApplyRounds binds each widget to its round
 * data and resets the reveal state. ApplyRoundResult either starts revealing a round's result or,
 * while a reveal runs, just raises the last round to reveal. Update then walks the rounds in
 * order: it waits while any widget of the current round is animating, then refreshes the next
 * round's widgets and reveals that round's result. GetHRDerbyRoundUIs finds an instance under a
 * root, or creates one from a prefab.
 */
using UnityEngine;

public class HRDerbyRoundUIs : UIBase
{
	[SerializeField] private HRDerbyRoundUI[] uiRounds;

	[SerializeField] private float aniTime = 1f;

	private bool isAnimation{ get; set;}	// アニメーションを再生中か?

	private int noAniRound{ get; set;}		// 現在アニメーションしているRound番号

	private int noSetRound{ get; set;}		// アニメーション最後に表示をセットしたRound番号

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void ApplyRounds(Match.HRDerbyRounds hrRounds)
	{
		// Binds the rounds without results first, then queues an animated reveal for each ended
		// round (numbered from 1); the first call starts the reveal and later calls only raise
		// noSetRound, so for rounds 1 and 2 Update plays round 1, then round 2.
		ApplyRounds(hrRounds, false);

		// 試合終了したROUNDの結果表示
		for (int i = 1; i <= hrRounds.noMaxRound; i++)
		{
			if (hrRounds.IsRoundEnd(i) == false)
				continue;

            ApplyRoundResult(i, true);
		}
	}

	public void ApplyRounds(Match.HRDerbyRounds hrRounds, bool isResult)
	{
		// Resetting these counters and isAnimation below cancels any reveal that is running.
		noAniRound = 0;
		noSetRound = 0;
		
		HRDerbyRoundUI[] uiRounds= this.uiRounds;
		for ( int i = 0; i < uiRounds.Length; i++ )
		{
			HRDerbyRoundUI ui = uiRounds[ i ];
			if ( ui == null )
				continue;

			// A widget with no matching round data keeps whatever it showed before.
			Match.HRDerbyRound hrRound = hrRounds.GetRound( ui.noRound, ui.noMatch );
			if ( hrRound != null )
			{
				ui.ApplyRound( hrRound, isResult );
			}
		}
		isAnimation = false;
	}

    // RoundのResultを表示
    public void ApplyRoundResult(int noRound, bool isAnim)
    {
        // With isAnim false the result appears at once and the next round is refreshed here, so
        // isAnimation stays false and Update does nothing.
        if (isAnimation == false)
        {
            isAnimation = isAnim;
            noAniRound = noRound;
            noSetRound = noRound;
            ApplyPlayResult(noRound, isAnim);
            if (isAnim == false)
                ApplyNextRound(noRound + 1);
        }
        else
        {
            // During a reveal this only extends how far Update will go.
            noSetRound = noRound;
        }
    }

	void Update()
	{
		// アニメーション再生中
		if (isAnimation)
		{
			// One frame can advance through several rounds when none of their widgets is
			// animating.
			for (;;)
			{
				if (IsAniPlaying(noAniRound)) {
					break;
				}

				// 次の番号を適応
				noAniRound++;
				ApplyNextRound(noAniRound);

				// セット済みの番号を超えたら終了
				if (noSetRound < noAniRound) {
					isAnimation = false;
					break;
				}

				// isAnimation is true here, so the result animates over aniTime.
				ApplyPlayResult(noAniRound, isAnimation);
			}
		}
	}

	// 現在Roundにアニメーションがあるか？
	private bool IsAniPlaying(int noRound)
	{
		HRDerbyRoundUI[] uiRounds = this.uiRounds;
		for (int i = 0; i < uiRounds.Length; i++) {
			HRDerbyRoundUI ui = uiRounds[i];

			if (ui == null) {
				continue;
			}

			if (ui.noRound != noRound) {
				continue;
			}

			if (ui.isAnim) {
				return true;
			}
		}

		return false;
	}
	
	// Roundを設定する(結果だけ)
	private void ApplyPlayResult(int noRound, bool isAnim)
	{
		HRDerbyRoundUI[] uiRounds = this.uiRounds;
		for (int i = 0; i < uiRounds.Length; i++) {
			HRDerbyRoundUI ui = uiRounds[i];

			if (ui == null) {
				continue;
			}

			// 古い番号
			if (ui.noRound != noRound) {
				continue;
			}

			// ResultがないのでULを無視
			if (ui.hrRound == null) {
				continue;
			}

			// 結果が無い
			if (ui.hrRound.isResult == false) {
				continue;
			}

			// 結果を表示
			ui.RefreshResult(isAnim == false ? 0f : aniTime);
		}
	}

	// Roundを次番号に設定する
	private void ApplyNextRound(int noRound)
	{
		HRDerbyRoundUI[] uiRounds = this.uiRounds;
		for (int i = 0; i < uiRounds.Length; i++) {
			HRDerbyRoundUI ui = uiRounds[i];

			if (ui == null) {
				continue;
			}

			// 新しい番号
			if (ui.noRound != noRound) {
				continue;
			}

			// 表示を更新する
			ui.RefreshRound();
		}
	}

	// HRDerbyRoundUIを生成
	public static HRDerbyRoundUIs GetHRDerbyRoundUIs(GameObject goRootObj, GameObject uiPrefab)
	{
		// Creates the UI only when the root has no instance, placing it at the root's origin with
		// unit scale; if the prefab lacks the component, the error is logged and null is returned.
		HRDerbyRoundUIs hrRounds = GameObjectUtil.FindChildInComponent<HRDerbyRoundUIs>(goRootObj.transform);
		if (hrRounds == null)
		{
			GameObject go = GameObject.Instantiate(uiPrefab) as GameObject;
			go.transform.parent = goRootObj.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			hrRounds = GameObjectUtil.FindChildInComponent<HRDerbyRoundUIs>(go.transform);
			if (hrRounds == null)
			{
				Debug.LogErrorFormat( "HRDerbyRoundUIs == null {0}", hrRounds, uiPrefab.GetType() );
			}
		}

		return hrRounds;
	}
}
