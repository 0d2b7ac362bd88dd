/*
 * Supplies two multi-value converters that turn bound values into a bool, and the application
 * entry point. Each converter reads its inputs by position and casts them directly, so bindings
 * must pass them in the expected order and types. ConvertBack throws in both, so they only work in
 * one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ObdaNix;

namespace ImageConverter
{
    /// <summary>
    /// True only when the first value is set and the second value is zero
    /// </summary>
    public sealed class StateFlagConverter : IMultiValueConverter
    {
        public StateFlagConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] must be a boxed bool and values[1] a boxed int; any other value, including
            // null, makes the cast throw.
            if ((bool)values[0])
            {
                if ((int)values[1] == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Decides from the enabled state, the image type and the result text whether a control is active
    /// </summary>
    internal sealed class ThresholdStatusConverter : IMultiValueConverter
    {
        public ThresholdStatusConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool isEnabled = (bool)values[0];
            int imageType = (int)values[1];
            string resultText = (string)values[2];
            if (isEnabled)
            {
                // While enabled, types 0 and Compare_Left pass whatever the text is, but Left and
                // Right pass only when the text equals that exact string. For example, Right with
                // any other text gives false.
                if ((resultText == "System.Byte[]" && imageType == (int)ImageType.Right) || (resultText == "System.Byte[]" && imageType == (int)ImageType.Left || (imageType == 0 || imageType == (int)ImageType.Compare_Left)))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }

    public sealed class App : Application
    {
        public App()
        {
        }

        /// <summary>
        /// WPF needs the thread that creates its windows to be single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            new App().Run(new MainWindow());
        }
    }
}
