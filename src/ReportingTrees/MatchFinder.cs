/*
 * Finds worksheet rows whose code cell matches a reporting-tree branch, using late-bound COM calls
 * into Excel. The main overload reads the code column between two rows as one block. It can also
 * read a filter column and extra display columns over the same rows. It then tests each code
 * against the branch alone, or against the branch and all its descendants. Matching codes are
 * returned in row order, and the display values for each match are collected in a parallel out
 * list; the shorter overloads pass no display columns and discard that list.
 */
using System;
using System.Collections.Generic;
using Evdavia.NET.ReportTreeInterfaces;
using Evdavia.XLBI;

namespace Evdavia.NET.ReportingTrees
{
        public class MatchFinder
        {
            /// <summary>
            /// A branch filter value that lets any value in the filter column through.
            /// </summary>
            private const string COMPANY_ANY = "@ANY";

            public static List<string> FindWorksheetMatches(object workSheet, int columnToSearch, long startRow, long endRow, ReportTreeEntity startingFromTreeBranch, ReportTreeInfo reportTreeInfo)
            {
                List<string[]> otherDisplayColumnsValues = new List<string[]>();
                // Roll-up is on here, so every descendant of the branch is tested as well.
                return FindWorksheetMatches(workSheet, columnToSearch, startRow, endRow, startingFromTreeBranch, new int[] { }, out otherDisplayColumnsValues, false, reportTreeInfo);
            }

            public static List<string> FindWorksheetMatches(object workSheet, int columnToSearch, long startRow, long endRow, ReportTreeEntity startingFromTreeBranch, bool norollup, ReportTreeInfo reportTreeInfo)
            {
                List<string[]> otherDisplayColumnsValues = new List<string[]>();
                return FindWorksheetMatches(workSheet, columnToSearch, startRow, endRow, startingFromTreeBranch, new int[] { }, out otherDisplayColumnsValues, norollup, reportTreeInfo);
            }

            public static List<string> FindWorksheetMatches(object workSheet, int columnToSearch, long startRow, long endRow, ReportTreeEntity startingFromTreeBranch, int[] otherDisplayColumns, out List<string[]> otherDisplayColumnsValues, bool norollup, ReportTreeInfo reportTreeInfo)
            {
                otherDisplayColumnsValues = new List<string[]>();
                List<string> matches = new List<string>();

                Type objType = workSheet.GetType();
                // Cells takes a 1-based row and column. The two corner cells then give Range the
                // block of the search column from startRow to endRow.
                object objResult1 = objType.InvokeMember("Cells", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { startRow, columnToSearch });

                object objResult2 = objType.InvokeMember("Cells", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { endRow, columnToSearch });

                // Get the associated range
                object oRng1 = objType.InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { objResult1, objResult2 });
                // Value on a multi-cell range returns a two-dimensional object array indexed from
                // 1. For a single cell, Excel returns the bare value instead, which ToBlock puts in
                // a block of one cell.
                object aRng1 = ToBlock(oRng1.GetType().InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, oRng1, null));
                object FilterColumnValues = null;
                if (!String.IsNullOrEmpty(reportTreeInfo.ColumnToSimpleFilterForValue))
                {
                    // ColumnToSimpleFilterForValue is an address string that Range accepts. Only
                    // its Column number is used, to read that column over the same rows so that
                    // both arrays share row indexes.
                    object oFilterColumnHeading = objType.InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { reportTreeInfo.ColumnToSimpleFilterForValue });

                    int iFilterColNumber = (int)oFilterColumnHeading.GetType().InvokeMember("Column", System.Reflection.BindingFlags.GetProperty, null, oFilterColumnHeading, null);

                    object objFilterColumnObj1 = objType.InvokeMember("Cells", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { startRow, iFilterColNumber });

                    object objFilterColumnObj2 = objType.InvokeMember("Cells", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { endRow, iFilterColNumber });

