/*
 * Builds random strings of ASCII letters and digits from one shared System.Random.
 */
using System.Text;

namespace Acme.Utils
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringUtils
    {
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// A string of random letters and digits.
        /// </summary>
        public static string Random(int length)
        {
            // Each character is drawn uniformly from the 62 entries of Chars. A length of 0 gives
            // an empty string, and a negative length makes the StringBuilder constructor throw.
            var builder = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                builder.Append(Chars[_random.Next(Chars.Length)]);
            }
            return builder.ToString();
        }
    }
}
