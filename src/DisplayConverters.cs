/*
 * Turns bound values into display text, with the converter parameter choosing the rule. Date
 * strings become current-culture short dates, an Invoice or Bill becomes one of two hex strings by
 * due date and paid flag, and a non-empty value becomes the currency code from
 * QBDataRetrieverProxy. Unmatched parameters, failed parses and exceptions end in "Nil".
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Data;

namespace QBSearchUI
{
	/// <summary>
	/// Converts Date from yyyyMMdd format to culturecorrect
	/// </summary>

	public class DisplayConverters : IValueConverter
	{

		#region IValueConverter Members

		/// <summary>
		/// Branches are separate ifs, so an empty value falls through to the later tests and then
		/// to "Nil". A null parameter or value throws into the catch.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				if (parameter.ToString().Equals("TransactionDate"))
				{
					string[] dt;
					string transDt = value.ToString();
					if (transDt.Length > 0)
					{
						// Only the text before the first space is parsed, which drops any time
						// part.
						dt = transDt.Split(' ');
						DateTime dtime = DateTime.Parse(dt[0]);
						return dtime.ToShortDateString();
					}
				}
				if (parameter.ToString().Equals("Date"))
				{
					string datefrom;
					datefrom = value.ToString();
					if (datefrom.Length > 0)
					{
						DateTime dttime;
						dttime = DateTime.ParseExact(datefrom, "yyyyMMdd", System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat);
						return dttime.ToShortDateString();
					}
				}
				if (parameter.ToString().Equals("DateColor"))
				{
					if (value is Invoice)
					{
						Invoice iv = (Invoice)value;
						string strDueDt = iv.DueDate.ToString();

						DateTime dtDueDt;
						if (strDueDt.Length > 0 && DateTime.TryParseExact(strDueDt, "yyyyMMdd", System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AssumeLocal, out dtDueDt))
						{
							// CompareTo below 1 means due at or before now. An unpaid record that
							// is due (IsPaid "0") gets #ec431c, and any other parsed record gets
							// #555555. A due date that fails to parse falls through to "Nil".
							if (dtDueDt.CompareTo(System.DateTime.Now) < 1 && iv.IsPaid.Equals("0"))
							{
								return "#ec431c";
							}
							else
							{
								return "#555555";
							}
						}
					}
					else if (value is Bill)
					{
						Bill bill = (Bill)value;
						string strDueDt = bill.DueDate.ToString();

						DateTime dtDueDt;
						if (strDueDt.Length > 0 && DateTime.TryParseExact(strDueDt, "yyyyMMdd", System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat, System.Globalization.DateTimeStyles.AssumeLocal, out dtDueDt))
						{
							if (dtDueDt.CompareTo(System.DateTime.Now) < 1 && bill.IsPaid.Equals("0"))
							{
								return "#ec431c";
							}
							else
							{
								return "#555555";
							}
						}
					}
				}

				if (parameter.ToString().Equals("CurrencyCode"))
				{
					if (!String.IsNullOrEmpty(value.ToString()))
					{
						string currcode;
						// The bound value only gates this branch; the code returned comes from the
						// proxy, not from the value.
						QBDataRetrieverProxy.GetCurrencyCode(out currcode);
						return currcode;
					}
					else
					{
						return string.Empty;
					}

				}
			}
			catch (Exception ex)
			{
				Logger.Log(ex);
			}
			return ("Nil");
		}


		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
