/*
 * Matches a code against one wildcard rule, such as "4*" or "1??0", through
 * MatchUtilities.IsSimpleMatch.
 */
namespace Evdavia.NET.ReportingTrees
{
    class SimpleMatchRule : IMatchRule
    {
        public string MatchRuleString { get; set; }

        public bool IsMatch(string stringToCheck)
        {
            return MatchUtilities.IsSimpleMatch(stringToCheck, MatchRuleString);
        }
    }
}
