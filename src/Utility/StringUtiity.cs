/*
 * Masks bank account numbers and personal names for display, keeping only a few edge characters
 * visible.
 */
namespace Sysato.Utility
{
    public static class StringUtiity
    {
        public static string AsBankAccountDisplay(this string s)
        {
            // Strings shorter than 8 characters are returned unmasked, and a null string throws.
            // Example: 6222021234567890 becomes 6222***7890.
            if (s.Length < 8)
            { return s; }

            return s.Substring(0, 4) + "***" + s.Substring(s.Length - 4);
        }

        public static string AsNameDisplay(this string s)
        {
            switch (s.Length)
            {
                case 0:
                // Empty and single-character names have nothing to hide.
                case 1: return s;
                case 2:
                    {
                        return s.Substring(0, 1) + "*";
                    }
                default:
                    {
                        // Example: Alice becomes A***e, with the star count equal to the length
                        // minus 2.
                        return s.Substring(0, 1) + new string('*', s.Length - 2) + s.Substring(s.Length - 1);
                    }
            }
        }
    }
}
