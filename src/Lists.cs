using System;

namespace QBSearchUI
{
    /// <summary>
    /// The fields every name or list hit below holds at the same positions: its name and whether it
    /// is inactive. Each kind adds its own fields after them.
    /// </summary>
    public class ListEntry : SearchDataItem
    {
        private enum Fields
        {
            NAME = 0,
            IS_HIDDEN = 1
        }

        public ListEntry(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        /// <summary>
        /// Text to display for the search result row.
        /// </summary>
        public string Name
        {
            get
            {
                if (SearchData.Length > (int)Fields.NAME)
                    return SearchData[(int)Fields.NAME].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Only an exact "1" counts as hidden, as in Customer.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                if (SearchData.Length > (int)Fields.IS_HIDDEN)
                {
                    if (SearchData[(int)Fields.IS_HIDDEN] == "1")
                        return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Every item kind of the Items list, with its sales price.
    /// </summary>
    public class Item : ListEntry
    {
        private enum Fields
        {
            SALES_PRICE_AMOUNT = 2
        }

        public Item(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string SalesPriceAmount
        {
            get
            {
                if (SearchData.Length > (int)Fields.SALES_PRICE_AMOUNT)
                    return SearchData[(int)Fields.SALES_PRICE_AMOUNT].Trim().Replace(" ", "");
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// A payroll item, with the account it posts to.
    /// </summary>
    public class PayrollItem : ListEntry
    {
        private enum Fields
        {
            ACCOUNT_NAME = 2
        }

        public PayrollItem(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string AccountName
        {
            get
            {
                if (SearchData.Length > (int)Fields.ACCOUNT_NAME)
                    return SearchData[(int)Fields.ACCOUNT_NAME].Trim();
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// A price level, with the amount its prices are rounded to.
    /// </summary>
    public class PriceLevel : ListEntry
    {
        private enum Fields
        {
            ROUND_TO_AMOUNT = 2
        }

        public PriceLevel(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string RoundToAmount
        {
            get
            {
                if (SearchData.Length > (int)Fields.ROUND_TO_AMOUNT)
                    return SearchData[(int)Fields.ROUND_TO_AMOUNT].Trim().Replace(" ", "");
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// An entry of the To Do list.
    /// </summary>
    public class ToDo : ListEntry
    {
        public ToDo(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// An inventory site.
    /// </summary>
    public class Site : ListEntry
    {
        public Site(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// An item at an inventory site.
    /// </summary>
    public class ItemSite : ListEntry
    {
        public ItemSite(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A time activity: who did the work, and for which job or customer.
    /// </summary>
    public class TimeActivity : SearchDataItem
    {
        private enum Fields
        {
            NAME = 0,
            JOB_OR_CUSTOMER_NAME = 1
        }

        public TimeActivity(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string Name
        {
            get
            {
                if (SearchData.Length > (int)Fields.NAME)
                    return SearchData[(int)Fields.NAME].Trim();
                return string.Empty;
            }
        }

        public string JobOrCustomerName
        {
            get
            {
                if (SearchData.Length > (int)Fields.JOB_OR_CUSTOMER_NAME)
                    return SearchData[(int)Fields.JOB_OR_CUSTOMER_NAME].Trim();
                return string.Empty;
            }
        }
    }
}
