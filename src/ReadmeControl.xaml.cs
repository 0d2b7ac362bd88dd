using System.Windows.Controls;
using IoPath = System.IO.Path;
using System.IO;
using System.Windows;
using ObdaNix;

namespace ImageConverter
{
    /// <summary>
    /// Interaction logic for ReadmeControl.xaml
    /// </summary>
    public sealed partial class RtfNoteView : UserControl
    {
        /// <summary>
        /// Loads the readme data into the text box
        /// </summary>
        public RtfNoteView()
        {
            this.InitializeComponent();

            // Same pattern as the messages view: a missing or unreadable file throws from the
            // constructor.
            string FullTextFileName = IoPath.Combine(Globals.Readme_Folder, "Readme.db");
            MemoryStream stream = new MemoryStream(File.ReadAllBytes(FullTextFileName));

            // The stream must hold RTF, otherwise loading fails.
            ContentBox.Selection.Load(stream, DataFormats.Rtf);
        }
    }
}
