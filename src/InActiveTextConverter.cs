/*
 * Decides whether a search row's inactive marker is shown. It returns Visibility.Visible only when
 * the item has one of the listed entity types and its IsHidden flag is true. Convert reads the
 * Type tag through SearchItem, casts to the concrete class for that tag and checks IsHidden. Every
 * other outcome, including logged exceptions, yields Visibility.Collapsed, and ConvertBack throws,
 * so the converter serves one-way bindings only.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Windows;

namespace QBSearchUI
{
    public class InActiveTextConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Unlike the address converter, the tests here are separate if statements, not an else-if
        /// chain. A matching tag whose item is not hidden falls through to the remaining tests and,
        /// with no further match, to Collapsed.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Each test re-casts value. A null value, or one not derived from SearchItem,
                // throws here and the row gets Collapsed instead of an error.
                if (((SearchItem)value).Type == EntityTypes.CUSTOMER)
                {
                    Customer customer = (Customer)value;
                    if (customer.IsHidden)
                    {
                        return Visibility.Visible;
                    }

                }
                if (((SearchItem)value).Type == EntityTypes.VENDOR)
                {
                    Vendor vendor = (Vendor)value;
                    if (vendor.IsHidden)
                    {
                        return Visibility.Visible;
                    }

                }
                if (((SearchItem)value).Type == EntityTypes.EMPLOYEE)
                {
                    Employee employee = (Employee)value;
                    if (employee.IsHidden)
                    {
                        return Visibility.Visible;
                    }

                }
                if (((SearchItem)value).Type == EntityTypes.ACCOUNT)
                {
                    Account account = (Account)value;
                    if (account.IsHidden)
                    {
                        return Visibility.Visible;
                    }

                }
                if (((SearchItem)value).Type == EntityTypes.OTHER_NAMES)
                {
                 OtherName othername = (OtherName)value;
                    if (othername.IsHidden)
                    {
                        return Visibility.Visible;
                    }

                }
                if (((SearchItem)value).Type == EntityTypes.PAYROLL_ITEM)
                {
                    PayrollItem payrollitem = (PayrollItem)value;
                    if (payrollitem.IsHidden)
                    {
                        return Visibility.Visible;
                    }

                }
                if (((SearchItem)value).Type == EntityTypes.TODO_LIST)
                {
                    ToDo todolist = (ToDo)value;
                    if (todolist.IsHidden)
                    {
                        return Visibility.Visible;
                    }
                }
                if (((SearchItem)value).Type == EntityTypes.SITE)
                {
                    Site site = (Site)value;
                    if (site.IsHidden)
                    {
                        return Visibility.Visible;
                    }
                }
                if (((SearchItem)value).Type == EntityTypes.ITEM_SITE)
                {
                    ItemSite itemSite = (ItemSite)value;
                    if (itemSite.IsHidden)
                    {
                        return Visibility.Visible;
                    }
                }
                if (((SearchItem)value).Type == EntityTypes.PRICE_LEVEL)
                {
                    PriceLevel priceLevel = (PriceLevel)value;
                    if (priceLevel.IsHidden)
                    {
                        return Visibility.Visible;
                    }
                }
                // Nine tags share the Item cast, so each of these objects must be an Item or
                // derived from it. FIXED_ASSET_ITEM is included alongside the ITEM_ tags.
                if (((SearchItem)value).Type == EntityTypes.ITEM_ASSEMBLIES ||
                    ((SearchItem)value).Type == EntityTypes.ITEM_GROUP ||
                    ((SearchItem)value).Type == EntityTypes.ITEM_INVENTORY ||
                    ((SearchItem)value).Type == EntityTypes.ITEM_LIST ||
                    ((SearchItem)value).Type == EntityTypes.ITEM_PAYMENT ||
                    ((SearchItem)value).Type == EntityTypes.ITEM_SALES_TAX ||
                    ((SearchItem)value).Type == EntityTypes.ITEM_SALES_TAX_GROUP ||
                    ((SearchItem)value).Type == EntityTypes.FIXED_ASSET_ITEM ||
                    ((SearchItem)value).Type == EntityTypes.ITEM_SUBTOTAL)
                {
                    Item item = (Item)value;
                    if (item.IsHidden)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so a bad cast hides the marker instead of breaking the
                // binding.
                Logger.Log(ex);
            }
            // Collapsed rather than Hidden, so the marker takes no layout space when it is not
            // shown.
            return Visibility.Collapsed;

        }

        /// <summary>
        /// Throws NotImplementedException, uncaught, if a binding ever writes a value back.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
