/*
 * Picks the rule class for a rule string by its keyword. Keywords are tested without regard to
 * case in the order TO, AND, OR, so a string containing both TO and OR becomes a range rule.
 */
using System;

namespace Evdavia.NET.ReportingTrees
{
    class MatchRuleFactory
    {
        public static IMatchRule GetMatchRule(string matchRuleString)
        {
            IMatchRule matchRule = null;
            if (String.IsNullOrEmpty(matchRuleString))
            {
                matchRule = null;
            }
            else if (matchRuleString.IndexOf(" TO ", StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                matchRule = new RangeMatchRule { MatchRuleString = matchRuleString };
            }
            else if (matchRuleString.IndexOf(" AND ", StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                matchRule = new ANDMatchRule { MatchRuleString = matchRuleString };
            }
            else if (matchRuleString.IndexOf(" OR ", StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                matchRule = new ORMatchRule { MatchRuleString = matchRuleString };
            }
            else if (!(matchRuleString.Trim()).Contains(" "))
            {
                matchRule = new SimpleMatchRule { MatchRuleString = matchRuleString };
            }
            return matchRule;
        }
    }
}
