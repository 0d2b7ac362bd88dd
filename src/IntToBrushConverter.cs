using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using ObdaNix;

namespace ImageConverter
{
    /// <summary>
    /// Outlines the highlighting the images inside the image scrollviewer;
    /// Highlights the selected image
    /// </summary>
    sealed internal class IntToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the bound value is null or not a boxed int.
            int imageType = (int)value; 
            if (imageType == (int)ImageType.Compare_Left)
            {
                // The compare-left type gets the highlight brush.
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF3399FF"));
            }
            else
            {
                // Every other type gets no highlight.
                return Brushes.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
