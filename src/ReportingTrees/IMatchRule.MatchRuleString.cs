/*
 * Rules keep their text in MatchRuleString and test strings through IsMatch.
 */
namespace Evdavia.NET.ReportingTrees
{
    public partial interface IMatchRule
    {
        string MatchRuleString { get; set; }
    }
}
