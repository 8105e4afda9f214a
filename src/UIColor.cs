/*
 * Holds a color as four bytes and converts it to and from Unity's Color, 0–255 integers and a
 * bracketed text form. All constructors pass through Set, which caps each channel at 255.
 */
using UnityEngine;
using System;

[Serializable]
public class UIColor
{
	public UIColor()
	{
		Set(0, 0, 0, 255);
	}
	public UIColor(int r, int g, int b)
	{
		Set(r, g, b, 255);
	}
	public UIColor(int r, int g, int b, int a)
	{
		Set(r, g, b, a);
	}
    /// <summary>
    /// Floats are scaled by 255 and truncated, so 0.5 becomes 127.
    /// </summary>
    public UIColor(float r, float g, float b)
	{
		Set((int)(r * 255), (int)(g * 255), (int)(b * 255), 255);
	}
	public UIColor(float r, float g, float b, float a)
	{
		Set((int)(r * 255), (int)(g * 255), (int)(b * 255), (int)(a * 255));
	}
	public byte r { get; private set; }
	public byte g { get; private set; }
	public byte b { get; private set; }
	public byte a { get; private set; }
	/// <summary>
	/// Each byte is divided by 255, so 128 becomes about 0.502.
	/// </summary>
	public static implicit operator Color(UIColor c)
	{
		return new Color(c.r / 255.0f, c.g / 255.0f, c.b / 255.0f, c.a / 255.0f);
	}
	public static implicit operator UIColor(Color c)
	{
		return new UIColor(c.r, c.g, c.b, c.a);
	}
	public static implicit operator String(UIColor c)
	{
		return c.ToString ();
	}
	
	private void Set(int r, int g, int b, int a)
	{
		if (r > 255)
			r = 255;
		if (g > 255)
			g = 255;
		if (b > 255)
			b = 255;
		if (a > 255)
			a = 255;
		this.r = (byte)r;
		this.g = (byte)g;
		this.b = (byte)b;
		this.a = (byte)a;
	}
	
	/// <summary>
	/// Writes red, green and blue only, for example "[255:128:0]"; alpha is left out. The implicit
	/// string conversion uses this form.
	/// </summary>
	public string ToString ()
	{
		return string.Format ("[{0}:{1}:{2}]", r, g, b);
	}
	
	public string ToString (string contents)
	{
		return string.Format ("[{0}:{1}:{2}]{3}", r, g, b, contents);
	}
	/// <summary>
	/// Appends the string that Manage.Utility.GetString returns for the given id after the color
	/// prefix.
	/// </summary>
	public string ToString (int stringUID)
	{
		return string.Format ("[{0}:{1}:{2}]{3}", r, g, b, Manage.Utility.GetString (stringUID));
	}
}
