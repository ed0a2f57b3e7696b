/*
 * Rules keep their text in MatchRuleString and test strings through IsMatch.
 */
namespace Evdavia.NET.ReportingTrees
{
    public interface IMatchRule
    {
        string MatchRuleString { get; set; }
        bool IsMatch(string stringToCheck);
    }
}
