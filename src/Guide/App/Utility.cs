/*
 * Looks up guide text, the guide image, the guide name and the team name from data tables, keyed
 * by a guide UID or by the current user's team number. Missing table rows give false, an empty
 * string or null instead of an exception.
 */
using Manage;
using UnityEngine;

namespace Guide.App
{
    internal static class Utility
    {
        public static bool IsActiveGuide(int UID)
        {
            StringGuideData data = StringGuideTBL.GetData(UID);
            if (data == null)
            {
                return false;
            }
            return data.isActive;
        }

        public static string GetStringGuide(int UID)
        {
            StringGuideData data = StringGuideTBL.GetData(UID);
            if (data == null)
            {
                return string.Empty;
            }
            // Indexes the per-language description array with the current language setting cast to
            // int.
            string text = data.szDesc[(int)GameSetting.Language];
            if (Utility.IsEmpty(text))
            {
                // Falls back to a visible placeholder built from the UID, so 12345 becomes
                // StringGuide: 12,345 under a culture that groups digits with commas.
                text = string.Format("StringGuide: {0}", UID.ToString("N0"));
            }
            return text;
        }

        public static Texture2D GetGuideTexture()
        {
            GuideManagerData data = GuideManagerTBL.GetData(Singleton<UserBase>.Inst.TeamNo);
            if (data == null)
            {
                return null;
            }
            // The image name passes through Format so it is converted to a string before the asset
            // load.
            return AssetLoader.LoadAsset<Texture2D>(Utility.Format("{0}", data.guideIMG));
        }

        public static string GetGuideName()
        {
            GuideManagerData data = GuideManagerTBL.GetData(Singleton<UserBase>.Inst.TeamNo);
            if (data == null)
            {
                // Returns null here, unlike GetStringGuide, so callers must check for null.
                return null;
            }
            return Manage.Utility.GetString(data.guideName);
        }

        public static string GetTeamName()
        {
            TeamGroupData data = TeamGroupTBL.GetData(Singleton<UserBase>.Inst.TeamNo);
            if (data == null)
            {
                return null;
            }
            return Manage.Utility.GetString(data.teamNameFullNo);
        }

        public static bool IsActiveGuideByScene(int mainScene, int subScene)
        {
            return StringGuideTBL.GetActiveByScene(mainScene, subScene);
        }

        internal static bool IsEmpty(string a)
        {
            return string.IsNullOrEmpty(a);
        }

        internal static string Format(string a, object b)
        {
            return string.Format(a, b);
        }
    }
}
