using System;
using System.Globalization;

namespace ObdaNix
{
    /// <summary>
    /// Values shared by the views and converters
    /// </summary>
    public static class Globals
    {
        // Readme.db and Messages.db are copied beside the built program.
        public static readonly string Readme_Folder = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly CultureInfo Current_Culture = CultureInfo.CurrentCulture;
    }

    /// <summary>
    /// The kind of an image; 0 stands for none of them
    /// </summary>
    public enum ImageType
    {
        Left = 1,
        Right = 2,
        Compare_Left = 3
    }
}
