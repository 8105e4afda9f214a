/*
 * UI callbacks for showing, refreshing and breaking a counted run, plus per-step logging.
 */
using UnityEngine;

namespace Season.Auto
{
	public interface IControl
	{
		void OnActiveUI(int playCount, int maxCount, dgOnUIEvent onBreak);
		void OnRefreshUI(int playCount, int maxCount);
		void OnBreakUI();

		void OnLOG(Step step, string logInfo);
	}
}
