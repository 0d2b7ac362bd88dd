/*
 * Maps an integer to one of four colours by its band: up to 25, 26 to 50, 51 to 75, and above 75.
 * It returns a Color value rather than a brush, so the bound property must accept a Color.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace ImageConverter
{
    /// <summary>
    /// Picks a colour for a number by the range it falls in
    /// </summary>
    sealed internal class RangeLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int number = (int)value;
            if (number <= 25)
            {
                return ColorConverter.ConvertFromString("#FF2E8B57");
            }
            // The bands meet without gaps, so 25 takes the first colour and 26 the second, while
            // 50 stays here and 51 moves to the next band.
            if (number <= 50 && number > 25)
            {
                return ColorConverter.ConvertFromString("#FF9ACD32");
            }
            if (number <= 75 && number >= 51)
            {
                return ColorConverter.ConvertFromString("#FFFFA500");
            }
            if (number > 75)
            {
                return ColorConverter.ConvertFromString("#FFB22222");
            }
            return ColorConverter.ConvertFromString("#FF808080");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
