/*
 * Does the character-level comparisons behind the match rules. IsSimpleMatch turns a wildcard rule
 * into an anchored regular expression and tests the whole code against it. IsGTE and IsLTE compare
 * a code with a range bound of the same length, position by position: runs of digits in the bound
 * are read as numbers, and letters are compared by character code. The private helpers classify
 * characters by ASCII range.
 */
using System;
using System.Text.RegularExpressions;

namespace Evdavia.NET.ReportingTrees
{
    class MatchUtilities
    {
        /// <summary>
        /// Used only in the early length check; the regex conversion below handles "*" on its own.
        /// </summary>
        const string WILDCARDCHAR = "*";

        public static bool IsSimpleMatch(string stringToCheck, string matchRuleString)
        {
            /*match fails if any of these cases is true*/
            if (String.IsNullOrEmpty(stringToCheck))
            {
                return false;
            }

            if (String.IsNullOrEmpty(matchRuleString))
            {
                return false;
            }

            // Without "*", each rule character stands for exactly one code character. A rule
            // shorter than the code can never match, so it is refused before a regex is built; a
            // longer rule goes on and fails in the regex.
            if (matchRuleString.Length < stringToCheck.Length && !matchRuleString.Contains(WILDCARDCHAR))
            {
                return false;
            }

            bool boolMatch = false;

            string regPat = matchRuleString;
            // Dots are escaped first so that the dots added next for "?", "&" and "*" remain regex
            // wildcards. In the reverse order they would become literal dots.
            regPat = regPat.Replace(".", "\\.");
            regPat = regPat.Replace("?", ".");
            regPat = regPat.Replace("&", ".");
            regPat = regPat.Replace("*", ".*");
            regPat = regPat.Replace("(", "\\(");
            regPat = regPat.Replace(")", "\\)");
            regPat = regPat.Replace("[", "\\[");
            regPat = regPat.Replace("]", "\\]");
            regPat = regPat.Replace("{", "\\{");
            regPat = regPat.Replace("|", "\\|");
            regPat = regPat.Replace("<", "\\<");
            regPat = regPat.Replace(">", "\\>");
            regPat = regPat.Replace("^", "\\^");
            regPat = regPat.Replace("$", "\\$");
            regPat = regPat.Replace("+", "\\+");
            // Anchoring makes the pattern cover the whole code rather than any part of it.
            // Example: "4?0*" becomes "^4.0.*$", which matches "410" and "40012" but not "5100".
            regPat = "^" + regPat + "$";

            if (Regex.Match(stringToCheck, regPat).Success)
            {
                boolMatch = true;
            }

            return boolMatch;
        }

