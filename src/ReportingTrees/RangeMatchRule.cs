/*
 * Matches a code that lies between the two bounds of an "X TO Y" rule, both ends included, by
 * comparing position by position through MatchUtilities.
 */
using System;
using System.Text.RegularExpressions;

namespace Evdavia.NET.ReportingTrees
{
    class RangeMatchRule : IMatchRule
    {
        public string MatchRuleString { get; set; }

        private string LHS
        {
            get 
            {
                string lhs = Regex.Split(MatchRuleString, " TO ", RegexOptions.IgnoreCase)[0];
                if (!String.IsNullOrEmpty(lhs))
                {
                    lhs = lhs.Trim();
                }
                return lhs;
            }
        }

        private string RHS
        {
            get
            {
                string rhs = Regex.Split(MatchRuleString, " TO ", RegexOptions.IgnoreCase)[1];
                if (!String.IsNullOrEmpty(rhs))
                {
                    rhs = rhs.Trim();
                }
                return rhs;
            }
        }

        public bool IsMatch(string stringToCheck)
        {
            // Example: for "1000 TO 1999", "1500" passes both checks. "500" fails because a code
            // must have the same length as each bound.
            return MatchUtilities.IsGTE(stringToCheck, LHS) && MatchUtilities.IsLTE(stringToCheck, RHS);
        }
    }
}
