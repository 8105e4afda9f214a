/*
 * Pairs a level, starting at 0, with a mission record created empty at construction, so
 * defaultData is not null unless reassigned.
 */
using UnityEngine;

//==================================================
// Informer
//==================================================
public class MissionClubWeeklyData
{
    public MissionClubWeeklyData()
    {
        level = 0;
        defaultData = new MissionClubData();
    }

	// ?<난이도>
	public int level
	{
		get;
        set;
	}

	public MissionClubData defaultData
    {
		get;
        set;
    }
}
