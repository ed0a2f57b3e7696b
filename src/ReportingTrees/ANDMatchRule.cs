/*
 * Tests a string against a rule of two conditions joined by AND, matching only when the simple
 * match accepts both halves; each half is split again from MatchRuleString on every read.
 */
using System;
using System.Text.RegularExpressions;

namespace Evdavia.NET.ReportingTrees
{
    class ANDMatchRule : IMatchRule
    {
        #region Properties
        private string LHS
        {
            get
            {

                string retVal = Regex.Split(this.MatchRuleString, " AND ", RegexOptions.IgnoreCase)[0];
                if (!string.IsNullOrEmpty(retVal))
                {
                    retVal = retVal.Trim();
                }
                return retVal;
            }
        }

        private string RHS
        {
            get
            {

                // The split ignores case but needs the surrounding spaces, so "A and B" gives "A"
                // and "B"; a rule without " AND " has no second piece, so this indexing throws,
                // and pieces after a second AND are ignored.
                string retVal = Regex.Split(this.MatchRuleString, " AND ", RegexOptions.IgnoreCase)[1];
                if (!string.IsNullOrEmpty(retVal))
                {
                    retVal = retVal.Trim();
                }
                return retVal;
            }
        }
        #endregion

        #region IMatchRule Members
        public string MatchRuleString
        {
            get;
            set;
        }

        public bool IsMatch(string stringToCheck)
        {
            bool retVal;

            retVal = (MatchUtilities.IsSimpleMatch(stringToCheck, this.LHS) && MatchUtilities.IsSimpleMatch(stringToCheck, this.RHS));

            return retVal;
        }
        #endregion

    }
}
