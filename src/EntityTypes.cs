namespace QBSearchUI
{
    /// <summary>
    /// The kind of a record, as the number the database stores in entity_type. Names and lists
    /// are numbered up to 20, so GetDataSearchResults keeps every row of them; transactions are
    /// numbered above 20, in the order of their nodes in the panel's tree, so that hits sorted by
    /// kind put the nodes back in that order. No value reaches 1001, which is a command code.
    /// </summary>
    public enum EntityTypes
    {
        CUSTOMER = 1,
        VENDOR,
        EMPLOYEE,
        ACCOUNT,
        ITEM_ASSEMBLIES,
        ITEM_GROUP,
        ITEM_INVENTORY,
        ITEM_LIST,
        ITEM_PAYMENT,
        ITEM_SALES_TAX,
        ITEM_SALES_TAX_GROUP,
        ITEM_SUBTOTAL,
        FIXED_ASSET_ITEM,
        ITEM_SITE,
        SITE,
        PAYROLL_ITEM,
        PRICE_LEVEL,
        TIME_ACTIVITY,
        TODO_LIST,
        OTHER_NAMES = 20,

        BILL = 21,
        BILL_CCARD,
        BILL_CREDITS,
        BILL_PAYMENTS,
        BUILD_ASSEMBLY,
        CHECK,
        CCARD_CREDITS,
        CCARD_REFUND,
        CREDIT_CARDCHARGE,
        CREDIT_MEMO,
        DEPOSIT,
        ESTIMATE,
        INVENTORY_ADJUSTMENT,
        INVENTORY_TRANSFER,
        INVOICE,
        ITEM_RECEIPTS,
        JOURNAL_ENTRY,
        LIABILITY_ADJUSTMENT,
        PAYCHECK,
        PAYROLL_LIABILITY_CHECK,
        PAYMENT,
        PURCHASE_ORDER,
        SALES_ORDER,
        SALES_RECEIPT,
        STATEMENT_CHARGE,
        TRANSFERS,
        YTD_ADJUSTMENT,
        SALES_TAX_PAYMENTS,
        SUPERCHECK,
        SUSPENSEPAYCHECK,

        // Not rows of the main search: menu commands come from the host, attached documents from
        // their own search.
        MENU_ITEM,
        ATTACHED_DOC,
        LEADS
    }

    /// <summary>
    /// The index that GetDataSearchResults gives each hit by its kind.
    /// </summary>
    public enum EntityIndex
    {
        CUSTOMER1,
        VENDOR1,
        EMPLOYEE1,
        OTHER_NAMES1,
        ACCOUNT1,
        ITEM_INVENTORY1,
        PAYROLL_ITEM1,
        PRICE_LEVEL1,
        TIME_ACTIVITY1,
        TODO_LIST1,
        SITE1,
        ITEM_SITE1,
        INVOICE1,
        ESTIMATE1,
        CHECK1,
        DEPOSIT1,
        SALES_ORDER1,
        SALES_RECEIPT1,
        PURCHASE_ORDER1,
        PAYMENT1,
        BILL1,
        BILL_CCARD1,
        BILL_CREDITS1,
        BILL_PAYMENTS1,
        SALES_TAX_PAYMENTS1,
        ITEM_RECEIPTS1,
        CREDIT_CARDCHARGE1,
        CCARD_CREDITS1,
        CCARD_REFUND1,
        CREDIT_MEMO1,
        JOURNAL_ENTRY1,
        BUILD_ASSEMBLY1,
        INVENTORY_ADJUSTMENT1,
        STATEMENT_CHARGE1,
        TRANSFERS1,
        INVENTORY_TRANSFER1,
        PAYCHECK1,
        PAYROLL_LIABILITY_CHECK1,
        LIABILITY_ADJUSTMENT1,
        YTD_ADJUSTMENT1
    }
}
