/*
 * Models single search hits as typed records read from a positional string array. SearchItem holds
 * the id, the entity type and an action list that is built on first read. SearchDataItem adds a
 * transaction date and the raw field array. Each subclass maps its own field order through a
 * private Fields enum and exposes fields as properties that return the trimmed text, or an empty
 * string or false when the array is too short to reach that position. AttachedDoc instead splits
 * one delimited string itself before storing its fields.
 */
using System;
using System.Collections.Generic;

namespace QBSearchUI
{
    /// <summary>
    /// Base for every hit type in this file. The constructor does not fill Index, so it keeps its
    /// default value until a caller assigns it.
    /// </summary>
    public class SearchItem
    {
        /// <summary>
        /// Backing field for Actions. Null means the list has not been built yet, and the next read
        /// of Actions builds it.
        /// </summary>
        private List<Action> _actions;
        public int Id { get; set; }
        public EntityTypes Type { get; set; }
        public EntityIndex Index { get; set; }

        public SearchItem(int id, EntityTypes type)
        {
            Id = id;
            Type = type;
        }

        public List<Action> Actions
        {
            get
            {
                // On first read, the list is fetched for this item's Type and each action gets
                // SearchItem pointed back at this item, so every action can reach its owner. The
                // foreach reads the new list back through this same getter. Because _actions is
                // already set at that point, the nested read returns it at once instead of
                // fetching again.
                if (_actions == null)
                {
                    this.Actions = ActionsUtil.GetActions(this.Type, this);
                    foreach (Action action in this.Actions)
                        action.SearchItem = this;
                }
                return _actions;
            }
            // Assigning null makes the next read rebuild the list. An assigned list is kept as
            // given, and its actions are not re-pointed at this item.
            set
            {
                _actions = value;
            }
        }
    }

    /// <summary>
    /// Adds the transaction date and the raw field array that the subclasses read by position.
    /// </summary>
    public class SearchDataItem : SearchItem
    {
        public DateTime TransactionDate { get; set; }
        public string[] SearchData { get; set; }

        /// <summary>
        /// Stores the array reference itself rather than a copy, so later changes to the caller's
        /// array show through every field property.
        /// </summary>
        public SearchDataItem(int id, EntityTypes entityType, DateTime transactionDate, string[] searchData)
            : base(id, entityType)
        {
            TransactionDate = transactionDate;
            SearchData = searchData;
        }
    }

    /// <summary>
    /// Built from one unsplit string rather than from a ready field array.
    /// </summary>
    public class AttachedDoc : SearchDataItem
    {
        /// <summary>
        /// Position of each field inside the third ^@ section after that section is split on ^.
        /// </summary>
        private enum Fields
        {
            ATTACHED_DOC_ID = 0,
           
        }

        public AttachedDoc(int id, EntityTypes type, DateTime transactionDate, string searchData)
            : base(id, type, transactionDate, null)
        {
            // StringSplitOptions.None keeps empty sections, so positions stay fixed when a section
            // is blank. For example, "^@^@7" still puts "7" at index 2.
            string[] sections = searchData.Split(new string[] { "^@" }, StringSplitOptions.None);
            SearchData = sections[2].Split('^');
        }


