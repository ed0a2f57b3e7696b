/*
 * Builds a small reporting tree, saves it to a .tre file, loads it back and finds the rows of a
 * worksheet stand-in whose codes match the loaded tree.
 */
using System;
using System.Collections.Generic;
using Evdavia.NET.ReportingTrees;
using Evdavia.NET.ReportTreeInterfaces;
using Evdavia.XLBI;
using Stubs;

ReportTreeEntity root = new ReportTreeEntity(Guid.NewGuid().ToString(), "Profit and loss");
root.AddChild(new ReportTreeEntity(Guid.NewGuid().ToString(), "Revenue", "4*"));
root.AddChild(new ReportTreeEntity(Guid.NewGuid().ToString(), "Cost of sales", "500 TO 599"));
root.AddChild(new ReportTreeEntity(Guid.NewGuid().ToString(), "Overheads", "61* OR 62*") { SimpleFilterValue = "01" });

// Off Windows this drive path is one flat file in the working directory.
string fileName = @"C:\Trees\ProfitAndLoss.tre";
root.Save(fileName);
ReportTreeEntity loaded = new ReportTreeEntity(fileName);
Console.WriteLine("Rules of " + loaded.Name + ": " + loaded.BusinessRules());

// Columns: account code, company, description.
Worksheet sheet = new Worksheet(
    new object[] { "Code", "Company", "Description" },
    new object[] { "4000", "01", "Sales" },
    new object[] { "510", "01", "Materials" },
    new object[] { "6100", "01", "Rent" },
    new object[] { "6200", "02", "Rates" },
    new object[] { "7000", "01", "Tax" });

Print("All companies", sheet, loaded, new ReportTreeInfo());
Print("Filtered on the company column", sheet, loaded, new ReportTreeInfo { ColumnToSimpleFilterForValue = "B1" });

static void Print(string title, Worksheet sheet, ReportTreeEntity branch, ReportTreeInfo info)
{
    List<string[]> descriptions;
    List<string> codes = MatchFinder.FindWorksheetMatches(sheet, 1, 2, 6, branch, new[] { 2, 3 }, out descriptions, false, info);
    Console.WriteLine(title + ":");
    for (int i = 0; i < codes.Count; i++)
    {
        Console.WriteLine("  " + codes[i] + "  " + string.Join("  ", descriptions[i]));
    }
}
