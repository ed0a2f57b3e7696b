/*
 * Declares the one test a match rule offers: whether a code string satisfies it.
 */
namespace Evdavia.NET.ReportingTrees
{
    public partial interface IMatchRule
    {
        bool IsMatch(string stringToCheck);
    }
}
