/*
 * One minimap marker: a GameObject with batter and runner sprites and a stat label. It switches
 * between a batter look with the stat hidden and a runner look with the stat shown, and is placed
 * by local position.
 */
using UnityEngine;
using GameUI;

namespace GameUI
{
	[System.Serializable]
	public class MinimapItemUI
	{
		[SerializeField] private GameObject gameObject;
		[SerializeField] private UILabel	label_Stat;
		[SerializeField] private UISprite	sprite_Runner;
		[SerializeField] private UISprite	sprite_Batter;

		#region field

		public	Transform	transform	{ get { return gameObject == null ? null : gameObject.transform; } }
		/// <summary>
		/// With no GameObject assigned the getter reports false and the setter does nothing.
		/// </summary>
		public	bool		isActive	{ get { return gameObject != null && gameObject.activeSelf; } set { if( gameObject != null ) { gameObject.SetActive( value ); } } }
		#endregion

		public	void	SetBatter()
		{
			UIUtil.SetActive( sprite_Batter, true  );
			UIUtil.SetActive( sprite_Runner, false );

			UIUtil.SetActive( label_Stat, false );
		}

		public	void	SetRunner()
		{
			UIUtil.SetActive( sprite_Batter, false );
			UIUtil.SetActive( sprite_Runner, true  );

			UIUtil.SetActive( label_Stat, true );
		}

		public	void	SetStat( int stat )
		{
			// This shows the label even if SetBatter hid it earlier.
			UIUtil.SetActive( label_Stat, true );
			UIUtil.SetLabel( label_Stat, stat.ToString() );
		}

		public	void	SetPosition( Vector3 position )
		{
			if( transform != null )
			{
				transform.localPosition = position;
			}
		}
	}
}
