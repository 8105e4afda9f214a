/*
 * Social platform contract for sign-in and achievements; Authenticate and ReportProgress report
 * success through a bool callback.
 */
using System;

namespace Garlania.Social
{
    public interface ISocial
    {
        bool IsAuthenticated();
        void Authenticate(Action<bool> onAuthenticate);
        void SignOut();
        void ShowAchievementsUI();
        void ReportProgress(string achievementID, double progress, Action<bool> onReportProgress);
    }
}
