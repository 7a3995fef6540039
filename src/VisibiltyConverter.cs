/*
 * A one-way converter that maps true to Visible and false to Collapsed, so a hidden element also
 * gives up its layout space.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SonicStudioMB
{
	[ValueConversion(typeof(bool), typeof(Visibility))]
	public class VisibiltyConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null or non-bool value throws InvalidCastException.
			bool visible = (bool)value;
			if (visible)
			{
				return Visibility.Visible;
			}
			else
			{
				return Visibility.Collapsed;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Returning UnsetValue means the binding writes nothing back to its source.
			return DependencyProperty.UnsetValue;
		}

		#endregion
	}
}
