/*
 * Drives one animated score cell. Start shows an initial score. Apply moves the current score into
 * the previous slot and stores the new one. PlayAnimation reveals the current and effect labels
 * with "-" and starts the attached Animation. OnAnimationEvent writes the real current score into
 * those two labels, so they show "-" until it is called.
 */
using UnityEngine;

namespace GameUI
{
	[System.Serializable]
	public class AnimateScoreItem
	{
		[SerializeField] private GameObject gameObject;
		[SerializeField] private UILabel	label_Pre;
		[SerializeField] private UILabel	label_Cur;
		[SerializeField] private UILabel	label_Eff;

		[SerializeField] private float[]	float_Position;
		
		#region Field
		public	int		preScore	{ get; private set; }
		public	int		curScore	{ get; private set; }

		public	bool	isActive		{ get { return gameObject != null && gameObject.activeSelf; } }
		public	Animation animation		{ get { return gameObject == null ? null : gameObject.GetComponent< Animation >(); } }
		#endregion

		public	void	Start( int score )
		{
			preScore = score;
			curScore = score;

			// A negative score is shown as "-" instead of a number, e.g. -1 gives "-".
			UIUtil.SetLabel( label_Pre, preScore < 0 ? "-" : preScore.ToString() );
			UIUtil.SetColor( label_Pre, 1.0f );

			UIUtil.SetActive( label_Cur, false );
			UIUtil.SetActive( label_Eff, false );
		}

		public	void	Apply( int score )
		{
			// The current score must be copied before it is overwritten, e.g. Start(3) then
			// Apply(5) gives pre 3, cur 5, and a further Apply(7) gives pre 5, cur 7.
			preScore = curScore;
			curScore = score;

			UIUtil.SetLabel( label_Pre, preScore < 0 ? "-" : preScore.ToString() );
		}

		public	void	SetActive( bool bActive	)
		{
			UIUtil.SetActive( gameObject, bActive );
		}

		public	void	PlayAnimation()
		{
			// An inactive item skips the reveal entirely, so the current and effect labels stay
			// hidden.
			if( isActive == false )	return;

			UIUtil.SetLabel( label_Cur, "-" );
			UIUtil.SetLabel( label_Eff, "-" );

			UIUtil.SetActive( label_Cur, true );
			UIUtil.SetActive( label_Eff, true );

			// Without an Animation component the labels stay visible showing "-".
			if( animation == null )	return;

			animation.Play();
		}

		public	void	Reposition( int idx )
		{
			if( gameObject != null )
			{
				Vector3 position = gameObject.transform.localPosition;
				// idx must be within float_Position; only x changes, y and z are kept.
				position.x = float_Position[idx];
				gameObject.transform.localPosition = position;
			}
		}

		public	void	OnAnimationEvent()
		{
			// A negative current score shows "0" on the current label and "+" on the effect label.
			UIUtil.SetLabel( label_Cur, curScore >= 0 ? curScore.ToString() : "0"	);
			UIUtil.SetLabel( label_Eff, curScore >= 0 ? curScore.ToString() : "+"	);
		}
	}
}