        private static bool IsNumericChar(char toCheck)
        {
            // Compares character codes from '0' to '9', so only ASCII digits count.
            if (System.Convert.ToInt16(toCheck) >= '0' && System.Convert.ToInt16(toCheck) <= '9')
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool IsNumeric(string toCheck)
        {
            long i = 0;
            // True when the text parses as a 64-bit integer. The parsed value is not used.
            return long.TryParse(toCheck, out i);
        }

        private static bool IsComparableChar(char toCheck)
        {
            // Accepts ASCII letters of either case and ASCII digits. Other characters, including
            // '?' and accented letters, are not comparable.
            if (System.Convert.ToInt16(toCheck) >= 'A' && System.Convert.ToInt16(toCheck) <= 'Z'
                || System.Convert.ToInt16(toCheck) >= 'a' && System.Convert.ToInt16(toCheck) <= 'z'
                || System.Convert.ToInt16(toCheck) >= '0' && System.Convert.ToInt16(toCheck) <= '9'
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Only a code exactly as long as the bound can pass; any other length returns false.
        /// Positions are scanned left to right, and the first failing position ends the scan.
        /// </summary>
        public static bool IsGTE(string stringToCheck, string matchRuleString)
        {
            bool GTE = false;

            if (stringToCheck.Length == matchRuleString.Length)
            {
                GTE = true;
                for (int i = 0; i < stringToCheck.Length; i++)
                {
                    // A digit in the bound starts a numeric run. The loop below extends the run
                    // over the following bound digits and takes the same positions from the code,
                    // leaving i on the run's last digit. Example: bound "AB100" and code "AB150"
                    // compare 150 with 100, which passes.
                    if (IsNumericChar(matchRuleString[i]))
                    {
                        bool boolMatch = false;

                        string matchRuleStringNumeric = matchRuleString[i].ToString();
                        string stringToCheckNumeric = stringToCheck[i].ToString();
                        while (i < stringToCheck.Length - 1 && IsNumericChar(matchRuleString[i + 1]))
                        {
                            matchRuleStringNumeric = matchRuleStringNumeric + matchRuleString[i + 1];
                            stringToCheckNumeric = stringToCheckNumeric + stringToCheck[i + 1];
                            i++;
                        }

                        // Runs are cut only by the bound's digits. With bound "B12" and code
                        // "B9X", the code's run is "9X"; it does not parse, so the check fails.
                        if (IsNumeric(stringToCheckNumeric))
                        {
                            long a, b;
                            long.TryParse(stringToCheckNumeric, out a);
                            long.TryParse(matchRuleStringNumeric, out b);

                            boolMatch = a >= b;
                        }

                        GTE = boolMatch;

                        if (GTE)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else if (IsComparableChar(stringToCheck[i]))
                    {
                        // Reached for a letter or digit in the code facing a non-digit in the
                        // bound. A '?' in the bound accepts any such character.
                        if (matchRuleString[i] == '?') continue;

                        if (IsComparableChar(stringToCheck[i]))
                        {
                            // Passes only when both characters are uppercase or both are
                            // lowercase, and the code's character is not below the bound's. Mixed
                            // case, or a digit against a letter, fails.
                            if (
                                (System.Convert.ToInt16(stringToCheck[i]) >= 'A' && System.Convert.ToInt16(stringToCheck[i]) <= 'Z'
                                && (System.Convert.ToInt16(matchRuleString[i]) >= 'A' && System.Convert.ToInt16(matchRuleString[i]) <= 'Z')
                                && (System.Convert.ToInt16(stringToCheck[i]) >= System.Convert.ToInt16(matchRuleString[i]))
                                )
                                ||
                                (System.Convert.ToInt16(stringToCheck[i]) >= 'a' && System.Convert.ToInt16(stringToCheck[i]) <= 'z'
                                && (System.Convert.ToInt16(matchRuleString[i]) >= 'a' && System.Convert.ToInt16(matchRuleString[i]) <= 'z')
                                && (System.Convert.ToInt16(stringToCheck[i]) >= System.Convert.ToInt16(matchRuleString[i]))
                                )
                                ||
                                (System.Convert.ToInt16(stringToCheck[i]) >= '0' && System.Convert.ToInt16(stringToCheck[i]) <= '9'
                                && (System.Convert.ToInt16(matchRuleString[i]) >= '0' && System.Convert.ToInt16(matchRuleString[i]) <= '9')
                                && (System.Convert.ToInt16(stringToCheck[i]) >= System.Convert.ToInt16(matchRuleString[i]))
                                )

                            )
                            {
                                continue;
                            }
                            else
                            {
                                GTE = false;
                                break;
                            }
                        }
                        else
                        {
                            GTE = false;
                            break;
                        }
                    }
                    else if (!(stringToCheck[i] == matchRuleString[i]))
                    {
                        // A code character that is neither a letter nor a digit, such as "-", must
                        // equal the bound's character exactly, even where the bound has '?'.
                        GTE = false;
                        break;
                    }
                }
            }
            return GTE;
        
        }

        /// <summary>
        /// Works like IsGTE with every comparison reversed to less-than-or-equal; LTE holds the
        /// running result. Example: code "AB150" against bound "AB199" compares 150 with 199
        /// and passes, while "AC100" fails because 'C' is above 'B'.
        /// </summary>
        public static bool IsLTE(string stringToCheck, string matchRuleString)
        {
            bool LTE = false;

            if (stringToCheck.Length == matchRuleString.Length)
            {
                LTE = true;
                for (int i = 0; i < stringToCheck.Length; i++)
                {
                    if (IsNumericChar(matchRuleString[i]))
                    {
                        bool boolMatch = false;

                        string matchRuleStringNumeric = matchRuleString[i].ToString();
                        string stringToCheckNumeric = stringToCheck[i].ToString();
                        while (i < stringToCheck.Length - 1 && IsNumericChar(matchRuleString[i + 1]))
                        {
                            matchRuleStringNumeric = matchRuleStringNumeric + matchRuleString[i + 1];
                            stringToCheckNumeric = stringToCheckNumeric + stringToCheck[i + 1];
                            i++;
                        }

                        if (IsNumeric(stringToCheckNumeric))
                        {
                            long a, b;
                            long.TryParse(stringToCheckNumeric, out a);
                            long.TryParse(matchRuleStringNumeric, out b);

                            boolMatch = a <= b;
                        }

                        LTE = boolMatch;

                        if (LTE)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else if (IsComparableChar(stringToCheck[i]))
                    {
                        if (matchRuleString[i] == '?') continue;

                        if (IsComparableChar(stringToCheck[i]))
                        {
                            if (
                                (System.Convert.ToInt16(stringToCheck[i]) >= 'A' && System.Convert.ToInt16(stringToCheck[i]) <= 'Z'
                                && (System.Convert.ToInt16(matchRuleString[i]) >= 'A' && System.Convert.ToInt16(matchRuleString[i]) <= 'Z')
                                && (System.Convert.ToInt16(stringToCheck[i]) <= System.Convert.ToInt16(matchRuleString[i]))
                                )
                                ||
                                (System.Convert.ToInt16(stringToCheck[i]) >= 'a' && System.Convert.ToInt16(stringToCheck[i]) <= 'z'
                                && (System.Convert.ToInt16(matchRuleString[i]) >= 'a' && System.Convert.ToInt16(matchRuleString[i]) <= 'z')
                                && (System.Convert.ToInt16(stringToCheck[i]) <= System.Convert.ToInt16(matchRuleString[i]))
                                )
                                ||
                                (System.Convert.ToInt16(stringToCheck[i]) >= '0' && System.Convert.ToInt16(stringToCheck[i]) <= '9'
                                && (System.Convert.ToInt16(matchRuleString[i]) >= '0' && System.Convert.ToInt16(matchRuleString[i]) <= '9')
                                && (System.Convert.ToInt16(stringToCheck[i]) <= System.Convert.ToInt16(matchRuleString[i]))
                                )

                            )
                            {
                                continue;
                            }
                            else
                            {
                                LTE = false;
                                break;
                            }
                        }
                        else
                        {
                            LTE = false;
                            break;
                        }
                    }
                    else if (!(stringToCheck[i] == matchRuleString[i]))
                    {
                        LTE = false;
                        break;
                    }
                }
            }
            return LTE;
        }
    }
}
