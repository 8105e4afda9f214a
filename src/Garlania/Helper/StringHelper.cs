/*
 * Joins any number of strings in order through one StringBuilder. Null elements add nothing, and
 * calling it with no arguments gives an empty string.
 */
using System.Text;

namespace Garlania.Helper
{
    public class StringHelper
    {
        public static string Append(params string[] param)
        {
            var stringBuilder = new StringBuilder();
            for (var i = 0; i < param.Length; ++i)
                stringBuilder.Append(param[i]);

            return stringBuilder.ToString();
        }

    }    
}
