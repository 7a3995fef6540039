/*
 * A one-way WPF binding converter that shows a DateTime as a short date string.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SonicStudioMB
{
	[ValueConversion(typeof(DateTime), typeof(String))]
	public class DateConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value must be a boxed DateTime; null or any other type throws
			// InvalidCastException.
			DateTime date = (DateTime) value;
			// The "d" format uses the thread's current culture, not the culture argument.
			string result = date.ToString("d");
			return result;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Returning UnsetValue means the binding writes nothing back to its source.
			return DependencyProperty.UnsetValue;
		}

		#endregion
	}
}
