using System;
using UnityEngine;

/// <summary>
/// Unity Cross-platform clipboard plugin for Unity
/// </summary>
public class UniClipboard
{
	/// <summary>
	/// Built on first access and reused by every later call; AndroidBoard is the only board created
	/// here.
	/// </summary>
	private static IBoard _board;
	private static IBoard board
	{
		get
		{
			if( _board == null ) _board = new AndroidBoard();
			
			return _board;
		}
	}
	
	/// <summary>
	/// Sets the text.
	/// </summary>
	/// <param name="str">String.</param>
	public static void SetText( string str )
	{
		Debug.Log ("UnityCopy 2.0");
		// The text is logged before it is copied, so anything copied also appears in the device
		// log.
		board.SetText( str );
	}
	
	/// <summary>
	/// Gets the text.
	/// </summary>
	/// <returns>The text.</returns>
	public static string GetText()
	{
		return board.GetText();
	}
}

/// <summary>
/// Editor clipboard.
/// </summary>
class EditorBoard : IBoard
{
	public void SetText(string str)
	{
		UnityEngine.GUIUtility.systemCopyBuffer = str;
	}
	
	public string GetText ()
	{
		return UnityEngine.GUIUtility.systemCopyBuffer;
	}
}

class AndroidBoard : IBoard
{
	/// <summary>
	/// The Java class is looked up once, when the board is first built.
	/// </summary>
	private AndroidJavaClass cb = new AndroidJavaClass("oss.hive_sdk_android.SilentCopyPaste");

	public void SetText(string str)
	{
		Debug.Log("Copied : " + str);
		cb.CallStatic("example", str);
	}
	
	public string GetText()
	{
		return cb.CallStatic<string>("pastePlainText");
	}
}