        /// <summary>
        /// Split always yields at least one element, so after construction the guard holds. An
        /// empty third section gives "", and "x " gives "x".
        /// </summary>
        public string ADMAttachDocID
        {
            get
            {
                if (SearchData.Length > 0)
                    return SearchData[(int)Fields.ATTACHED_DOC_ID].Trim();
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Reads a customer or job record. Each property tests Length against its own position, so a
    /// short array returns empty strings or false instead of throwing. For example, with 10
    /// elements, every field from position 10 upward reads as empty.
    /// </summary>
    public class Customer : SearchDataItem
    {
        /// <summary>
        /// The numbers are array positions, and every property and its Length guard depend on them.
        /// Inserting a member shifts all later positions, so the values and guards must change
        /// together.
        /// </summary>
        private enum Fields
        {
            IS_JOB = 0,
            NAME = 1,
            JOB_NAME = 2,
            CUSTOMER_TYPE = 3,
            SALES_REP = 4,
            ITEM_NAME = 5,
            SALES_TAX_CODE = 6,
            PRICE_LEVEL = 7,
            PAYMENT_METHOD = 8,
            JOB_TYPE = 9,
            CREDIT_LIMIT = 10,
            JOB_DESCRIPTION = 11,
            FIRST_NAME = 12,
            MIDDLE_INITIAL = 13,
            LAST_NAME = 14,
            ACCOUNT_NUM = 15,
            TERMS = 16,
            TELEPHONE_NUM1 = 17,
            TELEPHONE_NUM2 = 18,
            CELLULAR_NUM = 19,
            FAX_NUM = 20,
            CITY = 21,
            STATE = 22,
            POSTAL_CODE = 23,
            COUNTRY = 24,
            EMAIL = 25,
            EMAIL_SPACE_SEPARATED = 26,
            EMAILCC = 27,
            EMAILCC_SPACE_SEPARATED = 28,
            ADDRESS_LINE1 = 29,
            ADDRESS_LINE2 = 30,
            ADDRESS_LINE3 = 31,
            ADDRESS_LINE4 = 32,
            ADDRESS_LINE5 = 33,
            CONTACT1 = 34,
            CONTACT2 = 35,
            COMPANY_NAME = 36,
            SHIPTO_ADDRESS_LINE1 = 37,
            SHIPTO_ADDRESS_LINE2 = 38,
            SHIPTO_ADDRESS_LINE3 = 39,
            SHIPTO_ADDRESS_LINE4 = 40,
            SHIPTO_ADDRESS_LINE5 = 41,
            IS_HIDDEN = 42
        }

        /// <summary>
        /// Passes the array to the base unchanged. Nothing is checked here, so the field count only
        /// matters when a property is read, and a null array makes each property throw on its
        /// Length test.
        /// </summary>
        public Customer(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
            //with 43 elements.
        }

        /// <summary>
        /// Uses an exact ordinal comparison with "0": only that value returns true. "1", " 0" and
        /// an empty array all return false.
        /// </summary>
        public bool IsJob
        {
            get
            {
                if (SearchData.Length > 0)
                {                    
                    if (SearchData[(int)Fields.IS_JOB] == "0")
                        return true;
                }
                
                return false;
            }
        }

        /// <summary>
        /// Position 1 needs at least two elements, so a single-element array returns an empty
        /// string.
        /// </summary>
        public string Name
        {
            get
            {
                if (SearchData.Length > 1)
                    return SearchData[(int)Fields.NAME].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Trim drops only surrounding whitespace. For example, "  Kitchen remodel " comes back as
        /// "Kitchen remodel".
        /// </summary>
        public string JobName
        {
            get
            {
                if (SearchData.Length > 2)
                    return SearchData[(int)Fields.JOB_NAME].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Position 3: a four-element array is the smallest one that fills this value.
        /// </summary>
        public string CustomerType
        {
            get
            {
                if (SearchData.Length > 3)
                    return SearchData[(int)Fields.CUSTOMER_TYPE].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Position 4, guarded by Length &gt; 4.
        /// </summary>
        public string SalesRep
        {
            get
            {
                if (SearchData.Length > 4)
                    return SearchData[(int)Fields.SALES_REP].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 5, guarded by Length &gt; 5.
        /// </summary>
        public string ItemName
        {
            get
            {
                if (SearchData.Length > 5)
                    return SearchData[(int)Fields.ITEM_NAME].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Returned as the stored text; no code lookup happens here.
        /// </summary>
        public string SalesTaxCode
        {
            get
            {
                if (SearchData.Length > 6)
                    return SearchData[(int)Fields.SALES_TAX_CODE].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 7; an array of 7 elements still reads this as empty.
        /// </summary>
        public string PriceLevel
        {
            get
            {
                if (SearchData.Length > 7)
                    return SearchData[(int)Fields.PRICE_LEVEL].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 8, guarded by Length &gt; 8.
        /// </summary>
        public string PaymentMethod
        {
            get
            {
                if (SearchData.Length > 8)
                    return SearchData[(int)Fields.PAYMENT_METHOD].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 9, guarded by Length &gt; 9.
        /// </summary>
        public string JobType
        {
            get
            {
                if (SearchData.Length > 9)
                    return SearchData[(int)Fields.JOB_TYPE].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Unlike the other fields, every space inside the value is also removed after trimming.
        /// For example, " 5 000.00 " becomes "5000.00". Only the space character is removed, so
        /// tabs inside the value remain.
        /// </summary>
        public string CreditLimit
        {
            get
            {
                if (SearchData.Length > 10)
                    return SearchData[(int)Fields.CREDIT_LIMIT].Trim().Replace(" ","");
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 11, guarded by Length &gt; 11.
        /// </summary>
        public string JobDescription
        {
            get
            {
                if (SearchData.Length > 11)
                    return SearchData[(int)Fields.JOB_DESCRIPTION].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// The name parts at positions 12, 13 and 14 are stored apart from Name at position 1, and
        /// nothing here combines them.
        /// </summary>
        public string FirstName
        {
            get
            {
                if (SearchData.Length > 12)
                    return SearchData[(int)Fields.FIRST_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the whole trimmed field; its length is not limited to one character.
        /// </summary>
        public string MiddleInitial
        {
            get
            {
                if (SearchData.Length > 13)
                    return SearchData[(int)Fields.MIDDLE_INITIAL].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 14, guarded by Length &gt; 14.
        /// </summary>
        public string LastName
        {
            get
            {
                if (SearchData.Length > 14)
                    return SearchData[(int)Fields.LAST_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 15, guarded by Length &gt; 15.
        /// </summary>
        public string AccountNum
        {
            get
            {
                if (SearchData.Length > 15)
                    return SearchData[(int)Fields.ACCOUNT_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 16, guarded by Length &gt; 16.
        /// </summary>
        public string Terms
        {
            get
            {
                if (SearchData.Length > 16)
                    return SearchData[(int)Fields.TERMS].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// The phone, cell and fax numbers at positions 17 to 20 keep any punctuation, since only
        /// surrounding whitespace is dropped.
        /// </summary>
        public string TelephoneNum1
        {
            get
            {
                if (SearchData.Length > 17)
                    return SearchData[(int)Fields.TELEPHONE_NUM1].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 18, guarded by Length &gt; 18.
        /// </summary>
        public string TelephoneNum2
        {
            get
            {
                if (SearchData.Length > 18)
                    return SearchData[(int)Fields.TELEPHONE_NUM2].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 19, guarded by Length &gt; 19.
        /// </summary>
        public string CellularNum
        {
            get
            {
                if (SearchData.Length > 19)
                    return SearchData[(int)Fields.CELLULAR_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 20, guarded by Length &gt; 20.
        /// </summary>
        public string FaxNum
        {
            get
            {
                if (SearchData.Length > 20)
                    return SearchData[(int)Fields.FAX_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// City, state, postal code and country sit at positions 21 to 24, each guarded by its own
        /// position.
        /// </summary>
        public string City
        {
            get
            {
                if (SearchData.Length > 21)
                    return SearchData[(int)Fields.CITY].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 22, guarded by Length &gt; 22.
        /// </summary>
        public string State
        {
            get
            {
                if (SearchData.Length > 22)
                    return SearchData[(int)Fields.STATE].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 23; returned as text, so leading zeros survive.
        /// </summary>
        public string PostalCode
        {
            get
            {
                if (SearchData.Length > 23)
                    return SearchData[(int)Fields.POSTAL_CODE].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 24, guarded by Length &gt; 24.
        /// </summary>
        public string Country
        {
            get
            {
                if (SearchData.Length > 24)
                    return SearchData[(int)Fields.COUNTRY].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 25. The space-separated form at position 26 is a different field and is not
        /// what this returns.
        /// </summary>
        public string Email
        {
            get
            {
                if (SearchData.Length > 25)
                    return SearchData[(int)Fields.EMAIL].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 27, so the guard is &gt; 27. A 27-element array still returns empty here, while
        /// Email at position 25 is filled.
        /// </summary>
        public string EmailCC
        {
            get
            {
                if (SearchData.Length > 27)
                    return SearchData[(int)Fields.EMAILCC].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// The five billing-address lines sit at positions 29 to 33, and each needs one more
        /// element than its position.
        /// </summary>
        public string AddressLine1
        {
            get
            {
                if (SearchData.Length > 29)
                    return SearchData[(int)Fields.ADDRESS_LINE1].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 30, guarded by Length &gt; 30.
        /// </summary>
        public string AddressLine2
        {
            get
            {
                if (SearchData.Length > 30)
                    return SearchData[(int)Fields.ADDRESS_LINE2].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 31, guarded by Length &gt; 31.
        /// </summary>
        public string AddressLine3
        {
            get
            {
                if (SearchData.Length > 31)
                    return SearchData[(int)Fields.ADDRESS_LINE3].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 32, guarded by Length &gt; 32.
        /// </summary>
        public string AddressLine4
        {
            get
            {
                if (SearchData.Length > 32)
                    return SearchData[(int)Fields.ADDRESS_LINE4].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 33, guarded by Length &gt; 33.
        /// </summary>
        public string AddressLine5
        {
            get
            {
                if (SearchData.Length > 33)
                    return SearchData[(int)Fields.ADDRESS_LINE5].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 36 needs 37 elements.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (SearchData.Length > 36)
                    return SearchData[(int)Fields.COMPANY_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// The five ship-to lines sit at positions 37 to 41, after the company name.
        /// </summary>
        public string ShipToAddressLine1
        {
            get
            {
                if (SearchData.Length > 37)
                    return SearchData[(int)Fields.SHIPTO_ADDRESS_LINE1].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 38, guarded by Length &gt; 38.
        /// </summary>
        public string ShipToAddressLine2
        {
            get
            {
                if (SearchData.Length > 38)
                    return SearchData[(int)Fields.SHIPTO_ADDRESS_LINE2].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 39, guarded by Length &gt; 39.
        /// </summary>
        public string ShipToAddressLine3
        {
            get
            {
                if (SearchData.Length > 39)
                    return SearchData[(int)Fields.SHIPTO_ADDRESS_LINE3].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 40, guarded by Length &gt; 40.
        /// </summary>
        public string ShipToAddressLine4
        {
            get
            {
                if (SearchData.Length > 40)
                    return SearchData[(int)Fields.SHIPTO_ADDRESS_LINE4].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 41, guarded by Length &gt; 41.
        /// </summary>
        public string ShipToAddressLine5
        {
            get
            {
                if (SearchData.Length > 41)
                    return SearchData[(int)Fields.SHIPTO_ADDRESS_LINE5].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Needs all 43 elements (guard &gt; 42). It is true only for the exact string "1", so a
        /// shorter array, "true" or " 1" all count as not hidden.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                if (SearchData.Length > 42)
                {
                    if (SearchData[(int)Fields.IS_HIDDEN] == "1")
                        return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Reads a vendor record of 30 positions, 0 through 29, using the same guarded read rule as
    /// Customer but its own order: the name comes first and there is no job flag.
    /// </summary>
    public class Vendor : SearchDataItem
    {
        /// <summary>
        /// These positions differ from the same-named members in Customer's enum; for example,
        /// EMAIL is 15 here and 25 there. Each class must therefore be read only through its own
        /// Fields.
        /// </summary>
        private enum Fields
        {
            NAME = 0,
            NAME_ON_CHECK = 1,
            TAX_IDENTIFIER = 2,
            VENDOR_TYPE = 3,
            FIRST_NAME = 4,
            MIDDLE_INITIAL = 5,
            LAST_NAME = 6,
            TELEPHONE_NUM1 = 7,
            TELEPHONE_NUM2 = 8,
            CELLULAR_NUM = 9,
            FAX_NUM = 10,
            CITY = 11,
            STATE = 12,
            POSTAL_CODE = 13,
            COUNTRY = 14,
            EMAIL = 15,
            EMAIL_SPACE_SEPARATED = 16,
            EMAILCC = 17,
            EMAILCC_SPACE_SEPARATED = 18,
            ADDRESS_LINE1 = 19,
            ADDRESS_LINE2 = 20,
            ADDRESS_LINE3 = 21,
            ADDRESS_LINE4 = 22,
            ADDRESS_LINE5 = 23,
            CONTACT1 = 24,
            CONTACT2 = 25,
            COMPANY_NAME = 26,
            ACCOUNT_NUM = 27,
            TERMS = 28,
            IS_HIDDEN = 29
        }

        /// <summary>
        /// Passes the array to the base unchanged, with no field-count check.
        /// </summary>
        public Vendor(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        { 
        }

        /// <summary>
        /// Position 0, so any non-empty array fills it.
        /// </summary>
        public string Name
        {
            get
            {
                if (SearchData.Length > 0)
                    return SearchData[(int)Fields.NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 1: a one-element array fills Name but leaves this empty.
        /// </summary>
        public string NameOnCheck
        {
            get
            {
                if (SearchData.Length > 1)
                    return SearchData[(int)Fields.NAME_ON_CHECK].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Returned as stored apart from trimming; no format check is applied.
        /// </summary>
        public string TaxIdentifer
        {
            get
            {
                if (SearchData.Length > 2)
                    return SearchData[(int)Fields.TAX_IDENTIFIER].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 3, guarded by Length &gt; 3.
        /// </summary>
        public string VendorType
        {
            get
            {
                if (SearchData.Length > 3)
                    return SearchData[(int)Fields.VENDOR_TYPE].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// The name parts at positions 4 to 6 come right after the vendor type.
        /// </summary>
        public string FirstName
        {
            get
            {
                if (SearchData.Length > 4)
                    return SearchData[(int)Fields.FIRST_NAME].Trim();
                return string.Empty;
            }
        }
        public string MiddleInitial
        {
            get
            {
                if (SearchData.Length > 5)
                    return SearchData[(int)Fields.MIDDLE_INITIAL].Trim();
                return string.Empty;
            }
        }
        public string LastName
        {
            get
            {
                if (SearchData.Length > 6)
                    return SearchData[(int)Fields.LAST_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Phone, cell and fax sit at positions 7 to 10 here, 10 lower than in Customer.
        /// </summary>
        public string TelephoneNum1
        {
            get
            {
                if (SearchData.Length > 7)
                    return SearchData[(int)Fields.TELEPHONE_NUM1].Trim();
                return string.Empty;
            }
        }
        public string TelephoneNum2
        {
            get
            {
                if (SearchData.Length > 8)
                    return SearchData[(int)Fields.TELEPHONE_NUM2].Trim();
                return string.Empty;
            }
        }
        public string CellularNum
        {
            get
            {
                if (SearchData.Length > 9)
                    return SearchData[(int)Fields.CELLULAR_NUM].Trim();
                return string.Empty;
            }
        }
        public string FaxNum
        {
            get
            {
                if (SearchData.Length > 10)
                    return SearchData[(int)Fields.FAX_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// City through country sit at positions 11 to 14.
        /// </summary>
        public string City
        {
            get
            {
                if (SearchData.Length > 11)
                    return SearchData[(int)Fields.CITY].Trim();
                return string.Empty;
            }
        }
        public string State
        {
            get
            {
                if (SearchData.Length > 12)
                    return SearchData[(int)Fields.STATE].Trim();
                return string.Empty;
            }
        }
        public string PostalCode
        {
            get
            {
                if (SearchData.Length > 13)
                    return SearchData[(int)Fields.POSTAL_CODE].Trim();
                return string.Empty;
            }
        }
        public string Country
        {
            get
            {
                if (SearchData.Length > 14)
                    return SearchData[(int)Fields.COUNTRY].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 15, guarded by Length &gt; 15.
        /// </summary>
        public string Email
        {
            get
            {
                if (SearchData.Length > 15)
                    return SearchData[(int)Fields.EMAIL].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 17, guarded by Length &gt; 17, so an 18-element array is the smallest that
        /// fills it.
        /// </summary>
        public string EmailCC
        {
            get
            {
                if (SearchData.Length > 17)
                    return SearchData[(int)Fields.EMAILCC].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// The address lines sit at positions 19 to 23, each needing one more element than its
        /// position.
        /// </summary>
        public string AddressLine1
        {
            get
            {
                if (SearchData.Length > 19)
                    return SearchData[(int)Fields.ADDRESS_LINE1].Trim();
                return string.Empty;
            }
        }
        public string AddressLine2
        {
            get
            {
                if (SearchData.Length > 20)
                    return SearchData[(int)Fields.ADDRESS_LINE2].Trim();
                return string.Empty;
            }
        }
        public string AddressLine3
        {
            get
            {
                if (SearchData.Length > 21)
                    return SearchData[(int)Fields.ADDRESS_LINE3].Trim();
                return string.Empty;
            }
        }
        public string AddressLine4
        {
            get
            {
                if (SearchData.Length > 22)
                    return SearchData[(int)Fields.ADDRESS_LINE4].Trim();
                return string.Empty;
            }
        }
        public string AddressLine5
        {
            get
            {
                if (SearchData.Length > 23)
                    return SearchData[(int)Fields.ADDRESS_LINE5].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// The two contacts sit at positions 24 and 25, between the address lines and the company
        /// name.
        /// </summary>
        public string Contact1
        {
            get
            {
                if (SearchData.Length > 24)
                    return SearchData[(int)Fields.CONTACT1].Trim();
                return string.Empty;
            }
        }
        public string Contact2
        {
            get
            {
                if (SearchData.Length > 25)
                    return SearchData[(int)Fields.CONTACT2].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 26 needs 27 elements.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (SearchData.Length > 26)
                    return SearchData[(int)Fields.COMPANY_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Account number and terms sit near the end here (27 and 28), whereas Customer keeps them
        /// at 15 and 16.
        /// </summary>
        public string AccountNum
        {
            get
            {
                if (SearchData.Length > 27)
                    return SearchData[(int)Fields.ACCOUNT_NUM].Trim();
                return string.Empty;
            }
        }
        public string Terms
        {
            get
            {
                if (SearchData.Length > 28)
                    return SearchData[(int)Fields.TERMS].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// The guard &gt; 29 needs all 30 elements, and any value other than exactly "1" reads as
        /// false.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                if (SearchData.Length > 29 )
                {
                    if (SearchData[(int)Fields.IS_HIDDEN] == "1")
                        return true;
                }
                    
                return false;
            }
        }
    }

    /// <summary>
    /// Reads an employee record of 30 positions that includes personal and pager fields, using the
    /// same guarded read rule as the other types.
    /// </summary>
    public class Employee : SearchDataItem
    {
        /// <summary>
        /// PAGER_NUM and PAGER_PIN sit between fax and cellular, so cellular is position 14 here
        /// rather than 9 as in Vendor.
        /// </summary>
        private enum Fields
        {
            NAME = 0,
            FIRST_NAME = 1,
            MIDDLE_INITIAL = 2,
            LAST_NAME = 3,
            JOB_DESCRIPTION = 4,
            DEPARTMENT = 5,
            JOB_TITLE = 6,
            BIRTH_DATE = 7,
            ACCOUNT_NUM = 8,
            TELEPHONE_NUM1 = 9,
            TELEPHONE_NUM2 = 10,
            FAX_NUM = 11,
            
            PAGER_NUM = 12,
            PAGER_PIN = 13,
            CELLULAR_NUM = 14,
            CITY = 15,
            STATE = 16,
            POSTAL_CODE = 17,
            COUNTRY = 18,
            EMAIL = 19,
            EMAIL_SPACE_SEPARATED = 20,
            EMAILCC = 21,
            EMAILCC_SPACE_SEPARATED = 22,
            ADDRESS_LINE1 = 23,
            ADDRESS_LINE2 = 24,
            ADDRESS_LINE3 = 25,
            ADDRESS_LINE4 = 26,
            ADDRESS_LINE5 = 27,
            COMPANY_NAME = 28,
            IS_HIDDEN = 29
        }

        /// <summary>
        /// Passes the array to the base unchanged.
        /// </summary>
        public Employee(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        { 
            
        }

        
        /// <summary>
        /// Position 0, held apart from the first, middle and last parts at positions 1 to 3.
        /// </summary>
        public string Name
        {
            get
            {
                if (SearchData.Length > 0)
                    return SearchData[(int)Fields.NAME].Trim();
                return string.Empty;
            }
        }
        public string FirstName
        {
            get
            {
                if (SearchData.Length > 1)
                    return SearchData[(int)Fields.FIRST_NAME].Trim();
                return string.Empty;
            }
        }
        public string MiddleInitial
        {
            get
            {
                if (SearchData.Length > 2)
                    return SearchData[(int)Fields.MIDDLE_INITIAL].Trim();
                return string.Empty;
            }
        }
        public string LastName
        {
            get
            {
                if (SearchData.Length > 3)
                    return SearchData[(int)Fields.LAST_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 4, guarded by Length &gt; 4.
        /// </summary>
        public string JobDescription
        {
            get
            {
                if (SearchData.Length > 4)
                    return SearchData[(int)Fields.JOB_DESCRIPTION].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 5, guarded by Length &gt; 5.
        /// </summary>
        public string Department
        {
            get
            {
                if (SearchData.Length > 5)
                    return SearchData[(int)Fields.DEPARTMENT].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 6, guarded by Length &gt; 6.
        /// </summary>
        public string JobTitle
        {
            get
            {
                if (SearchData.Length > 6)
                    return SearchData[(int)Fields.JOB_TITLE].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Returned as the raw trimmed text and never parsed into a DateTime, so its format is
        /// whatever the array holds. It is unrelated to TransactionDate.
        /// </summary>
        public string BirthDate
        {
            get
            {
                if (SearchData.Length > 7)
                    return SearchData[(int)Fields.BIRTH_DATE].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 8, guarded by Length &gt; 8.
        /// </summary>
        public string AccountNum
        {
            get
            {
                if (SearchData.Length > 8)
                    return SearchData[(int)Fields.ACCOUNT_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 9, guarded by Length &gt; 9.
        /// </summary>
        public string TelephoneNum1
        {
            get
            {
                if (SearchData.Length > 9)
                    return SearchData[(int)Fields.TELEPHONE_NUM1].Trim();
                return string.Empty;
            }
        }
        public string TelephoneNum2
        {
            get
            {
                if (SearchData.Length > 10)
                    return SearchData[(int)Fields.TELEPHONE_NUM2].Trim();
                return string.Empty;
            }
        }
        public string FaxNum
        {
            get
            {
                if (SearchData.Length > 11)
                    return SearchData[(int)Fields.FAX_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 12 needs 13 elements.
        /// </summary>
        public string PagerNum
        {
            get
            {
                if (SearchData.Length > 12)
                    return SearchData[(int)Fields.PAGER_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 13, returned as text with surrounding whitespace trimmed.
        /// </summary>
        public string PagerPin
        {
            get
            {
                if (SearchData.Length > 13)
                    return SearchData[(int)Fields.PAGER_PIN].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 14, guarded by Length &gt; 14.
        /// </summary>
        public string CellularNum
        {
            get
            {
                if (SearchData.Length > 14)
                    return SearchData[(int)Fields.CELLULAR_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// City through country sit at positions 15 to 18.
        /// </summary>
        public string City
        {
            get
            {
                if (SearchData.Length > 15)
                    return SearchData[(int)Fields.CITY].Trim();
                return string.Empty;
            }
        }
        public string State
        {
            get
            {
                if (SearchData.Length > 16)
                    return SearchData[(int)Fields.STATE].Trim();
                return string.Empty;
            }
        }
        public string PostalCode
        {
            get
            {
                if (SearchData.Length > 17)
                    return SearchData[(int)Fields.POSTAL_CODE].Trim();
                return string.Empty;
            }
        }
        public string Country
        {
            get
            {
                if (SearchData.Length > 18)
                    return SearchData[(int)Fields.COUNTRY].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 19, guarded by Length &gt; 19.
        /// </summary>
        public string Email
        {
            get
            {
                if (SearchData.Length > 19)
                    return SearchData[(int)Fields.EMAIL].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 21, guarded by Length &gt; 21.
        /// </summary>
        public string EmailCC
        {
            get
            {
                if (SearchData.Length > 21)
                    return SearchData[(int)Fields.EMAILCC].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// The address lines sit at positions 23 to 27.
        /// </summary>
        public string AddressLine1
        {
            get
            {
                if (SearchData.Length > 23)
                    return SearchData[(int)Fields.ADDRESS_LINE1].Trim();
                return string.Empty;
            }
        }
        public string AddressLine2
        {
            get
            {
                if (SearchData.Length > 24)
                    return SearchData[(int)Fields.ADDRESS_LINE2].Trim();
                return string.Empty;
            }
        }
        public string AddressLine3
        {
            get
            {
                if (SearchData.Length > 25)
                    return SearchData[(int)Fields.ADDRESS_LINE3].Trim();
                return string.Empty;
            }
        }
        public string AddressLine4
        {
            get
            {
                if (SearchData.Length > 26)
                    return SearchData[(int)Fields.ADDRESS_LINE4].Trim();
                return string.Empty;
            }
        }
        public string AddressLine5
        {
            get
            {
                if (SearchData.Length > 27)
                    return SearchData[(int)Fields.ADDRESS_LINE5].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 28 comes directly after the address lines, since Employee has no contact
        /// positions.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (SearchData.Length > 28)
                    return SearchData[(int)Fields.COMPANY_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Needs all 30 elements, and only the exact string "1" gives true.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                if (SearchData.Length > 29)
                {
                    if (SearchData[(int)Fields.IS_HIDDEN] == "1")
                        return true;
                }
                    
                return false;
            }
        }
    }

    /// <summary>
    /// Reads a record of 24 positions, 0 through 23, with no CC email position.
    /// </summary>
    public class OtherName : SearchDataItem
    {
        private enum Fields
        {
            NAME = 0,
            FIRST_NAME = 1,
            MIDDLE_INITIAL = 2,
            LAST_NAME = 3,
            TELEPHONE_NUM1 = 4,
            TELEPHONE_NUM2 = 5,
            CELLULAR_NUM = 6,
            FAX_NUM = 7,
            CITY = 8,
            STATE = 9,
            POSTAL_CODE = 10,
            COUNTRY = 11,
            EMAIL = 12,
            EMAIL_SPACE_SEPARATED = 13,
            CONTACT1 = 14,
            CONTACT2 = 15,
            ACCOUNT_NUM = 16,
            ADDRESS_LINE1 = 17,
            ADDRESS_LINE2 = 18,
            ADDRESS_LINE3 = 19,
            ADDRESS_LINE4 = 20,
            ADDRESS_LINE5 = 21,
            COMPANY_NAME = 22,
            IS_HIDDEN = 23
        }

        /// <summary>
        /// Passes the array to the base unchanged.
        /// </summary>
        public OtherName(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        { 
            
        }

        public string Name
        {
            get
            {
                if (SearchData.Length > 0)
                    return SearchData[(int)Fields.NAME].Trim();
                return string.Empty;
            }
        }
        public string FirstName
        {
            get
            {
                if (SearchData.Length > 1)
                    return SearchData[(int)Fields.FIRST_NAME].Trim();
                return string.Empty;
            }
        }
        public string MiddleInitial
        {
            get
            {
                if (SearchData.Length > 2)
                    return SearchData[(int)Fields.MIDDLE_INITIAL].Trim();
                return string.Empty;
            }
        }
        public string LastName
        {
            get
            {
                if (SearchData.Length > 3)
                    return SearchData[(int)Fields.LAST_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Phone, cell and fax sit at positions 4 to 7, right after the name parts.
        /// </summary>
        public string TelephoneNum1
        {
            get
            {
                if (SearchData.Length > 4)
                    return SearchData[(int)Fields.TELEPHONE_NUM1].Trim();
                return string.Empty;
            }
        }
        public string TelephoneNum2
        {
            get
            {
                if (SearchData.Length > 5)
                    return SearchData[(int)Fields.TELEPHONE_NUM2].Trim();
                return string.Empty;
            }
        }
        public string CellularNum
        {
            get
            {
                if (SearchData.Length > 6)
                    return SearchData[(int)Fields.CELLULAR_NUM].Trim();
                return string.Empty;
            }
        }
        public string FaxNum
        {
            get
            {
                if (SearchData.Length > 7)
                    return SearchData[(int)Fields.FAX_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// City through country sit at positions 8 to 11.
        /// </summary>
        public string City
        {
            get
            {
                if (SearchData.Length > 8)
                    return SearchData[(int)Fields.CITY].Trim();
                return string.Empty;
            }
        }
        public string State
        {
            get
            {
                if (SearchData.Length > 9)
                    return SearchData[(int)Fields.STATE].Trim();
                return string.Empty;
            }
        }
        public string PostalCode
        {
            get
            {
                if (SearchData.Length > 10)
                    return SearchData[(int)Fields.POSTAL_CODE].Trim();
                return string.Empty;
            }
        }
        public string Country
        {
            get
            {
                if (SearchData.Length > 11)
                    return SearchData[(int)Fields.COUNTRY].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 12; the space-separated form at position 13 is a separate field.
        /// </summary>
        public string Email
        {
            get
            {
                if (SearchData.Length > 12)
                    return SearchData[(int)Fields.EMAIL].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Guard &gt; 17. An array of exactly 17 elements fills Contact1 and Contact2 but leaves
        /// all five address lines empty.
        /// </summary>
        public string AddressLine1
        {
            get
            {
                if (SearchData.Length > 17)
                    return SearchData[(int)Fields.ADDRESS_LINE1].Trim();
                return string.Empty;
            }
        }
        public string AddressLine2
        {
            get
            {
                if (SearchData.Length > 18)
                    return SearchData[(int)Fields.ADDRESS_LINE2].Trim();
                return string.Empty;
            }
        }
        public string AddressLine3
        {
            get
            {
                if (SearchData.Length > 19)
                    return SearchData[(int)Fields.ADDRESS_LINE3].Trim();
                return string.Empty;
            }
        }
        public string AddressLine4
        {
            get
            {
                if (SearchData.Length > 20)
                    return SearchData[(int)Fields.ADDRESS_LINE4].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 21, guarded by Length &gt; 21.
        /// </summary>
        public string AddressLine5
        {
            get
            {
                if (SearchData.Length > 21)
                    return SearchData[(int)Fields.ADDRESS_LINE5].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Declared after the address lines but reads position 14, so it fills from a shorter array
        /// than they need. For example, 15 elements are enough.
        /// </summary>
        public string Contact1
        {
            get
            {
                if (SearchData.Length > 14)
                    return SearchData[(int)Fields.CONTACT1].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 15, guarded by Length &gt; 15.
        /// </summary>
        public string Contact2
        {
            get
            {
                if (SearchData.Length > 15)
                    return SearchData[(int)Fields.CONTACT2].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 22, guarded by Length &gt; 22.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (SearchData.Length > 22)
                    return SearchData[(int)Fields.COMPANY_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Needs all 24 elements, and only the exact string "1" gives true.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                if (SearchData.Length > 23)
                {
                    if (SearchData[(int)Fields.IS_HIDDEN] == "1")
                        return true;
                }

                return false;
            }
        }
    }

    /// <summary>
    /// Reads an account record of 8 positions, 0 through 7.
    /// </summary>
    public class Account : SearchDataItem
    {
        /// <summary>
        /// MEMO at position 6 and IS_HIDDEN at position 7 come last. An array of 7 elements yields
        /// every text field, but IsHidden stays false.
        /// </summary>
        private enum Fields
        {
            NAME = 0,
            DESCRIPTION = 1,
            ACCOUNT_NUM = 2,
            BANK_NUMBER = 3,
            PARENT_NAME = 4,
            ACCOUNT_TYPE = 5,
            MEMO = 6,
            IS_HIDDEN = 7
        }

        /// <summary>
        /// Passes the array to the base unchanged.
        /// </summary>
        public Account(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        { 
            
        }

        /// <summary>
        /// Position 0, so any non-empty array fills it.
        /// </summary>
        public string Name
        {
            get
            {
                if (SearchData.Length > 0)
                    return SearchData[(int)Fields.NAME].Trim();
                return string.Empty;
            }
        }
        public string Description
        {
            get
            {
                if (SearchData.Length > 1)
                    return SearchData[(int)Fields.DESCRIPTION].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 2, guarded by Length &gt; 2.
        /// </summary>
        public string AccountNum
        {
            get
            {
                if (SearchData.Length > 2)
                    return SearchData[(int)Fields.ACCOUNT_NUM].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 3, guarded by Length &gt; 3.
        /// </summary>
        public string BankNumber
        {
            get
            {
                if (SearchData.Length > 3)
                    return SearchData[(int)Fields.BANK_NUMBER].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Returned as text only; nothing here resolves it to another Account object.
        /// </summary>
        public string ParentName
        {
            get
            {
                if (SearchData.Length > 4)
                    return SearchData[(int)Fields.PARENT_NAME].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 5, returned as stored text rather than an enum.
        /// </summary>
        public string AccountType
        {
            get
            {
                if (SearchData.Length > 5)
                    return SearchData[(int)Fields.ACCOUNT_TYPE].Trim();
                return string.Empty;
            }
        }
        /// <summary>
        /// Position 6, guarded by Length &gt; 6.
        /// </summary>
        public string Memo
        {
            get
            {
                if (SearchData.Length > 6)
                    return SearchData[(int)Fields.MEMO].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// The guard &gt; 7 needs all 8 elements, and only the exact string "1" gives true.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                if (SearchData.Length > 7)
                {
                    if (SearchData[(int)Fields.IS_HIDDEN] == "1")
                        return true;
                }

                return false;
            }
        }
    }
}
