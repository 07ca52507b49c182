/*
 * Extension checks that bound a string's length and can also match a regular expression; the login
 * and e-mail checks build on the general one.
 */
using System.Text.RegularExpressions;

namespace At.Application.Controls.Validation
{
    /// <summary>The checks the account forms put on what is typed.</summary>
    public static class StringValidation
    {
        public static bool IsValidText(this string value, int minLength, int maxLength, string pattern = null)
        {
            // Null always fails, and both limits are inclusive.
            if (value == null || value.Length < minLength || value.Length > maxLength)
                return false;
            return pattern == null || Regex.IsMatch(value, pattern);
        }

        public static bool IsValidLogin(this string value)
        {
            return value.IsValidText(3, 256, @"\A[\p{L}0-9._@-]*\z");
        }

        public static bool IsValidEmail(this string value)
        {
            // Requires exactly one @, at least one dot after it, and no whitespace.
            return value.IsValidText(3, 256, @"\A[^@\s]+@[^@\s]+\.[^@\s]+\z");
        }
    }
}
