/*
 * Turns a match situation type into display text by looking up numbered strings through
 * Manage.Utility. The one-argument overload maps each listed situation to a string id and returns
 * an empty string for any other value. The two-argument overload builds on it: it appends
 * formatted extra text for hit-like results and picks a special home run text when the extra value
 * is 1 to 4.
 */
using Manage;

using Match;
using UnityEngine;

namespace Unit
{
    /* 모든 전역적으로 필요하도 자주 사용되는것들*/
    public static class Utility
    {
        /// <summary>
        /// Only the listed cases get text. Any other GameSituationType, or a cast value outside the
        /// enum, falls through to the empty string.
        /// </summary>
        public static string GetResultFromSituationType(Match.GameSituationType res)
        {
            switch(res)
            {
                case GameSituationType.HIT:
                    return Manage.Utility.GetString(900351);
                case GameSituationType.HIT_2B:     
                    return Manage.Utility.GetString(900352);
                case GameSituationType.HIT_3B:
                    return Manage.Utility.GetString(900353);
                case GameSituationType.HR:
                    return Manage.Utility.GetString(900368);
                case GameSituationType.BB:         
                    return Manage.Utility.GetString(900354);
                case GameSituationType.CHANGE_IN:  
                    return Manage.Utility.GetString(900372);
                case GameSituationType.CHANGE_OUT: 
                    return Manage.Utility.GetString(900371);
                case GameSituationType.GDP:        
                    return Manage.Utility.GetString(900365);
                case GameSituationType.AO:         
                    return Manage.Utility.GetString(900364);
                case GameSituationType.GO:
                    return Manage.Utility.GetString(900363);
                case GameSituationType.G_RO:
                    return Manage.Utility.GetString(900396);
                case GameSituationType.HBP:
                    return Manage.Utility.GetString(900355);
                case GameSituationType.SB:         
                    return Manage.Utility.GetString(900359);
                case GameSituationType.SO:         
                    return Manage.Utility.GetString(900362);
                case GameSituationType.SF:
                    return Manage.Utility.GetString(900356);
                case GameSituationType.SAC:
                    return Manage.Utility.GetString(900357);
                case GameSituationType.E:
                    return Manage.Utility.GetString(900358);
                case GameSituationType.CS:         
                    return Manage.Utility.GetString(900360);
                case GameSituationType.OOB:
                    return Manage.Utility.GetString(900393);
                case GameSituationType.PKO:        
                    return Manage.Utility.GetString(900361);
                case GameSituationType.TP:         
                    return Manage.Utility.GetString(900366);
            }
            return "";
        }

        public static string GetResultFromSituationType(Match.GameSituationType res, int extraValue)
        {
            string extraFormat;
            string postFix;
            // preFix is computed first because it is the fallback return for every case the switch
            // below does not handle.
            var preFix = GetResultFromSituationType(res);

            // Zero or negative extra values produce no format text. For example, HIT with
            // extraValue 0 returns preFix followed by a single trailing space.
            if (0 < extraValue)
                extraFormat = Manage.Utility.GetStringFormat(900395, extraValue);
            else
                extraFormat = string.Empty;

            postFix = extraFormat;
            switch(res)
            {
                // Only these eight cases use the extra text. For example, HIT with extraValue 2
                // returns preFix, a space, then string 900395 formatted with 2.
                case GameSituationType.HIT:
                case GameSituationType.HIT_2B:
                case GameSituationType.HIT_3B:
                case GameSituationType.BB:
                case GameSituationType.HBP:
                case GameSituationType.SF:
                case GameSituationType.SAC:
                case GameSituationType.GO:
                    return string.Format("{0} {1}", preFix, postFix);
                // HR ignores the extra text. Values 1 to 4 each pick their own string id, and any
                // other value breaks out to return the plain home run text held in preFix.
                case GameSituationType.HR:
                    if (extraValue == 1)
                        return Manage.Utility.GetString(900390);		//_SPECIAL_NAME_INSIDE_PARKHOMERUN		900390		안타(인사이드파크 홈런)
                    else if (extraValue == 2)
                        return Manage.Utility.GetString(900389);		//_SPECIAL_NAME_TOKTOK_HOMERUN			900389		안타(톡톡 홈런)
                    else if (extraValue == 3)
                        return Manage.Utility.GetString(900391);		//_SPECIAL_NAME_GALAXY_HOMERUN			900391		안타(갤럭시 홈런)
                    else if (extraValue == 4)
                        return Manage.Utility.GetString(900388);		// 안타(투런 끝내기 홈런) 900388
                                                                        // 	[투런 끝내기 홈런/갤럭시 끝내기 홈런]의 경우 갤럭시 여부와 관계없이 끝내기 홈런은 투런 끝내기 홈런 텍스트 출력. 인사이드 파크 홈런/톡톡 홈런의 경우 끝내기가 되었다고 이미 표시되어 있기 때문에 인포에는 끝내기 홈런으로만 표기. 
                    break;
            }
            // Reached by HR outside 1 to 4 and by every situation not listed above, so for those
            // the extraValue has no effect on the text.
            return preFix;
        }

    }
}
