/*
 * Shows an element only when its bound value has text: null or an empty ToString result gives
 * Collapsed, anything else Visible; ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QBSearchUI
{
	public class VisibleIfContentPresentConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				if (value == null || String.IsNullOrEmpty(value.ToString()))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			catch (Exception ex)
			{
				// A ToString that throws is logged and the element is shown.
				Logger.Log(ex);
			}
			return System.Windows.Visibility.Visible;

		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
