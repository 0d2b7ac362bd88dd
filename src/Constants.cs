namespace ImageConverter
{
    /// <summary>
    /// Numbers and codes used by the main window
    /// </summary>
    internal static class Constants
    {
        public enum Source { Nil, File, Folder }

        public enum Output { Nil, File, Folder }

        public enum ImageProcessed { Zero }

        public enum Nos { Zero, One }

        public enum ReceptacleDefaults { Zero }

        public enum Pixels { Fiddy = 50 }

        public enum AboutAndInstWindowSizes { Width = 600, Height = 450, MinWidth = 300, MinHeight = 200 }

        // Failures are below zero and passes above it, so a caller compares the result with
        // Nos.Zero.
        public enum Verification { Failed1 = -1, Failed2 = -2, Failed3 = -3, Failed4 = -4, Failed5 = -5, Failed6 = -6, Failed7 = -7, Fullfilled = 1, Fullfilled2 = 2, Fullfilled3 = 3 }

        public enum FileChecks { IsSameFile2 = 4 }

        /// <summary>
        /// Extensions of the output formats, and of the images a folder source is searched for
        /// </summary>
        public static class MyMimes
        {
            public const string jpgMime = ".jpg";
            public const string pngMime = ".png";
            public static readonly string[] imageMimes = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };
        }
    }
}
