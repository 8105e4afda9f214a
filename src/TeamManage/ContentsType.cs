/*
 * Names which scene hosts team management: its own scene or the home run mode scene.
 */
using UnityEngine;

namespace TeamManage
{
	public enum ContentsType
	{
		TeamManageScene = 0,
		HomeRunModeScene,
	}
}