                    object oFilterRange = objType.InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { objFilterColumnObj1, objFilterColumnObj2 });
                    FilterColumnValues = ToBlock(oFilterRange.GetType().InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, oFilterRange, null));
                }

                List<Array> otherDisplayRanges = new List<Array>();

                // Each display column is read over the same rows, in the order given, and is
                // indexed later with the same row number.
                foreach (int otherDisplayColumn in otherDisplayColumns)
                {
                    object objOtherDispColResult1 = objType.InvokeMember("Cells", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { startRow, otherDisplayColumn });

                    object objOtherDispColResult2 = objType.InvokeMember("Cells", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { endRow, otherDisplayColumn });

                    // Get the associated range
                    object oOtherDisplayRng1 = objType.InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, workSheet, new object[] { objOtherDispColResult1, objOtherDispColResult2 });
                    otherDisplayRanges.Add(ToBlock(oOtherDisplayRng1.GetType().InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, oOtherDisplayRng1, null)));
                }


                Array myValues = (Array)aRng1;
                // Walks the first dimension of the block. Column index 1 is the only column,
                // because the range is one column wide. Empty cells come back as null and are
                // skipped.
                for (long eachRow = myValues.GetLowerBound(0); eachRow <= myValues.GetUpperBound(0); eachRow++)
                {
                    object currval = myValues.GetValue(eachRow, 1);
                    if (currval != null)
                    {
                        string currvalStr = currval.ToString();
                        List<IMatchRule> allRulesToCheck = new List<IMatchRule>();
                        List<ReportTreeEntity> allReportTreeEntitiesToCheck = new List<ReportTreeEntity>();
                        // Without roll-up only the branch itself is tested, so a branch with no
                        // rule matches nothing. With roll-up, the branch and then its descendants
                        // are tested in pre-order.
                        if (norollup)
                        {
                            allRulesToCheck.Add(startingFromTreeBranch.MatchRule);
                            allReportTreeEntitiesToCheck.Add(startingFromTreeBranch);
                        }
                        else
                        {
                            allRulesToCheck = startingFromTreeBranch.AllMatchRules;
                            allReportTreeEntitiesToCheck = GetAllReportingTreeEntities(startingFromTreeBranch, 0);
                        }
                        bool isMatch = false;

                        // isMatch is false whenever this loop body starts, because a true result
                        // breaks out of the loop. An entity with no rule therefore never matches.
                        foreach (ReportTreeEntity allReportTreeEntitiesToCheckItem in allReportTreeEntitiesToCheck)
                        {
                            if (allReportTreeEntitiesToCheckItem.MatchRule != null)
                            {
                                isMatch = allReportTreeEntitiesToCheckItem.MatchRule.IsMatch(currvalStr);
                            }
                            // A filter value that is set and is not @ANY vetoes a rule match when
                            // the row's filter cell holds different text. An empty filter cell or
                            // an empty filter value never vetoes. Example: a branch with filter
                            // "01" rejects a matching row whose filter cell reads "02".
                            if (!String.IsNullOrEmpty(reportTreeInfo.ColumnToSimpleFilterForValue))
                            {
                                object objFilterCol = (FilterColumnValues as Array).GetValue(eachRow, 1);
                                if (objFilterCol != null)
                                {
                                    string currFilterVal = objFilterCol.ToString();
                                    if (!String.IsNullOrEmpty(allReportTreeEntitiesToCheckItem.SimpleFilterValue) && allReportTreeEntitiesToCheckItem.SimpleFilterValue != COMPANY_ANY && currFilterVal != allReportTreeEntitiesToCheckItem.SimpleFilterValue)
                                    {
                                        isMatch = false;
                                    }
                                }
                            }
                            if (isMatch)
                            {
                                break;
                            }
                        }

                        if (isMatch)
                        {
                            // Each matching row adds its code, so the same code appears once for
                            // every row it occurs on.
                            matches.Add(currvalStr);
                            List<string> currOtherDisplayColumnValuesStr = new List<string>();

                            // Adds one string per display column, with empty cells stored as "".
                            // Entry n of the out list therefore belongs to entry n of the returned
                            // codes.
                            foreach (Array otherDisplayRange in otherDisplayRanges)
                            {
                                object currValObj = otherDisplayRange.GetValue(eachRow, 1);

                                if (currValObj == null)
                                {
                                    currOtherDisplayColumnValuesStr.Add("");
                                }
                                else
                                {
                                    currOtherDisplayColumnValuesStr.Add(currValObj.ToString());
                                }
                            }

                            otherDisplayColumnsValues.Add(currOtherDisplayColumnValuesStr.ToArray());
                        }
                    }
                }

                return matches;
            }

            /// <summary>
            /// Returns a range's Value as a 1-based block, putting a one-cell range's bare value in
            /// a block of one cell.
            /// </summary>
            private static Array ToBlock(object rangeValue)
            {
                if (rangeValue is Array) return (Array)rangeValue;
                Array block = Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
                block.SetValue(rangeValue, 1, 1);
                return block;
            }

            /// <summary>
            /// Returns startingFrom followed by each child's subtree, depth first.
            /// </summary>
            private static List<ReportTreeEntity> GetAllReportingTreeEntities(ReportTreeEntity startingFrom, int level)
            {
                List<ReportTreeEntity> allReportTreeEntitiesToCheck = new List<ReportTreeEntity>();
                allReportTreeEntitiesToCheck.Add(startingFrom);

                if (startingFrom.Children != null)
                {
                    foreach (ReportTreeEntity child in startingFrom.Children)
                    {
                        allReportTreeEntitiesToCheck.AddRange(GetAllReportingTreeEntities(child, level + 2));
                    }
                }

                return allReportTreeEntitiesToCheck;
            }
        }
}
