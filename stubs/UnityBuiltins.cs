// Stand-in for UnityScript's runtime helper parseInt: the integer at the start of the string.
using System.Linq;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            string s = value.Trim();
            string digits = new string(s.Skip(s.StartsWith("-") ? 1 : 0).TakeWhile(char.IsDigit).ToArray());
            int n = digits.Length == 0 ? 0 : int.Parse(digits);
            return s.StartsWith("-") ? -n : n;
        }
    }
}
