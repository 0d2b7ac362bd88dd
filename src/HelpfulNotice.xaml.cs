using System.Windows.Controls;
using IoPath = System.IO.Path;
using System.IO;
using System.IO.Compression;
using System.Windows;
using ObdaNix;

namespace ImageConverter
{
    /// <summary>
    /// Interaction logic for HelpfulNotice.xaml 
    /// </summary>
    public sealed partial class RtfDocumentView : UserControl
    {
        /// <summary>
        /// Loads the message/warning data into the text box
        /// </summary>
        public RtfDocumentView()
        {
            this.InitializeComponent();

            // The file is read whole into memory and loaded as RTF despite its extension; a
            // missing file throws here and the control cannot be constructed.
            string FullTextFileName = IoPath.Combine(Globals.Readme_Folder, "Messages.db");            
            MemoryStream stream = new MemoryStream(File.ReadAllBytes(FullTextFileName));

            // Loading into the selection replaces the box's empty initial content with the
            // document.
            ContentBox.Selection.Load(stream, DataFormats.Rtf);
        }
    }
}
