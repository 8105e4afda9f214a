/*
 * Drives a title bar made of a main title with an optional colour sprite and two subtitle
 * variants. One subtitle variant is a left/right text pair and the other is an away/home team
 * pair. The public structs describe the wanted state, and a default struct means hidden, since its
 * active flag is false. The public single-subtitle overloads show one variant and hide the other.
 * ApplyTitle applies all three parts exactly as given. The private ref overloads take the
 * serialized widget groups and toggle roots, labels and team widgets from the info.
 */
using System;
using UnityEngine;

public class MatchTopTitleUI : UIBase
{
	#region Struct

	public struct TitleInfo
	{
		public MainInfo mainInfo;
		public NormalInfo normalInfo;
		public MatchInfo matchInfo;

		/// <summary>
		/// Each constructor leaves the other subtitle at its default value, whose active is false,
		/// so ApplyTitle hides that subtitle.
		/// </summary>
		public TitleInfo( MainInfo mainInfo, NormalInfo subInfo )
		{
			this.mainInfo = mainInfo;
			this.normalInfo = subInfo;
			this.matchInfo = default( MatchInfo );
		}

		public TitleInfo( MainInfo mainInfo, MatchInfo subInfo )
		{
			this.mainInfo = mainInfo;
			this.normalInfo = default( NormalInfo );
			this.matchInfo = subInfo;
		}
	}

	public struct MainInfo
	{
		public string title;
		public UIColor color;

		/// <summary>
		/// A null color means the colour sprite is hidden when the title is applied.
		/// </summary>
		public MainInfo( string title, UIColor color = null )
		{
			this.title = title;
			this.color = color;
		}

		/// <summary>
		/// Derived rather than stored, so a null or empty title hides the whole main title.
		/// </summary>
		public bool active
		{
			get
			{
				return !string.IsNullOrEmpty( title );
			}
		}
	}

	public struct NormalInfo
	{
		public bool active;
		public string leftInfo;
		public string rightInfo;

		public NormalInfo( bool active, string left, string right )
		{
			this.active = active;
			this.leftInfo = left;
			this.rightInfo = right;
		}
	}

	public struct MatchInfo
	{
		public bool active;
		public string awayName;
		public int awayFlag;
		public string homeName;
		public int homeFlag;

		public MatchInfo( bool active, string awayName, int awayFlag, string homeName, int homeFlag )
		{
			this.active = active;
			this.awayName = awayName;
			this.awayFlag = awayFlag;
			this.homeName = homeName;
			this.homeFlag = homeFlag;
		}
	}

	#endregion

	#region Variable

	[SerializeField]
	MainTitle mainTitle;
	[SerializeField]
	NormalSubTitle normalSubTitle;
	[SerializeField]
	MatchSubTitle matchSubTitle;

	/// <summary>
	/// These groups are passed by ref, so the private Apply methods act on the serialized fields
	/// themselves rather than on copies.
	/// </summary>
	[System.Serializable]
	struct MainTitle
	{
		public GameObject root;
		public UILabel label_Title;
		public UISprite sprite_Color;
	}

	[System.Serializable]
	struct NormalSubTitle
	{
		public GameObject root;
		public UILabel label_left;
		public UILabel label_right;
	}

	[System.Serializable]
	struct MatchSubTitle
	{
		public GameObject root;
		public Unit.TeamInfoUI awayTeam;
		public Unit.TeamInfoUI homeTeam;
	}

	#endregion

	#region Public Function

	public void ApplyTitle( TitleInfo info )
	{
		ApplyMainTitle( ref mainTitle, info.mainInfo );
		ApplySubTitle( ref normalSubTitle, info.normalInfo );
		ApplySubTitle( ref matchSubTitle, info.matchInfo );
	}

	public void ApplyMainTitle( MainInfo info )
	{
		ApplyMainTitle( ref mainTitle, info );
	}

	public void ApplyMainTitle( string title, UIColor color = null )
	{
		ApplyMainTitle( new MainInfo( title, color ) );
	}

	void ApplyMainTitle( ref MainTitle obj, MainInfo info )
	{
		if( info.active == false )
		{
			UIUtil.SetActive( obj.root, false );
			// The colour sprite is hidden explicitly as well, in addition to the root.
			UIUtil.SetActive( obj.sprite_Color, false );
		}
		else
		{
			UIUtil.SetActive( obj.root, true );
			UIUtil.SetLabel( obj.label_Title, info.title );

			// Hiding the sprite when no colour is given keeps an earlier colour from staying
			// visible.
			if( info.color != null )
			{
				UIUtil.SetActive( obj.sprite_Color, true );
				UIUtil.SetColor( obj.sprite_Color, info.color );
			}
			else
			{
				UIUtil.SetActive( obj.sprite_Color, false );
			}
		}
	}

	public void ApplySubTitle( NormalInfo info )
	{
		ApplySubTitle( ref normalSubTitle, info );
		// Applying a default MatchInfo, whose active is false, hides the team subtitle, so only
		// one subtitle variant shows after this call.
		ApplySubTitle( ref matchSubTitle, default( MatchInfo ) );
	}

	public void ApplySubTitle( string left, string right )
	{
		// This overload always marks the subtitle active, even when both strings are empty.
		ApplySubTitle( new NormalInfo( true, left, right ) );
	}

	void ApplySubTitle( ref NormalSubTitle obj, NormalInfo info )
	{
		if( info.active == false )
		{
			UIUtil.SetActive( obj.root, false );
		}
		else
		{
			UIUtil.SetActive( obj.root, true );
			UIUtil.SetLabel( obj.label_left, info.leftInfo );
			UIUtil.SetLabel( obj.label_right, info.rightInfo );
		}
	}

	public void ApplySubTitle( MatchInfo info )
	{
		ApplySubTitle( ref matchSubTitle, info );
		// This mirrors the normal-subtitle overload: showing the team pair hides the left/right
		// text.
		ApplySubTitle( ref normalSubTitle, default( NormalInfo ) );
	}

	public void ApplySubTitle( string awayName, int awayFlag, string homeName, int homeFlag )
	{
		ApplySubTitle( new MatchInfo( true, awayName, awayFlag, homeName, homeFlag ) );
	}

	void ApplySubTitle( ref MatchSubTitle obj, MatchInfo info )
	{
		if( info.active == false )
		{
			UIUtil.SetActive( obj.root, false );
		}
		else
		{
			UIUtil.SetActive( obj.root, true );
			SetMatchTeam( obj.awayTeam, info.awayName, info.awayFlag );
			SetMatchTeam( obj.homeTeam, info.homeName, info.homeFlag );
		}
	}

	void SetMatchTeam( Unit.TeamInfoUI uiTeam, string name, int flag )
	{
		// A missing team widget is skipped; the flag number is passed to SetUserNation unchanged.
		if( uiTeam != null )
		{
			uiTeam.SetUserName( name );
			uiTeam.SetUserNation( flag );
		}
	}

	#endregion
}
