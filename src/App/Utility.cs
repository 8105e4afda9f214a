/*
 * Small static helpers: an assertion that logs an error and pauses the Unity editor on failure,
 * and a pass-through that returns a season series name.
 */
namespace App
{
    internal static class Utility
    {
        public static bool Assert(bool isValid)
        {
            if (!isValid) {
                UnityEngine.Debug.LogError("Assert Failed");
                UnityEngine.Debug.Break();
            }

            // Returns the checked value, so a caller can test and bail out in one expression.
            return isValid;
        }

        /// <summary>
        /// The season series' name, as Season.App.Utility gives it.
        /// </summary>
        public static string GetSeasonSeriesName(SeasonSeries series)
        {
            return Season.App.Utility.GetSeasonSeriesName(series);
        }
    }
}
