/*
 * Matches a code when any piece of an " OR " rule matches as a wildcard pattern. The keyword is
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
                // Everything after the first " OR ". For "4* OR 5* OR 6*", the right side is
                // "5* OR 6*".
                string rhs = new Regex(" OR ", RegexOptions.IgnoreCase).Split(MatchRuleString, 2)[1];
                if (!String.IsNullOrEmpty(rhs))
                {
                    rhs = rhs.Trim();
                }
                return rhs;
            }
        }

        public bool IsMatch(string stringToCheck)
        {
            // A right side that still holds " OR " is tested as an OR rule of its own.
            string rhs = RHS;
            return MatchUtilities.IsSimpleMatch(stringToCheck, LHS) || (Regex.IsMatch(rhs, " OR ", RegexOptions.IgnoreCase) ? new ORMatchRule { MatchRuleString = rhs }.IsMatch(stringToCheck) : MatchUtilities.IsSimpleMatch(stringToCheck, rhs));
        }
    }
}
