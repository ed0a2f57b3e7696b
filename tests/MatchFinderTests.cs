/*
 * Checks MatchFinder.FindWorksheetMatches against the Worksheet stub. Each call names a code
 * column, a first and a last row, and a branch of a small two-rule tree that decides which codes
 * come back, in row order. The cases cover null codes, the flag that limits matching to the branch
 * itself, extra display columns and the company filter column.
 */
using System.Collections.Generic;
using Evdavia.NET.ReportingTrees;
using Evdavia.NET.ReportTreeInterfaces;
using Evdavia.XLBI;
using Stubs;
using Xunit;

public class MatchFinderTests
{
    // Columns: code, company, description; row 1 is a heading.
    private static readonly Worksheet Sheet = new Worksheet(
        new object[] { "Code", "Company", "Description" },
        new object[] { "4000", "01", "Sales" },
        new object[] { "4100", "02", null },
        new object[] { "5000", "02", "Materials" },
        new object[] { null, "01", "Blank" },
        new object[] { "4200", null, "No company" },
        new object[] { "6000", "01", "Rent" });

    /// <summary>
    /// Root carries no rule of its own; its two children match codes starting with 4 or 5, each
    /// with the given company filter value.
    /// </summary>
    private static ReportTreeEntity Tree(string revenueFilter, string costFilter)
    {
        ReportTreeEntity root = new ReportTreeEntity("r", "Root");
        root.AddChild(new ReportTreeEntity("a", "Revenue", "4*") { SimpleFilterValue = revenueFilter });
        root.AddChild(new ReportTreeEntity("b", "Cost", "5*") { SimpleFilterValue = costFilter });
        return root;
    }

    [Fact]
    public void RollUpTestsDescendantsAndNoRollUpOnlyTheBranch()
    {
        ReportTreeEntity root = Tree(null, null);
        ReportTreeInfo info = new ReportTreeInfo();
        // Over rows 2 to 7, the null code in row 5 is skipped and 6000 fits neither rule, so four
        // codes stay.
        Assert.Equal(new[] { "4000", "4100", "5000", "4200" }, MatchFinder.FindWorksheetMatches(Sheet, 1, 2, 7, root, info));
        // With the flag set to true, only the branch's own rule counts, and the root has none.
        Assert.Empty(MatchFinder.FindWorksheetMatches(Sheet, 1, 2, 7, root, true, info));
        Assert.Equal(new[] { "5000" }, MatchFinder.FindWorksheetMatches(Sheet, 1, 2, 7, (ReportTreeEntity)root.Children["b"], true, info));
    }

    [Fact]
    public void OtherDisplayColumnsComeBackBesideEachMatch()
    {
        List<string[]> values;
        List<string> codes = MatchFinder.FindWorksheetMatches(Sheet, 1, 2, 4, Tree(null, null), new[] { 3, 2 }, out values, false, new ReportTreeInfo());
        Assert.Equal(new[] { "4000", "4100", "5000" }, codes);
        // Values follow the order of the requested columns, and the null description beside 4100
        // comes back as an empty string.
        Assert.Equal(new[] { new[] { "Sales", "01" }, new[] { "", "02" }, new[] { "Materials", "02" } }, values);
    }

    [Fact]
    public void FilterColumnVetoesRowsOfAnotherValueUnlessTheBranchTakesAny()
    {
        ReportTreeInfo info = new ReportTreeInfo { ColumnToSimpleFilterForValue = "B1" };
        // Column B holds companies: 4100 and 5000 are 02 and drop out, while 4200 has no company
        // and is kept.
        Assert.Equal(new[] { "4000", "4200" }, MatchFinder.FindWorksheetMatches(Sheet, 1, 2, 7, Tree("01", "01"), info));
        Assert.Equal(new[] { "4000", "5000", "4200" }, MatchFinder.FindWorksheetMatches(Sheet, 1, 2, 7, Tree("01", "@ANY"), info));
    }

    [Fact]
    public void OneRowIsSearchedLikeABlock()
    {
        List<string[]> values;
        ReportTreeInfo info = new ReportTreeInfo { ColumnToSimpleFilterForValue = "B1" };
        // With rows 4 to 4 the stub hands back bare cell values instead of arrays, yet the result
        // is the same as for a block.
        Assert.Equal(new[] { "5000" }, MatchFinder.FindWorksheetMatches(Sheet, 1, 4, 4, Tree(null, "02"), new[] { 3 }, out values, false, info));
        Assert.Equal(new[] { new[] { "Materials" } }, values);
    }
}
