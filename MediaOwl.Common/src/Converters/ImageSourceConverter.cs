/*
 * Turns a bound address string into a BitmapImage and, going back, a BitmapImage into its address
 * string; a null value gives null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace MediaOwl.Common.Converters
{
    public class ImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            // Any text starting with "http", https included, is read as an absolute URI;
            // everything else is read as relative.
            Uri uri = value.ToString().StartsWith("http") ? new Uri(value.ToString(), UriKind.Absolute) : new Uri(value.ToString(), UriKind.Relative);

            return new BitmapImage(uri);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is BitmapImage) return ((BitmapImage)value).UriSource.ToString();
            return null;
        }
    }
}
