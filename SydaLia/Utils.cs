/*
 * Finds where a regular expression matches text, returning the chosen match's start index, or -1
 * when nothing matches.
 */
using System.Text.RegularExpressions;

namespace SydaLia
{
    class Utils
    {
        public static int checkEquals(string text, string param, int index)
        {
            Regex r = new Regex(param);
            MatchCollection mcol = r.Matches(text);
            if (mcol.Count == 0) return -1;
            return mcol[index].Index;
        }
    }
}
