/*
 * Exercises ReportTreeEntity's parent links, rule joining, lookup by Guid, and saving and loading
 * through .tre files. It also covers ReportTreeManager's listing and deleting of tree files,
 * ObjectSerializer, and the file-name checks in SupportingFunctions.
 */
using System;
using System.IO;
using System.Linq;
using Evdavia.NET.ReportingTrees;
using Evdavia.NET.ReportTreeInterfaces;
using Xunit;

public class TreeTests
{
    [Fact]
    public void AddChildLinksClearParentDetachesAndBadIdsThrow()
    {
        ReportTreeEntity root = new ReportTreeEntity("r", "Root");
        ReportTreeEntity child = new ReportTreeEntity("c", "Child");
        root.AddChild(child);
        Assert.Same(root, child.Parent);
        Assert.Equal("r", child.ParentID);

        // Detaching sets ParentID to an empty string, not null, and removes the child from its old
        // parent's Children.
        child.ClearParent();
        Assert.Null(child.Parent);
        Assert.Equal("", child.ParentID);
        Assert.Empty(root.Children);

        // Assert.Throws wants the exact type: a blank ID raises a plain Exception, and a repeated
        // ID raises an ArgumentException.
        Assert.Throws<Exception>(() => root.AddChild(new ReportTreeEntity(" ", "Blank")));
        // The detached child can be added again, which makes "c" a taken ID for the Twin below.
        root.AddChild(child);
        Assert.Throws<ArgumentException>(() => root.AddChild(new ReportTreeEntity("c", "Twin")));
    }

    [Fact]
    public void BusinessRulesJoinsDescendantRulesUnlessTheNodeHasItsOwn()
    {
        ReportTreeEntity root = new ReportTreeEntity("r", "Root");
        ReportTreeEntity group = new ReportTreeEntity("g", "Group");
        root.AddChild(new ReportTreeEntity("a", "A", "4*"));
        root.AddChild(group);
        group.AddChild(new ReportTreeEntity("b", "B", "5*"));
        group.AddChild(new ReportTreeEntity("e", "Empty", ""));
        // Descendant rules are joined with OR, and the empty rule adds nothing.
        Assert.Equal("4* OR 5*", root.BusinessRules());

        group.BusinessRule = "6*";
        // Once the group has its own rule, its children's rules are no longer read.
        Assert.Equal("4* OR 6*", root.BusinessRules());
    }

    [Fact]
    public void GetChildByIdFindsADescendantByGuid()
    {
        Guid id = Guid.NewGuid();
        ReportTreeEntity root = new ReportTreeEntity("r", "Root");
        ReportTreeEntity group = new ReportTreeEntity("g", "Group");
        ReportTreeEntity leaf = new ReportTreeEntity(id.ToString(), "Leaf");
        root.AddChild(group);
        group.AddChild(leaf);
        // The search starts at the node passed in and reaches a grandchild; an unknown Guid gives
        // null.
        Assert.Same(leaf, root.GetChildByID(root, id));
        Assert.Null(root.GetChildByID(root, Guid.NewGuid()));
    }

