/*
 * Wraps one liability adjustment search result, reading its columns by fixed position from the
 * SearchData array inherited from SearchDataItem. Each text property checks that the array is long
 * enough, trims the entry and otherwise falls back to an empty string. FinalName builds on
 * EmployeeName to give a display name.
 */
using System;

namespace QBSearchUI
{
    public class LiabilityAdjustment : SearchDataItem
    {
        /// <summary>
        /// Column positions within SearchData; slot 0 is not read here. PAYROLL_DATE at 4 pushes
        /// EMPLOYEE_NAME to 5 and IS_SOURCE to 8, one higher than in YTDAdjustment.
        /// </summary>
        private enum Fields
        {
            DOC_NUM = 1,
            MEMO,
            AMOUNT,
            PAYROLL_DATE,
            EMPLOYEE_NAME,
            CLASS_NAME,
            EMPLOYEE_ID,
            IS_SOURCE = 8
        }

        public LiabilityAdjustment(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        /// <summary>
        /// Text to display for the search result row.
        /// </summary>
        public string DocNum
        {
            get
            {
                // The length check keeps a short array from throwing; an entry that is in range
                // must be non-null, since Trim is called on it.
                if (SearchData.Length > (int)Fields.DOC_NUM)
                    return SearchData[(int)Fields.DOC_NUM].Trim();
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Extra information about the search result to display for the
        /// search result row.
        /// </summary>
        public string Memo
        {
            get
            {
                if (SearchData.Length > (int)Fields.MEMO)
                    return SearchData[(int)Fields.MEMO].Trim();
                else
                    return string.Empty;
            }
        }

        public string Amount
        {
            get
            {
                // Inner spaces are removed as well as outer ones, so " 1 250.00 " becomes
                // "1250.00".
                if (SearchData.Length > (int)Fields.AMOUNT)
                    return SearchData[(int)Fields.AMOUNT].Trim().Replace(" ", "");
                else
                    return string.Empty;
            }
        }

        public string EmployeeName
        {
            get
            {
                if (SearchData.Length > (int)Fields.EMPLOYEE_NAME)
                    return SearchData[(int)Fields.EMPLOYEE_NAME].Trim();
                else
                    return string.Empty;
            }
        }

        public string ClassName
        {
            get
            {
                if (SearchData.Length > (int)Fields.CLASS_NAME)
                    return SearchData[(int)Fields.CLASS_NAME].Trim();
                else
                    return string.Empty;
            }
        }
      
        public string IsSource
        {
            get
            {
                if (SearchData.Length > (int)Fields.IS_SOURCE)
                    return SearchData[(int)Fields.IS_SOURCE].Trim();
                else
                    return string.Empty;
            }
        }

        public string FinalName
        {
            get
            {
                // A blank employee column, or an array of five or fewer entries that leaves
                // EmployeeName empty, yields the literal "Company".
                if (!string.IsNullOrEmpty(EmployeeName))
                {
                    return EmployeeName;
                }
                else
                {
                    return "Company";
                }
            }
        }
    }
}
