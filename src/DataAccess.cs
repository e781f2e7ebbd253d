/*
 * Static gateway between the search UI and the search database, where every method delegates to
 * one shared SearchDbInterface instance. A search runs in three steps. PrepareWhereClause turns a
 * keyword query, entity-type filters, a date range and an amount condition into a where-clause
 * string. SearchUsingKeywords returns one Hashtable per matching row. The row's entity_type then
 * picks the SearchItem subclass built from its fields. Other methods save and read recent search
 * terms, refresh the search view or change its refresh schedule, and dispose the shared
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Text;

namespace QBSearchUI
{
    public class DataAccess
    {
        /// <summary>
        /// Passed as the style argument of the SQL convert call, placed after the yyyyMMdd date
        /// text that PrepareWhereClause has already validated.
        /// </summary>
        public const String SYBASE_DATE_FORMAT = "112";
        /// <summary>
        /// Sent with every saved term to UpdateSearchTermsForUser; how the limit is applied is
        /// decided inside that method.
        /// </summary>
        public const int MAX_SEARCH_TERMS = 100;
        /// <summary>
        /// Field separator inside search_data: rows are split on it into the string arrays the
        /// SearchItem constructors take, and a row ending in this character followed by " 0" counts
        /// as a non-transaction record in the duplicate check.
        /// </summary>
        public static char[] DELIMITER = new char[] { '^' };
        /// <summary>
        /// Single instance shared by every static method, created when the class is first used;
        /// CloseDBConnection disposes its connection.
        /// </summary>
        private static SearchDbInterface searchDbInterface = new SearchDbInterface();

        /// <summary>
        /// Parses the filter dates and amounts, and formats the amount, with fixed en-US rules so
        /// the accepted input and the SQL text do not change with the machine's culture.
        /// </summary>
        private static CultureInfo enUS = new CultureInfo("en-US");
       
        /// <summary>
        /// Saves each term with its own database call, in list order; an empty list makes no call
        /// and a null list throws on Count.
        /// </summary>
        public static void SaveSearchStrings(List<String> searchStringList)
        {
            for (int i=0;i<searchStringList.Count;i++)
            {
                searchDbInterface.UpdateSearchTermsForUser(searchStringList[i],MAX_SEARCH_TERMS);
            }
        }

        /// <summary>
        /// Refreshes the search view on demand and returns whatever text the database layer reports
        /// for the refresh.
        /// </summary>
        public static String DoManualReIndex()
        {
            return searchDbInterface.RefreshMaterializedView();
        }

        /// <summary>
        /// Passes the new interval in minutes together with a status flag and returns the database
        /// layer's result code unchanged.
        /// </summary>
        public static int UpdateRefreshInterval(int refreshFrequency)
        {
            return searchDbInterface.UpdateRefreshEventParameters(/*DISABLE=0, ENABLE=1*/0, /*Minutes*/refreshFrequency);
        }

        public static int DisableSearchRefreshEvent()
        {
            return searchDbInterface.DisableSearchRefreshEvent();
        }

        public static int EnableSearchRefreshEvent()
        {
            return searchDbInterface.EnableSearchRefreshEvent();
        }

        /// <summary>
        /// Returns the view's last refresh time as text, unparsed, straight from the database
        /// layer.
        /// </summary>
        public static String  GetLastIndexTime()
        {
            return (searchDbInterface.GetViewLastRefreshTime());
        }

        public static List<String> GetRecentSearchStrings()
        {
            // Returns the saved search terms in the form the database layer lists them.
            return searchDbInterface.GetSearchTermsForUser();
        }

        /// <summary>
        /// Attached-document search: only the ATTACHED_DOC filter, with no date range and no amount
        /// condition, so the clause holds at most the parsed keyword query and the type condition.
        /// </summary>
        public static List<SearchItem> GetQADDataSearchResults(String keyword)
        {
            List<EntityTypes> filters = new List<EntityTypes>();
            filters.Add(EntityTypes.ATTACHED_DOC);
            return GetQADSearchResultsFilter(keyword, filters,  
                                        "",
                                        "",
                                        AdvancePanelData.AmountFilterOptions.NOAMTFILTER,
                                        "");
    
           
        }

        /// <summary>
        /// Builds the where clause from the arguments, runs it, and turns each returned row into a
        /// SearchItem, building an AttachedDoc from the raw search_data for ATTACHED_DOC rows. An
        /// invalid keyword query, date or amount throws before any query is run.
        /// </summary>
        public static List<SearchItem> GetQADSearchResultsFilter(String keyword, List<EntityTypes> filters,
                                        String fromDate,
                                        String toDate,
                                        AdvancePanelData.AmountFilterOptions amountFilterOptions,
                                        String amountString)
        {
            

            String whereClause = PrepareWhereClause(keyword, filters, 
                                                    fromDate, toDate, 
                                                    amountFilterOptions, amountString);

            // Runs the clause as built; each Hashtable is one result row, read below by column
            // name.
            List<Hashtable> searchResult_Hashtable = searchDbInterface.SearchUsingKeywords(whereClause);
            List<SearchItem> searchResultList = new List<SearchItem>();

            foreach (Hashtable result in searchResult_Hashtable)
            {
                // Row values are read through ToString and then parsed, so a missing column (a
                // null entry) or a non-numeric value throws and ends the whole search.
                int entity_id = Int32.Parse(result["entity_id"].ToString());
                EntityTypes entity_type = (EntityTypes)Int32.Parse(result["entity_type"].ToString());

                // DateTime.Parse uses the current culture here, unlike the fixed en-US parsing
                // applied to the filter dates.
                DateTime transactionDate = DateTime.Parse(result["transaction_date"].ToString());

                String search_data = result["search_data"].ToString();

                SearchItem searchItem = null;

                if (entity_type == EntityTypes.ATTACHED_DOC)
                {
                    searchItem = new AttachedDoc(entity_id, entity_type, transactionDate, search_data);
                } 

                if (searchResultList != null)
                {
                    searchResultList.Add(searchItem);
                }
            }
            return searchResultList;
        }


        /// <summary>
        /// Main search: builds the where clause, runs it and maps each row to the SearchItem
        /// subclass for its entity_type, giving most of them a matching EntityIndex. ITEM_SITE rows
        /// are dropped, and for types above 20, repeated rows for one entity are cut down with
        /// processedEntityDictionary. A type without a case throws NotSupportedException, so one
        /// unknown row fails the whole search.
        /// </summary>
        public static List<SearchItem> GetDataSearchResults(String keyword, List<EntityTypes> filters, 
                                        String fromDate,
                                        String toDate,
                                        AdvancePanelData.AmountFilterOptions amountFilterOptions,
                                        String amountString)
        {
            // Maps entity type, then entity id, to whether the last kept row for that entity was a
            // transaction record, meaning its search_data does not end in the delimiter plus " 0".
            // It is filled for every kept row but consulted only for types above 20.
            Dictionary< EntityTypes, Dictionary<int,bool>> processedEntityDictionary =  new Dictionary< EntityTypes,Dictionary<int,bool>>();
            
            String whereClause = PrepareWhereClause(keyword, filters,
                                                    fromDate, toDate,
                                                    amountFilterOptions, amountString);
            
            List<Hashtable> searchResult_Hashtable = searchDbInterface.SearchUsingKeywords(whereClause); 
            List<SearchItem> searchResultList = new List<SearchItem>();

            foreach (Hashtable result in searchResult_Hashtable)
            {
                int entity_id = Int32.Parse(result["entity_id"].ToString());
                EntityTypes entity_type = (EntityTypes)Int32.Parse(result["entity_type"].ToString());

                // ITEM_SITE rows are skipped before any date or field parsing, so they never reach
                // the switch below.
                if ( ! entity_type.Equals(EntityTypes.ITEM_SITE))    
                {                    
                    
                    DateTime transactionDate = DateTime.Parse(result["transaction_date"].ToString());

                    String search_data = result["search_data"].ToString();
                    bool isTransactionEntity = true;

                    // Flag example: search_data "ABC^ 0" ends in "^ 0", so isTransactionEntity
                    // becomes false; "ABC^ 1" or an empty string leaves it true.
                    if (!(String.IsNullOrEmpty(search_data)) && search_data.EndsWith(new String(DELIMITER) + " 0"))
                    {
                        isTransactionEntity = false;
                    }

                    // This code block is to avoid redundant search results (Results having same entityType and entityId)
                    if ((int)entity_type > 20)
                    {
                        // Trace for one entity of a type above 20: a first row ending in "^ 0" is
                        // kept and records false, a second row without that ending is kept and
                        // records true, and any later row for that type and id is skipped here.
                        // Types at 20 or below keep every row.
                        if (processedEntityDictionary.ContainsKey(entity_type) && processedEntityDictionary[entity_type].ContainsKey(entity_id))
                        {
                            bool isTransactionStatusPerformed = processedEntityDictionary[entity_type][entity_id];

                            // If the transaction status record has already been processed end the iteration here to avoid the other status records.
                            if (isTransactionStatusPerformed)
                            {
                                continue;
                            }
                        }
                    }
                                        
                    // Split example: "a^b^c" gives {"a","b","c"}, and the constructors below
                    // receive these fields in that order.
                    String[] searchString = search_data.Split(DELIMITER);

                    SearchItem searchItem = null;
                    switch (entity_type)
                    {
                        case EntityTypes.CUSTOMER:
                            searchItem = new Customer(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.CUSTOMER1;
                            break;

                        case EntityTypes.VENDOR:
                            searchItem = new Vendor(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.VENDOR1;
                            break;

                        case EntityTypes.EMPLOYEE:
                            searchItem = new Employee(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.EMPLOYEE1;
                            break;

                        case EntityTypes.OTHER_NAMES:
                            searchItem = new OtherName(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.OTHER_NAMES1;
                            break;

                        case EntityTypes.ACCOUNT:
                            searchItem = new Account(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.ACCOUNT1;
                            break;

                        // All item kinds share the Item class and the ITEM_INVENTORY1 index;
                        // entity_type is still passed in, so the kinds remain distinguishable.
                        case EntityTypes.FIXED_ASSET_ITEM:
                        case EntityTypes.ITEM_ASSEMBLIES:
                        case EntityTypes.ITEM_GROUP:
                        case EntityTypes.ITEM_SALES_TAX_GROUP:
                        case EntityTypes.ITEM_INVENTORY:
                        case EntityTypes.ITEM_LIST:
                        case EntityTypes.ITEM_PAYMENT:
                        case EntityTypes.ITEM_SALES_TAX:
                        case EntityTypes.ITEM_SUBTOTAL:
                            searchItem = new Item(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.ITEM_INVENTORY1;
                            break;

                        case EntityTypes.PAYROLL_ITEM:
                            searchItem = new PayrollItem(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.PAYROLL_ITEM1;
                            break;

                        case EntityTypes.PRICE_LEVEL:
                            searchItem = new PriceLevel(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.PRICE_LEVEL1;
                            break;

                        case EntityTypes.TIME_ACTIVITY:
                            searchItem = new TimeActivity(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.TIME_ACTIVITY1;
                            break;

                        case EntityTypes.TODO_LIST:
                            searchItem = new ToDo(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.TODO_LIST1;
                            break;

                        case EntityTypes.SITE:
                            searchItem = new Site(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.SITE1;
                            break;

                        case EntityTypes.ITEM_SITE:
                            searchItem = new ItemSite(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.ITEM_SITE1;
                            break;

                        case EntityTypes.INVOICE:
                            searchItem = new Invoice(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.INVOICE1;
                            break;

                        case EntityTypes.ESTIMATE:
                            searchItem = new Estimate(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.ESTIMATE1;
                            break;

                        case EntityTypes.CHECK:
                            searchItem = new Check(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.CHECK1;
                            break;

                        case EntityTypes.DEPOSIT:
                            searchItem = new Deposit(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.DEPOSIT1;
                            break;

                        case EntityTypes.SALES_ORDER:
                            searchItem = new SalesOrder(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.SALES_ORDER1;
                            break;

                        case EntityTypes.SALES_RECEIPT:
                            searchItem = new SalesReceipt(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.SALES_RECEIPT1;
                            break;

                        case EntityTypes.PURCHASE_ORDER:
                            searchItem = new PurchaseOrder(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.PURCHASE_ORDER1;
                            break;

                        case EntityTypes.PAYMENT:
                            searchItem = new Payment(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.PAYMENT1;
                            break;

                        case EntityTypes.BILL:
                            searchItem = new Bill(entity_id,entity_type,transactionDate,searchString);
                            searchItem.Index = EntityIndex.BILL1;
                            break;

                        case EntityTypes.BILL_CCARD:
                            searchItem = new BillCCard(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.BILL_CCARD1;
                            break;

                        case EntityTypes.BILL_CREDITS:
                            searchItem = new BillCredit(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.BILL_CREDITS1;
                            break;

                        case EntityTypes.BILL_PAYMENTS:
                            searchItem = new BillPayment(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.BILL_PAYMENTS1;
                            break;

                        case EntityTypes.SALES_TAX_PAYMENTS:
                            searchItem = new SalesTaxPayment(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.SALES_TAX_PAYMENTS1;
                            break;

                        case EntityTypes.ITEM_RECEIPTS:
                            searchItem = new ItemReceipts(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.ITEM_RECEIPTS1;
                            break;

                        case EntityTypes.CREDIT_CARDCHARGE:
                            searchItem = new CreditCardCharge(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.CREDIT_CARDCHARGE1;
                            break;

                        case EntityTypes.CCARD_CREDITS:
                            searchItem = new CCardCredit(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.CCARD_CREDITS1;
                            break;

                        case EntityTypes.CCARD_REFUND:
                            searchItem = new CCardRefund(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.CCARD_REFUND1;
                            break;

                        case EntityTypes.CREDIT_MEMO:
                            searchItem = new CreditMemo(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.CREDIT_MEMO1;
                            break;

                        case EntityTypes.JOURNAL_ENTRY:
                            searchItem = new JournalEntry(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.JOURNAL_ENTRY1;
                            break;

                        case EntityTypes.BUILD_ASSEMBLY:
                            searchItem = new BuildAssembly(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.BUILD_ASSEMBLY1;
                            break;

                        case EntityTypes.INVENTORY_ADJUSTMENT:
                            searchItem = new InventoryAdjustment(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.INVENTORY_ADJUSTMENT1;
                            break;

                        case EntityTypes.STATEMENT_CHARGE:
                            searchItem = new StatementCharge(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.STATEMENT_CHARGE1;
                            break;

                        case EntityTypes.TRANSFERS:
                            searchItem = new Transfer(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.TRANSFERS1;
                            break;

                        case EntityTypes.INVENTORY_TRANSFER:
                            searchItem = new InventoryTransfer(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.INVENTORY_TRANSFER1;
                            break;

                        case EntityTypes.PAYCHECK:
                            searchItem = new PayCheck(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.PAYCHECK1;
                            break;

                        case EntityTypes.PAYROLL_LIABILITY_CHECK:
                            searchItem = new PayrollLiabilityCheck(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.PAYROLL_LIABILITY_CHECK1;
                            break;

                        case EntityTypes.LIABILITY_ADJUSTMENT:
                            searchItem = new LiabilityAdjustment(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.LIABILITY_ADJUSTMENT1;
                            break;

                        case EntityTypes.YTD_ADJUSTMENT:
                            searchItem = new YTDAdjustment(entity_id, entity_type, transactionDate, searchString);
                            searchItem.Index = EntityIndex.YTD_ADJUSTMENT1;
                            break;

                        // SUPERCHECK, SUSPENSEPAYCHECK and ATTACHED_DOC get no Index assignment in
                        // this method.
                        case EntityTypes.SUPERCHECK:
                            searchItem = new SuperCheck(entity_id, entity_type, transactionDate, searchString);
                            break;


                        case EntityTypes.SUSPENSEPAYCHECK:
                            searchItem = new SuspensePayCheck(entity_id, entity_type, transactionDate, searchString);

                            break;

                        // Attached documents take the whole search_data string rather than the
                        // split fields.
                        case EntityTypes.ATTACHED_DOC:
                            searchItem = new AttachedDoc(entity_id, entity_type, transactionDate, search_data);
                            break;
                        default:
                            throw new NotSupportedException("Unknown entity type: " + entity_type);
                    }

                    // Once a row is kept, its flag is stored under its type and id, overwriting
                    // any earlier flag, so the next row for the same entity is judged by the
                    // latest kept row.
                    if (searchResultList != null)
                    {
                        searchResultList.Add(searchItem);
                        if (processedEntityDictionary.ContainsKey(entity_type))
                        {
                            processedEntityDictionary[entity_type][entity_id] = isTransactionEntity;
                        }
                        else
                        {
                            processedEntityDictionary[entity_type] = new Dictionary<int, bool>();
                            processedEntityDictionary[entity_type][entity_id] = isTransactionEntity;
                        }
                    }
                }
            }

            return searchResultList;
            }


        /// <summary>
        /// Builds the SQL condition text that SearchUsingKeywords receives. Conditions are appended
        /// in a fixed order: parsed keyword query, entity-type list, lower date bound, upper date
        /// bound, then amount. moreFilterstoBeAdded records whether anything has been written yet,
        /// so the first condition gets no prefix and each later one is prefixed with " and ". An
        /// invalid keyword query, date or amount throws instead of returning a partial clause.
        /// </summary>
        private static String PrepareWhereClause(String keywords, List<EntityTypes> filters,
                                        String fromDate,
                                        String toDate,
                                        AdvancePanelData.AmountFilterOptions amountFilterOptions,
                                        String amountString)
        {


            StringBuilder whereClause = new StringBuilder(" where ");
         
            bool noKeywords            = false;
            bool moreFilterstoBeAdded  = false;
           

            if (String.IsNullOrEmpty(keywords))
            {
                noKeywords = true;
            }

            if (!noKeywords)
            {
                // The keyword text is converted by SearchQueryParser; an invalid result throws, so
                // no search is run with it.
                SearchQueryParserResult searchParserResult = SearchQueryParser.GetQuery(keywords);
                if (!searchParserResult.IsValid)
                {
                    throw new NotImplementedException("Invalid query : " + keywords);
                }
    
                whereClause.Append(searchParserResult.Query);
                // From here on, every later condition is joined with " and ".
                moreFilterstoBeAdded = true;
            }
    
            // A type condition is added only for a partial selection: an empty list, or one with
            // as many entries as EntityTypes has values, adds none, so every type can match.
            if ((filters.Count != Enum.GetValues(typeof(EntityTypes)).Length) && (filters.Count != 0))
            {
                StringBuilder filterbuilder = new StringBuilder();
                if (!moreFilterstoBeAdded)
                {
                    filterbuilder.Append(" entity_type in (");
                    moreFilterstoBeAdded = true;
                }
                else
                {
                    filterbuilder.Append(" and entity_type in (");
                }
    
                // Writes the numeric enum values with commas between them: filters whose values
                // are a and b give " entity_type in (a,b)", and the counter keeps a comma off the
                // last value.
                int counter = 0;
                foreach (EntityTypes  item in filters)
                {
                    filterbuilder.Append((int)item);
                    if (counter < filters.Count - 1)
                    {
                        filterbuilder.Append(",");
                    }
                    counter++;
                }
                filterbuilder.Append(")");
                whereClause.Append(filterbuilder.ToString());
            }
            

            // A date must be exactly eight digits in year, month, day order under en-US rules; a
            // string that fails throws FormatException, while null or empty adds no lower bound.
            if (! String.IsNullOrEmpty(fromDate))
            {
                //Allowed format = YYYYMMDD
                DateTime t;
                bool isValidDate = DateTime.TryParseExact(fromDate,
                                                    "yyyyMMdd",
                                                    enUS, DateTimeStyles.None, out t  );

                if (isValidDate)
                {
                    if (! moreFilterstoBeAdded )
                    {
                        whereClause.Append(" transaction_date >= convert(date, '");
                        moreFilterstoBeAdded = true;
                    }
                    else
                    {
                        whereClause.Append(" and transaction_date >= convert(date, '");
                    }
                    // The validated input string itself, not the parsed DateTime, is written into
                    // the clause, quoted, with the convert style code after it.
                    whereClause.Append(fromDate + "',"+SYBASE_DATE_FORMAT + ")");
                                
                }
                else
                {
                    throw new FormatException("From Date not in the correct format: " + fromDate);
                }
            }
           
            // Same validation as the from date, but this bound is strict: rows dated on the to
            // date itself do not match, while rows on the from date do.
            if (!String.IsNullOrEmpty(toDate))
            {
                //Allowed format = YYYYMMDD
                DateTime t;
                bool isValidToDate = DateTime.TryParseExact(toDate,
                                                    "yyyyMMdd",
                                                    enUS, DateTimeStyles.None, out t);

                if (isValidToDate)
                {
                    if (! moreFilterstoBeAdded  )
                    {
                        whereClause.Append(" transaction_date < convert(date, '");
                        moreFilterstoBeAdded = true;
                    }
                    else
                    {
                        whereClause.Append(" and transaction_date < convert(date, '");
                    }
                    whereClause.Append(toDate + "'," + SYBASE_DATE_FORMAT + ")");
                }
                else
                {
                    throw new FormatException("To Date not in the correct format: " + toDate);
                }
            }

  
            // An empty amount adds no condition, as an empty date adds none.
            if (amountFilterOptions != AdvancePanelData.AmountFilterOptions.NOAMTFILTER && !String.IsNullOrEmpty(amountString))
            {
                // The column name and connector come first, then the comparison operator from the
                // switch, then the parsed number.
                if (! moreFilterstoBeAdded )
                {
                    whereClause.Append(" amount_amt ");
                    moreFilterstoBeAdded = true;
                }
                else
                {
                    whereClause.Append(" and amount_amt ");
                }
                
                switch (amountFilterOptions)
                {
                    case AdvancePanelData.AmountFilterOptions.EQUALAMTFILTER:
                        whereClause.Append(" = ");
                        break;
                    case AdvancePanelData.AmountFilterOptions.GREATERAMTFILTER: 
                        whereClause.Append(" > " );
                        break;
                    case AdvancePanelData.AmountFilterOptions.LESSAMTFILTER:
                        whereClause.Append(" < " );
                        break;
                }

                decimal amount;
                // NumberStyles.Number with en-US accepts a sign, thousands separators and a
                // decimal point, so "1,234.50" parses to 1234.50 and is written back as "1234.50",
                // leaving a plain number in the SQL text. If parsing fails, the exception discards
                // the partly built clause.
                if (Decimal.TryParse(amountString, NumberStyles.Number, enUS, out amount))
                {
                    whereClause.Append(amount.ToString(enUS));
                }
                else
                {
                    throw new FormatException("Amount not in the correct format: " + amountString);
                }
            }

            return whereClause.ToString();
        }

        /// <summary>
        /// Disposes the connection of the shared database interface and does nothing if the field
        /// is null.
        /// </summary>
        public static void CloseDBConnection()
        {
            if (searchDbInterface != null)
            {
                searchDbInterface.DisposeDBConnection();
            }
        }
    }
}