    [Fact]
    public void SaveAndLoadKeepNamesRulesFilterAndLinks()
    {
        ReportTreeEntity root = new ReportTreeEntity("r", "Root") { SimpleFilterValue = "01", Code = "PL" };
        ReportTreeEntity group = new ReportTreeEntity("g", "Group", "4*");
        root.AddChild(group);
        group.AddChild(new ReportTreeEntity("l", "Leaf", "500 TO 599") { SimpleFilterValue = "02" });

        // Save wants a drive path; off Windows it is one flat file in the working directory.
        string fileName = @"C:\ReportTreesTests\" + Guid.NewGuid() + ".tre";
        root.Save(fileName);
        ReportTreeEntity loaded = new ReportTreeEntity(fileName);
        // The file is deleted before the asserts, so a failing assert leaves no file behind.
        File.Delete(fileName);

        Assert.Equal("Root", loaded.Name);
        Assert.Equal("01", loaded.SimpleFilterValue);
        Assert.Equal("PL", loaded.Code);
        ReportTreeEntity loadedGroup = (ReportTreeEntity)loaded.Children.Single();
        ReportTreeEntity loadedLeaf = (ReportTreeEntity)loadedGroup.Children.Single();
        // Loaded children point back to real parent objects, not only to parent IDs.
        Assert.Equal("r", loadedGroup.Parent.ID);
        Assert.Same(loadedGroup, loadedLeaf.Parent);
        Assert.Equal("02", loadedLeaf.SimpleFilterValue);
        Assert.Equal(new[] { "4*", "500 TO 599" }, loaded.AllMatchRules.Select(r => r.MatchRuleString));
    }

    [Fact]
    public void SaveRefusesIllegalNamesAndLoadingAMissingFileGivesADefaultEntity()
    {
        ReportTreeEntity root = new ReportTreeEntity("r", "Root");
        Exception e = Assert.Throws<Exception>(() => root.Save(@"C:\Trees\a/b.tre"));
        // Only the message tells this refusal apart, since its type is the plain Exception.
        Assert.Contains("illegal characters", e.Message);

        ReportTreeEntity missing = new ReportTreeEntity(@"C:\ReportTreesTests\missing.tre");
        Assert.Equal("0", missing.ID);
        // A missing file gives a default entity with ID "0" and a null, not empty, Children.
        Assert.Null(missing.Children);
    }

    [Fact]
    public void ManagerListsAndDeletesTreeFiles()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        // The folder is new, so the constructor must create it for the writes below to succeed.
        ReportTreeManager manager = new ReportTreeManager(folder);
        File.WriteAllText(Path.Combine(folder, "Sales.tre"), "");
        File.WriteAllText(Path.Combine(folder, "Cost.TRE"), "");
        Assert.Contains(Path.Combine(folder, "Sales.tre"), manager.TreeList());

        manager.DeleteTree("Sales");
        // A bare name and a name with its extension are both accepted.
        manager.DeleteTree("Cost.TRE");
        Assert.Empty(Directory.GetFiles(folder));
        Assert.Throws<Exception>(() => manager.DeleteTree("Sales"));
        Directory.Delete(folder);
    }

    [Fact]
    public void ObjectSerializerRoundTripsAnEntity()
    {
        ReportTreeEntity entity = new ReportTreeEntity("r", "Root", "4*") { ParentID = "p", CompanyCode = "01" };
        string xml = ObjectSerializer.Serialize(entity, typeof(ReportTreeEntity));
        ReportTreeEntity back = (ReportTreeEntity)ObjectSerializer.Deserialize(xml, typeof(ReportTreeEntity));
        // ID, Name, BusinessRule, ParentID and CompanyCode all survive the XML round trip.
        Assert.Equal(new[] { "r", "Root", "4*", "p", "01" }, new[] { back.ID, back.Name, back.BusinessRule, back.ParentID, back.CompanyCode });
    }

    [Fact]
    public void IllegalFileNameChecksTellGoodFromBadPaths()
    {
        // The drive colon passes the first check, while the slash inside the file name fails both
        // checks.
        Assert.False(SupportingFunctions.ContainsIllegalFileNameChars(@"C:\Trees\Sales.tre"));
        Assert.True(SupportingFunctions.ContainsIllegalFileNameChars(@"C:\Trees\a/b.tre"));
        // The second check has no drive rule, so the colon counts wherever the platform forbids it.
        Assert.Equal(Path.GetInvalidFileNameChars().Contains(':'), SupportingFunctions.ContainsIllegalFileNameChars2(@"C:\Trees\Sales.tre"));
        Assert.True(SupportingFunctions.ContainsIllegalFileNameChars2(@"C:\Trees\a/b.tre"));
    }
}
