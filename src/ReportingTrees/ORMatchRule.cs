/*
 * Matches a code when either side of an " OR " rule matches as a wildcard pattern. The keyword is
 * found without regard to case.
 */
using System;
using System.Text.RegularExpressions;

namespace Evdavia.NET.ReportingTrees
{
    class ORMatchRule : IMatchRule
    {
        public string MatchRuleString { get; set; }

        private string LHS
        {
            get 
            {
                string lhs = Regex.Split(MatchRuleString, " OR ", RegexOptions.IgnoreCase)[0];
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
                // Only pieces 0 and 1 of the split are read. For "4* OR 5* OR 6*", the right side
                // is "5*".
                string rhs = Regex.Split(MatchRuleString, " OR ", RegexOptions.IgnoreCase)[1];
                if (!String.IsNullOrEmpty(rhs))
                {
                    rhs = rhs.Trim();
                }
                return rhs;
            }
        }

        public bool IsMatch(string stringToCheck)
        {
            return MatchUtilities.IsSimpleMatch(stringToCheck, LHS) || MatchUtilities.IsSimpleMatch(stringToCheck, RHS);
        }
    }
}
