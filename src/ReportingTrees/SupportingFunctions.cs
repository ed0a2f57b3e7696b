/*
 * Checks whether a full file path contains characters that are not allowed in file names.
 * Backslashes are treated as folder separators, and in drive paths a colon is allowed only right
 * after the drive letter.
 */
using System;
using System.IO;
using System.Linq;

namespace Evdavia.NET.ReportingTrees
{
    public abstract class SupportingFunctions
    {
        public static bool ContainsIllegalFileNameChars(string Value)
        {
            Uri osPath = new Uri(Value);

            if (osPath.IsUnc == false)
            {
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    if (c != '\\')
                    {
                        if (c != ':' && Value.Contains(c))
                            return true;
                        // Example: "C:\Trees\Sales.tre" passes because its only colon is within
                        // the first two characters, while "C:\Trees\a:b.tre" fails.
                        if (c == ':' && Value.Remove(0, 2).Contains(c))
                            return true;
                    }
                }

                // A drive path must also start with a letter followed by a colon.
                if (!char.IsLetter(Value[0]) || Value[1] != ':')
                    return true;
            }
            else if (osPath.IsUnc == true)
            {
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    if (c != '\\' && Value.Contains(c))
                        return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Performs the same scan without the path-form rules, so any colon counts as illegal,
        /// including the one in "C:\".
        /// </summary>
        public static bool ContainsIllegalFileNameChars2(string Value)
        {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                if (c != '\\' && Value.Contains(c))
                    return true;
            }

            return false;
        }

    }
}
