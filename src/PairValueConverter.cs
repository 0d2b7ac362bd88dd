using System;
using System.Windows.Data;
using System.Globalization;
using ObdaNix;

namespace ImageConverter
{
    /// <summary>
    /// Change string to Int and formats it to a displayable in settings window
    /// </summary>
    sealed internal class PairValueConverter : IMultiValueConverter
    {
    public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Both bound values must be boxed ints; null or other types throw on the cast.
            int count = (int)values[0];
            int total = (int)values[1];
            // The text is built before formatting, so 3 and 10 give "3 of 10" and the culture has
            // no effect.
            return string.Format(Globals.Current_Culture, count + " of " + total);            
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
