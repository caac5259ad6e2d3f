/*
 * Scales a rating for a binding: Convert divides positive values by five and ConvertBack
 * multiplies them by five, so 4 becomes 0.8 and 0.8 turns back into 4.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MediaOwl.Common.Converters
{
    public class FiveStarRatingConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var rating = System.Convert.ToDouble(value);

            // Zero and negative ratings pass through unchanged.
            if(rating > 0)
                return rating / 5;
            return rating;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var rating = System.Convert.ToDouble(value);

            if (rating > 0)
                return rating*5;
            return rating;
        }
    }
}
