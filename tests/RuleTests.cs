/*
 * Turns rule strings into IMatchRule objects through ReportTreeEntity's MatchRule and checks which
 * codes they accept. It also checks which rule type the parser picks and the order in which
 * AllMatchRules gathers a tree's rules.
 */
using Evdavia.NET.ReportingTrees;
using Evdavia.NET.ReportTreeInterfaces;
using Xunit;

public class RuleTests
{
    private static IMatchRule Rule(string ruleString)
    {
        return new ReportTreeEntity("r", "Rule", ruleString).MatchRule;
    }

    [Fact]
    public void RuleStringsBecomeRulesThatMatchCodes()
    {
        Assert.True(Rule("4*").IsMatch("4100"));
        Assert.False(Rule("4*").IsMatch("5100"));
        Assert.True(Rule("61* OR 62*").IsMatch("6200"));
        Assert.False(Rule("61* OR 62*").IsMatch("6300"));
        // OR joins three patterns here, and 600 matches the last of them.
        Assert.True(Rule("4* OR 5* OR 6*").IsMatch("600"));
        Assert.True(Rule("4* AND *0").IsMatch("4100"));
        Assert.False(Rule("4* AND *0").IsMatch("4101"));
    }

    [Fact]
    public void RangeBoundsAreInclusiveAndCodesMustMatchTheirLength()
    {
        IMatchRule range = Rule("500 TO 599");
        Assert.True(range.IsMatch("500"));
        Assert.True(range.IsMatch("599"));
        Assert.False(range.IsMatch("600"));
        // By string order 5000 lies between 500 and 599, so it is rejected because it is longer
        // than the bounds.
        Assert.False(range.IsMatch("5000"));
        Assert.True(Rule("AB100 TO AB199").IsMatch("AB150"));
        Assert.False(Rule("AB100 TO AB199").IsMatch("AC150"));
    }

    [Fact]
    public void FactoryTakesToBeforeAndBeforeOrWithoutRegardToCase()
    {
        // Lower-case keywords count, TO is chosen over OR, and AND is chosen over OR.
        Assert.Equal("RangeMatchRule", Rule("100 to 199 or 2*").GetType().Name);
        Assert.Equal("ANDMatchRule", Rule("4* and 5* OR 6*").GetType().Name);
        Assert.Equal("ORMatchRule", Rule("4* or 5*").GetType().Name);
        Assert.Equal("SimpleMatchRule", Rule("4*").GetType().Name);
    }

    [Fact]
    public void FactoryGivesNoRuleForAnEmptyStringOrASpaceWithoutKeyword()
    {
        Assert.Null(Rule(null));
        Assert.Null(Rule(""));
        // A space with no keyword yields no rule rather than a single pattern.
        Assert.Null(Rule("4 5"));
    }

    [Fact]
    public void AllMatchRulesCollectsTheTreesRulesInPreOrder()
    {
        ReportTreeEntity root = new ReportTreeEntity("r", "Root");
        ReportTreeEntity group = new ReportTreeEntity("g", "Group", "4*");
        root.AddChild(group);
        group.AddChild(new ReportTreeEntity("l", "Leaf", "41* OR 42*"));
        root.AddChild(new ReportTreeEntity("n", "No rule", ""));
        root.AddChild(new ReportTreeEntity("m", "More", "5*"));
        // The group's rule comes before its leaf's, and both come before the later sibling; the
        // node with an empty rule adds nothing.
        Assert.Equal(new[] { "4*", "41* OR 42*", "5*" }, root.AllMatchRules.ConvertAll(r => r.MatchRuleString));
    }
}
