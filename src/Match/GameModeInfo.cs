using UnityEngine;

namespace Match
{
	/// <summary>
	/// Base mode with fixed defaults: Editor mode and empty strings. The string properties forward
	/// to the virtual getters, so a subclass changes them only by overriding those methods.
	/// </summary>
	public class GameModeInfo
	{
		/// <summary>현재 모드.</summary>
		public string modeString
		{
			get { return GetModeString(); }
		}

		/// <summary>원정 팀 자료.</summary>
		public string awayString
		{
			get { return GetValueString(true); }
		}

		/// <summary>홈 팀 자료.</summary>
		public string homeString
		{
			get { return GetValueString(false); }
		}

		/// <summary>원정 관련 자료.</summary>
		public int awayValue
		{
			get; protected set;
		}

		/// <summary>홈 관련 자료.</summary>
		public int homeValue
		{
			get; protected set;
		}

		/// <summary>적용.</summary>
		public virtual void Apply( params object[] parameters )
		{
			// nop.
		}

		/// <summary>현재 모드.</summary>
		public virtual GameMode GetGameMode()
		{
			return GameMode.Editor;
		}

		/// <summary>현재 모드.</summary>
		public virtual string GetModeString()
		{
			return string.Empty;
		}

		/// <summary>원정 / 홈 정보.</summary>
		public virtual string GetValueString( bool isAway )
		{
			// override.
			return string.Empty;
		}
	}
}
