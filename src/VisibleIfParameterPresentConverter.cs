/*
 * Two one-way multi-value converters that inspect only the first bound value. One shows the
 * element when that value is non-null with non-empty text; the other shows it exactly when the
 * value is null or empty. Later values and the parameter are ignored.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace QBSearchUI
{
	public class VisibleIfParameterPresentConverter : IMultiValueConverter
	{
		#region IMultiValueConverter Members
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				if (values[0] == null || String.IsNullOrEmpty(values[0].ToString()))
				{
					return Visibility.Collapsed;
				}
			}
			catch (Exception ex)
			{
				// If values is empty, the index throws. The catch leads to Visible here and to
				// Collapsed in the converter below, so a failure counts as content present in
				// both.
				Logger.Log(ex);
			}
			return Visibility.Visible;
		}
		public object[] ConvertBack(object values, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion
	}

	public class VisibleIfParameterNotPresentConverter : IMultiValueConverter
	{
		#region IMultiValueConverter Members
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				if (values[0] == null || String.IsNullOrEmpty(values[0].ToString()))
				{
					return Visibility.Visible;
				}
			}
			catch (Exception ex)
			{
				Logger.Log(ex);
			}
			return Visibility.Collapsed;
		}
		public object[] ConvertBack(object values, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
