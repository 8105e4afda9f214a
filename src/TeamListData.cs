/*
 * Plain data holder for one team's fields; the write-only properties fill the two-slot flag and
 * uniform arrays.
 */
using UnityEngine;

public class TeamListData
{
	public int				teamID;
	public int				teamNo;
	public string			teamName;
	public string			gallery;
	public string			teamUniformIcon;

	public int				teamGround;
	public string			teamSymbol;
	public string			teamEmblem;
	public string			teamLogo_Temp01;
	public string			teamLogo_Temp02;
	public string			teamLogo_Temp03;
	public string			teamLogo_Temp04;

	public int				teamRival1;
	public int				teamRival2;
	public int				teamRival3;
	public int				teamCoach;

	public string[]			teamFlag	= new string[2];
	public int[]			teamUniform	= new int[2];
	public string[]			teamCheer	= new string[5];

	/// <summary>
	/// Index 1 holds the home value and index 0 the away value, for both teamFlag and teamUniform.
	/// The properties have no getters, so reads go through the arrays.
	/// </summary>
	public string homeFlag { set { teamFlag[1]	= value; }}

	public string awayFlag { set { teamFlag[0]	= value; }}

	public int homeUniform { set { teamUniform[1]	= value; } }

	public int awayUniform { set{ teamUniform[0]	= value; } }
}
