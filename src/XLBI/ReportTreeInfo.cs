/*
 * Carries the worksheet settings that MatchFinder reads for a reporting tree: the address of a
 * cell in the column whose values are compared with each branch's SimpleFilterValue, such as
 * "C1". When it is empty, no filter column is read.
 */
namespace Evdavia.XLBI
{
    public class ReportTreeInfo
    {
        public string ColumnToSimpleFilterForValue { get; set; }
    }
}
