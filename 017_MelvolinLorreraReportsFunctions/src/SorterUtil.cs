/*
 * Translates an order-by string of numeric codes into field names and keeps the result in one
 * static list shared by every caller, which GetFieldName then reads by position. One of the
 * Get/Set parameters methods must run first, and each such call overwrites the list for all users.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melvolin.Lorrera.Reports.Functions
{
    public class SorterUtil
    {
        private static List<string> groupByList;
        public static void BuildOrderByItems()
        {
            
        }
        public static List<string> GroupByList
        {
            get { return groupByList; }
            set { groupByList = value; }
        }
               
        #region Helper
        /// <summary>
        /// Codes 1 to 16 map to names; 0, negatives and codes above 16 map to "".
        /// </summary>
        private static string FieldName(int index)
        {
            switch (index)
            {
                case 1:
                    return "Fund";
                case 2:
                    return "Function";
                case 3:
                    return "Restriction";
                case 4:
                    return "Account";
                case 5:
                    return "Sub-Account Type";
                case 6:
                    return "Sub-Account";
                case 7:
                    return "Date";
                case 8:
                    return "Number";
                case 9:
                    return "Amount";
                case 10:
                    return "Code";
                case 11:
                    return "Name";
                case 12:
                    return "Section";
                case 13:
                    return "Transaction Type";
                 case 14:
                    return "Room";
                case 15:
                    return "Description";
                case 16:
                    return "Journal";
            }
            return string.Empty;
        }
        private static string GetGroupParameter(string orderByString)
        {
            if (!string.IsNullOrEmpty(orderByString))
            {
                // Every "|0" and "|1" is stripped before splitting, so "2|0,7|1" becomes codes 2
                // and 7 and yields "Function,Date"; a code that is not an integer makes
                // Convert.ToInt32 throw here.
                string[] codes = orderByString.Replace("|0", "").Replace("|1", "").Split(',');

                for(int i=0;i<codes.Count();i++)
                {
                    codes[i] = FieldName(Convert.ToInt32(codes[i]));
                }               

                return string.Join(",", codes);
            }
            else
            {
                return string.Empty;
            }

        }
        public string GetGroupParameterCustom(string orderByString)
        {
            return GetGroupParameter((orderByString ?? string.Empty));
        }
        public static List<string> GetParametersList(string orderByString)
        {
            // Empty or null input leaves a list with one empty entry, since splitting "" gives one
            // piece.
            groupByList = GetGroupParameter((orderByString ?? string.Empty)).Split(',').ToList();
            return GroupByList;
        }
        public static string GetParametersAsString(string orderByString)
        {
            groupByList = GetGroupParameter((orderByString ?? string.Empty)).Split(',').ToList();
            // After the names come eleven "nothing" entries, with a joining comma only for
            // non-empty input, so "2|0" gives "Function" followed by the eleven entries.
            return GetGroupParameter((orderByString ?? string.Empty)) + (string.IsNullOrEmpty(orderByString) ? "" : ",") + "nothing,nothing,nothing,nothing,nothing,nothing,nothing,nothing,nothing,nothing,nothing";
        }
        public static void SetParametersAsList(string orderByString)
        {
            groupByList = GetGroupParameter((orderByString ?? string.Empty)).Split(',').ToList();
        }
        public static string GetFieldName(int index)
        {
            // An index below zero, a list never set or an index past the end all give "" rather
            // than an exception.
            if (index < 0)
                return "";
            try
            {
                return GroupByList[index];
            }
            catch (Exception) { return ""; }
        }
        #endregion
    }
}
