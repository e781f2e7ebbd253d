/*
 * Turns an EntityTypes value into the label shown to users: a fixed set of types get hand-written
 * names such as "Supplier" or "Cheque", and every other type falls back to its enum name.
 */
using System;

namespace QBSearchUI
{
    public static class EntityType
    {
        public static String AsText(EntityTypes Filter) 
        {
          switch (Filter)
            {
            case EntityTypes.VENDOR:
            return "Supplier";
            case EntityTypes.ITEM_SALES_TAX:
            return "Item VAT";
            case EntityTypes.CREDIT_MEMO:
            return "Credit Note";
            case EntityTypes.CHECK:
            return "Cheque";
            case EntityTypes.ITEM_SALES_TAX_GROUP:
            return "Item VAT Group";
            case EntityTypes.ITEM_INVENTORY:
            return "Item Stock";
            case EntityTypes.INVENTORY_ADJUSTMENT:
            return "Stock Adjustment";
            case EntityTypes.SALES_TAX_PAYMENTS:
            return "VAT Payments";
            case EntityTypes.PAYROLL_LIABILITY_CHECK:
            return "Payroll Liability Cheque";
            case EntityTypes.PAYCHECK:
            return "Payroll Payment";
            case EntityTypes.SUPERCHECK:
            return "Payroll Cheque";
            case EntityTypes.SUSPENSEPAYCHECK:
            return "BACS/Giro Payment";
            default:
                // Fallback example: BILL_PAYMENTS becomes "bill payments", lower case with spaces
                // in place of underscores.
                return Filter.ToString().Replace("_", " ").ToLower();
            }
        }
       
        
    }
}
