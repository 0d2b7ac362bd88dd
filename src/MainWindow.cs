/*
 * Collects image conversion settings in a window, runs the conversion on a BackgroundWorker and
 * reports how the run ended. The source pickers set sourceType to File or Folder and the
 * destination picker sets outputType to File or Folder; VerifyFieldsNotEmpty checks these pairs
 * before a run may start. buttonConvert_Click reads the controls on the UI thread, packs them into
 * an object array and starts the worker. myWorker_DoWork unpacks that array into
 * ConversionOptions, builds a ConversionContext holding JPEG or PNG encoder settings, and converts
 * each file in parallel. myWorker_RunWorkerCompleted turns the result string into a dialog,
 * restores the UI and writes the log; the static isWorking flag lets the convert button also act
 * as the stop button.
 */
namespace ImageConverter
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Drawing.Imaging;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System;
    using System.Text;

    public sealed partial class MainWindow : Window
    {
        #region #fields
        /// <summary>
        /// Filled by the file picker, or by enumerating the folder when Convert is clicked, and
        /// then walked by Parallel.ForEach in myWorker_DoWork.
        /// </summary>
        private List<string> sourceFiles;                                                                       // List containing source image file paths
        /// <summary>
        /// Holds a Constants.Source value, Nil until the user picks a source; buttonDest_Click and
        /// VerifyFieldsNotEmpty branch on it.
        /// </summary>
        private int sourceType;
        /// <summary>
        /// Overlay views that are added to mainGrid while their toggle is checked and removed when
        /// it is unchecked.
        /// </summary>
        private RtfNoteView instForm;
        private RtfDocumentView aboutForm;
        /// <summary>
        /// Both paths are compared as plain strings, in buttonSourceFolder_Click and in
        /// VerifyFieldsNotEmpty; destFilePath is also the folder that RecordLog_New opens after a
        /// run.
        /// </summary>
        private string sourceFilePath = GlobalStrings.EmptyString, destFilePath = GlobalStrings.EmptyString;    // Paths of source and destination respectively
        /// <summary>
        /// Bound to progressBar.Value in the constructor, so changing its value moves the bar
        /// without touching the control directly.
        /// </summary>
        private static ObservableNumber progressCount;                                                          // Record progress of image conversion
        /// <summary>
        /// Holds a Constants.Output value, Nil until a destination is chosen.
        /// </summary>
        private int outputType;
        /// <summary>
        /// The number of files to convert. For a folder source it is set only when Convert is
        /// clicked. A value of one makes buttonDest_Click show a save-file dialog, and zero makes
        /// myWorker_DoWork skip conversion.
        /// </summary>
        private int imagesProcessedCount;
        /// <summary>
        /// Set only when a single file is chosen and the destination is picked as a file;
        /// VerifyFieldsNotEmpty compares it with that source file.
        /// </summary>
        private static string singleFilePath;                                                                   // Path to file chosen by the user
        private BackgroundWorker myWorker;
        /// <summary>
        /// Zero while idle and one while a run is going. buttonConvert_Click sets it, and both
        /// myWorker_RunWorkerCompleted and ConvertingState clear it.
        /// </summary>
        private static int isWorking;
        /// <summary>
        /// Collects error text during a run; RecordLog_New writes it to logFilePath and then
        /// replaces it with an empty builder.
        /// </summary>
        private static StringBuilder log;
        /// <summary>
        /// Built once in the constructor and deleted and rewritten by RecordLog_New after each run.
        /// </summary>
        private static string logFilePath;
        #endregion

        #region #MainWindow
        /// <summary>
        /// Prepares the selection state, binds the progress bar and wires the worker before the
        /// window is shown.
        /// </summary>
        public MainWindow()
        {
            isWorking = (int)Constants.Nos.Zero;
            // Creates the named controls, so the binding and the tooltip set below must come after
            // this call.
            InitializeComponent();
            sourceFiles = new List<string>(); // Stores the source image file paths
            log = new StringBuilder();
            // String.Concat inserts no directory separator, so the path is the application-data
            // folder path followed directly by Strings.LogFileName.
            logFilePath = String.Concat(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), Strings.LogFileName);
            /* Initializing variables */
            sourceType = (int)Constants.Source.Nil;        // Nothing
            outputType = (int)Constants.Output.Nil;
            progressCount = new ObservableNumber((int)Constants.ImageProcessed.Zero);
            /* initializing background worker */
            myWorker = new BackgroundWorker();
            // The progress bar follows the property of progressCount named by
            // Strings.ValueFieldName, so tasks advance the bar by updating that number.
            Binding bindProgress = new Binding();
            bindProgress.Source = progressCount;
            bindProgress.Path = new PropertyPath(Strings.ValueFieldName);
            BindingOperations.SetBinding(progressBar, ProgressBar.ValueProperty, bindProgress);
            // DoWork runs on a pool thread and RunWorkerCompleted runs back on the UI thread,
            // which is why only the completion handler touches controls.
            myWorker.DoWork += myWorker_DoWork;
            myWorker.RunWorkerCompleted += myWorker_RunWorkerCompleted;
            myWorker.WorkerReportsProgress = GlobalStrings.True;
            // Needed for the CancelAsync calls in buttonConvert_Click and Window_Closing; without
            // it BackgroundWorker throws InvalidOperationException on cancel.
            myWorker.WorkerSupportsCancellation = GlobalStrings.True;
            feedbackButton.ToolTip = "Send feedback";
        }
        #endregion

        #region #myWorker_RunWorkerCompleted
        /// <summary>
        /// Maps the string in e.Result to a dialog, then always restores the controls, writes the
        /// log and clears the busy flag, whatever the outcome.
        /// </summary>
        private void myWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result may only be read when the run was neither cancelled nor faulted, because
            // reading it in those cases throws, so this check must come first.
            if (!e.Cancelled && e.Error == null)
            {
                // A null result becomes an empty string here. myWorker_DoWork already turns such a
                // result into Strings.FNF, so it ends in the first branch.
                string err = Convert.ToString(e.Result);
                if (err == Strings.FNF)
                {
                    progressBar.Value = progressBar.Minimum;      // reset progress bar to zero
                    MessageBox.Show(Strings.Dialog9, Strings.FNF, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else if (err == Strings.InvOp)
                {
                    MessageBox.Show(Strings.Dialog11, Strings.Oops, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                }
                // The done code shows no dialog; the destination folder is opened below.
                else if (err != Strings.DoneCode)
                {
                    MessageBox.Show(Strings.Dialog24, Strings.Error, MessageBoxButton.OKCancel, MessageBoxImage.Error);
                }
            }

            else if (e.Cancelled)           // background worker was cancelled
            {
                MessageBox.Show(this, Strings.Dialog2, Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            else                            // background worker returned an error
            {
                MessageBox.Show(this, "Oops! Something went wrong there", Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // This runs after every branch, so the UI is unlocked even after an error or a cancel.
            ConvertingState();
            RecordLog_New();
            isWorking = (int)Constants.Nos.Zero;
        }
        #endregion

        #region #Event Handlers
        #region #buttonInst_Checked
        /// <summary>
        /// Unchecking the about toggle first removes the about view through buttonAbout_Unchecked,
        /// so only one overlay is shown at a time; a new view is created on each check.
        /// </summary>
        private void buttonInst_Checked(object sender, RoutedEventArgs e)
        {
            aboutToggle.IsChecked = GlobalStrings.False;
            instForm = new RtfNoteView();
            instForm.HorizontalAlignment = HorizontalAlignment.Center;
            instForm.VerticalAlignment = VerticalAlignment.Center;
            instForm.Width = (int)Constants.AboutAndInstWindowSizes.Width;
            instForm.Height = (int)Constants.AboutAndInstWindowSizes.Height;
            instForm.MinWidth = (int)Constants.AboutAndInstWindowSizes.MinWidth;
            instForm.MinHeight = (int)Constants.AboutAndInstWindowSizes.MinHeight;
            instructionsToggle.Content = Strings.CloseButton;
            mainGrid.Children.Add(instForm);
        }
        #endregion

        #region #buttonInst_Unchecked
        /// <summary>
        /// The Contains guard makes an uncheck harmless when no instructions view is on the grid.
        /// </summary>
        private void buttonInst_Unchecked(object sender, RoutedEventArgs e)
        {
            if (mainGrid.Children.Contains(instForm))
            {
                mainGrid.Children.Remove(instForm);
                instForm = null;
                instructionsToggle.Content = Strings.InstructionsButton;
            }
        }
        #endregion

        #region #buttonSourceFiles_Click
        /// <summary>
        /// Lets the user pick one or more image files. The selection replaces the previous list and
        /// fixes the file count that buttonDest_Click later reads.
        /// </summary>
        private void buttonSourceFiles_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofdSource = new System.Windows.Forms.OpenFileDialog();
            ofdSource.Title = Strings.FilePickerPrompt3;
            // Builds a filter of the form name|*a;*b from the extension list; for instance, a list
            // of ".jpg" and ".png" gives "*.jpg;*.png" after the bar.
            ofdSource.Filter = String.Concat(Strings.ImageFilterName, "|*", String.Join(";*", Constants.MyMimes.imageMimes));
            ofdSource.Multiselect = GlobalStrings.True;
            if (ofdSource.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sourceFiles = ofdSource.FileNames.ToList();
                // Counted now so that buttonDest_Click can offer a save-file dialog when exactly
                // one file is chosen.
                imagesProcessedCount = sourceFiles.Count;
                // The folder of the files is compared with the destination folder when verifying.
                sourceFilePath = Path.GetDirectoryName(ofdSource.FileName);
                sourceType = (int)Constants.Source.File;      // File
                textBlockSourceFolder.Text = String.Concat(Strings.SelectedString, String.Join(", ", ofdSource.SafeFileNames));
                // Subfolder and structure options only apply to a folder source.
                checkBoxIncludeSubfolders.IsEnabled = GlobalStrings.False;
                preserveStructureCheck.IsEnabled = GlobalStrings.False;
            }
        }
        #endregion

        #region #buttonSourceFolder_Click
        /// <summary>
        /// A chosen folder equal to the current destination is ignored without any message, so the
        /// previous source stays in place.
        /// </summary>
        private void buttonSourceFolder_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbdSource = new System.Windows.Forms.FolderBrowserDialog();
            fbdSource.Description = Strings.FilePickerPrompt1;
            fbdSource.ShowNewFolderButton = GlobalStrings.False;
            if (fbdSource.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (fbdSource.SelectedPath != destFilePath)
                {
                    sourceFilePath = fbdSource.SelectedPath;
                    textBlockSourceFolder.Text = String.Concat(Strings.SelectedString, Path.GetFileName(sourceFilePath));
                    sourceType = (int)Constants.Source.Folder;    // Folder
                    checkBoxIncludeSubfolders.IsEnabled = GlobalStrings.True;
                    preserveStructureCheck.IsEnabled = GlobalStrings.True;
                }
            }
        }
        #endregion

        #region #GetDestinationFolderFromUser
        /// <summary>
        /// Returns null if cancelled
        /// </summary>
        /// <returns></returns>
        private string GetDestinationFolderFromUser()
        {
            // The dialog's own new-folder button is left enabled here, unlike the source folder
            // dialog.
            System.Windows.Forms.FolderBrowserDialog fbdDestination = new System.Windows.Forms.FolderBrowserDialog();
            fbdDestination.Description = Strings.FilePickerPrompt2;
            if (fbdDestination.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return fbdDestination.SelectedPath;
            }
            else
            {
                return null;            // user cancelled
            }
        }
        #endregion

        #region #ShowFilesBrowseDialog
        /// <summary>
        /// Returns null if cancelled
        /// </summary>
        private string ShowFilesBrowseDialog()
        {
            // The returned full file name becomes singleFilePath, the output file for a
            // single-file conversion.
            System.Windows.Forms.SaveFileDialog sfdDestination = new System.Windows.Forms.SaveFileDialog();
            sfdDestination.Title = Strings.FilePickerPrompt4;
            sfdDestination.Filter = Strings.SaveFilter;
            if (sfdDestination.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return sfdDestination.FileName;
            }
            else
            {
                return null;            // user cancelled
            }
        }
        #endregion

        #region #buttonDest_Click
        /// <summary>
        /// Decides between a save-file destination and a folder destination. Only a single file
        /// picked as the source gets the save-file dialog; a folder source or several files fall
        /// through to the folder dialog.
        /// </summary>
        private void buttonDest_Click(object sender, RoutedEventArgs e)
        {
            if (sourceType == (int)Constants.Source.File)
            {
                if (imagesProcessedCount == (int)Constants.Nos.One)    // a single image was given
                {
                    singleFilePath = ShowFilesBrowseDialog();
                    if (singleFilePath == null)
                    {
                        // Cancelling leaves the previous destination and outputType unchanged.
                        return;           // if user cancelled, exit here
                    }
                    // Only the folder part is kept in destFilePath; it is the folder that
                    // RecordLog_New opens after the run.
                    destFilePath = Path.GetDirectoryName(singleFilePath);
                    outputType = (int)Constants.Output.File;   // File
                    textBlockDestination.Text = String.Concat(Strings.SelectedString, Path.GetFileName(singleFilePath), Strings.folderName, Path.GetFullPath(destFilePath));
                    return;
                }
            }

            destFilePath = GetDestinationFolderFromUser();
            if (destFilePath == null)
            {
                return;           // if user cancelled, exit here
            }
            outputType = (int)Constants.Output.Folder;    // Folder
            textBlockDestination.Text = String.Concat(Strings.SelectedString, Path.GetFullPath(destFilePath));
        }
        #endregion

        #region #buttonConvert_Click
        /// <summary>
        /// Starts a run after checking the inputs, or cancels the running one, and locks the
        /// settings groups until ConvertingState unlocks them.
        /// </summary>
        private void buttonConvert_Click(object sender, RoutedEventArgs e)
        {
            // While a run goes on this is the Stop button.
            if (isWorking != (int)Constants.Nos.Zero)
            {
                // CancelAsync only sets CancellationPending on the worker; the run stops only if
                // the conversion code checks that flag.
                myWorker.CancelAsync();
                return;
            }
            // Only a negative result stops here; VerifyFieldsNotEmpty has already shown the dialog
            // that explains why.
            if (VerifyFieldsNotEmpty() < (int)Constants.Nos.Zero)
            {
                return;
            }
            int width, height, dpi;
            try
            {
                // An empty box gives the default from VerifyNumber; text that is not a number
                // throws a FormatException, which the catch below shows as a dialog.
                width = VerifyNumber(textBoxWidth.Text);
                height = VerifyNumber(textBoxHeight.Text);
                dpi = VerifyNumber(textBoxDpi.Text);
            }
            catch (FormatException fex)
            {
                MessageBox.Show(this, fex.Message, Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            bool includeSubfolders = checkBoxIncludeSubfolders.IsChecked == GlobalStrings.True;
            if (sourceType == (int)Constants.Source.Folder)
            {
                SearchOption searchOption = includeSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                // The folder is read at click time, on the UI thread, so files added after picking
                // are included. The extension is lower-cased before matching, so "A.JPG" matches
                // when the list holds ".jpg".
                sourceFiles = Directory.EnumerateFiles(sourceFilePath, "*", searchOption).Where(f => Constants.MyMimes.imageMimes.Contains(Path.GetExtension(f).ToLowerInvariant())).ToList();
                imagesProcessedCount = sourceFiles.Count;
            }
            // One step for each file, so the bar is full when the bound counter reaches the file
            // count.
            progressBar.Maximum = imagesProcessedCount;

            /* Converting state, undone by ConvertingState */
            sourceGroup.IsEnabled = GlobalStrings.False;
            qualityGroup.IsEnabled = GlobalStrings.False;
            sizeGroup.IsEnabled = GlobalStrings.False;
            destinationGroup.IsEnabled = GlobalStrings.False;
            statusLabel.Visibility = Visibility.Visible;
            convertButton.Content = Strings.StopButton;
            // Set before the worker starts, so a second click during the run goes to the cancel
            // branch.
            isWorking = (int)Constants.Nos.One;

            // Controls are read here on the UI thread; the order is the one DoWork reads.
            int threadCount = Convert.ToInt32(((ComboBoxItem)comboBoxThreads.SelectedItem).Content);
            // One selects the PNG encoder with alpha and zero selects JPEG in myWorker_DoWork.
            int colorMode = radioPngAlpha.IsChecked == GlobalStrings.True ? (int)Constants.Nos.One : (int)Constants.Nos.Zero;
            // Index by index: 0 width, 1 height, 2 true, 3 quality, 4 dpi, 5 threads, 6 width, 7
            // flatten, 8 height, 9 colorMode, 10 subfolders, 11 and 12 empty strings, 13 preserve;
            // myWorker_DoWork reads index 2 as overwriteExisting and index 7 as useAlpha.
            myWorker.RunWorkerAsync(new object[] { width, height, GlobalStrings.True, (int)qualitySlider.Value, dpi, threadCount, width, checkBoxFlatten.IsChecked == GlobalStrings.True,
                height, colorMode, includeSubfolders, GlobalStrings.EmptyString, GlobalStrings.EmptyString, preserveStructureCheck.IsChecked == GlobalStrings.True });
        }
        #endregion

        #region #myWorker_DoWork
        /// <summary>
        /// Converts the selected images in parallel
        /// </summary>
        /// <param name="sender" type="Object">
        ///   <para>
        ///   The worker that raised the event
        ///   </para>
        /// </param>
        /// <param name="e" type="System.ComponentModel.DoWorkEventArgs">
        ///   <para>
        ///   The event args, containg the input parameters from the worker
        ///   </para>
        /// </param>
        /// <returns>
        ///   <para>
        ///   Returns nothing
        ///   </para>
        /// </returns>
        private void myWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            /* Access the parameters passed by the worker */
            ConversionOptions options = new ConversionOptions();
            // Gives the per-file code a way to reach this window's instance members through the
            // options.
            options.owner = this;
            // Keeping the event args on the options lets code that receives the options set
            // workArgs.Result, which the end of this method reads.
            options.workArgs = e;
            // The argument must be an object array of at least 14 items in exactly this order;
            // moving one item shifts every later option to the wrong field.
            object[] parameters = (object[])options.workArgs.Argument;
            // Indexes 0 and 1 are never read; width and height are taken from indexes 6 and 8.
            options.overwriteExisting = Convert.ToBoolean(parameters[2]);
            int quality = Convert.ToInt32(parameters[3]);
            options.dpi = Convert.ToInt32(parameters[4]);
            options.threadCount = Convert.ToInt32(parameters[5]);
            options.width = Convert.ToInt32(parameters[6]);
            options.useAlpha = Convert.ToBoolean(parameters[7]);
            options.height = Convert.ToInt32(parameters[8]);
            options.colorMode = Convert.ToInt32(parameters[9]);
            options.includeSubfolders = Convert.ToBoolean(parameters[10]);
            options.outputPrefix = Convert.ToString(parameters[11]);
            options.outputSuffix = Convert.ToString(parameters[12]);
            options.preserveStructure = Convert.ToBoolean(parameters[13]);

            // With zero files nothing is converted. Result then stays null, the check at the end
            // turns it into Strings.FNF, and the completion handler shows the not-found warning.
            if (imagesProcessedCount != (int)Constants.ImageProcessed.Zero)
            {
                try
                {
                    ConversionContext context = new ConversionContext();
                    context.options = options;
                    // Holds a single parameter, the quality, which is passed to the encoder for
                    // every file.
                    context.encoderParams = new EncoderParameters((int)Constants.Nos.One);
                    context.encoderParams.Param[(int)Constants.Nos.Zero] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);   // quality
                    if (options.colorMode == (int)Constants.Nos.Zero)
                    {
                        // JPEG has no alpha channel, so a 24-bit RGB format is used for it; suffix
                        // is the extension given to the output file.
                        context.pixelFormat = PixelFormat.Format24bppRgb;
                        context.codec = ImageCodecInfo.GetImageEncoders().SingleOrDefault(c => c.FormatID == ImageFormat.Jpeg.Guid);    // gets JPEG format
                        context.suffix = Constants.MyMimes.jpgMime;
                    }
                    else
                    {
                        // 32-bit ARGB keeps the transparency that the PNG encoder can store.
                        context.pixelFormat = PixelFormat.Format32bppArgb;
                        context.codec = ImageCodecInfo.GetImageEncoders().SingleOrDefault(c => c.FormatID == ImageFormat.Png.Guid);     // gets PNG format
                        context.suffix = Constants.MyMimes.pngMime;
                    }

                    /* Each file is converted on its own task */
                    var po = new ParallelOptions();
                    // At most the chosen thread count of files is converted at a time.
                    po.MaxDegreeOfParallelism = options.threadCount;
                    // Blocks this worker thread until every file has been handled. Exceptions
                    // thrown by ConvertFile arrive together as one AggregateException, which the
                    // catch below logs.
                    Parallel.ForEach(sourceFiles, po, context.ConvertFile);
                }
                catch (Exception tlex)
                {
                    // By the time this runs all tasks have finished, so the shared builder is
                    // appended to from one thread only.
                    log.Append("Error: ").Append(tlex.ToString());
                }
            }

            // Any result other than Strings.DoneCode or Strings.InvOp, including null, is reported
            // as Strings.FNF.
            if (Convert.ToString(options.workArgs.Result) != Strings.DoneCode)
            {
                if (Convert.ToString(options.workArgs.Result) != Strings.InvOp)
                {
                    options.workArgs.Result = Strings.FNF;
                }
            }
        }
        #endregion

        #region #radioPNGA_Checked
        private void radioPNGA_Checked(object sender, RoutedEventArgs e)
        {
            // OK checks the flatten box and locks it. Cancel, or closing the dialog, selects JPEG
            // again instead of keeping PNG with alpha.
            MessageBoxResult msgbox = MessageBox.Show(Strings.Dialog5, Strings.FYI, MessageBoxButton.OKCancel, MessageBoxImage.Information);
            if (msgbox == MessageBoxResult.OK)
            {
                checkBoxFlatten.IsChecked = GlobalStrings.True;
                checkBoxFlatten.IsEnabled = GlobalStrings.False;
            }
            else if (msgbox == MessageBoxResult.Cancel || msgbox == MessageBoxResult.None)      // just closed the dialog by pressing X
            {
                radioJpeg.IsChecked = GlobalStrings.True;
            }
        }
        #endregion

        #region #radioPNGA_Unchecked
        private void radioPNGA_Unchecked(object sender, RoutedEventArgs e)
        {
            // Only unlocks the box; its checked state is left as it was.
            checkBoxFlatten.IsEnabled = GlobalStrings.True;
        }
        #endregion

        #region #ConvertingState
        /// <summary>
        /// Changes UI available states and elements when done converting
        /// </summary>
        /// <returns>
        ///   <para>
        ///   Returns nothing
        ///   </para>
        /// </returns>
        private void ConvertingState()
        {
            // Undoes the locking done in buttonConvert_Click and puts the format back to JPEG, so
            // every run starts from the JPEG choice.
            sourceGroup.IsEnabled = GlobalStrings.True;
            qualityGroup.IsEnabled = GlobalStrings.True;
            sizeGroup.IsEnabled = GlobalStrings.True;
            destinationGroup.IsEnabled = GlobalStrings.True;
            radioJpeg.IsChecked = GlobalStrings.True;
            // The value is reset to zero; progressBar.Maximum keeps its old value until the next
            // run sets it.
            progressBar.Value = (int)Constants.ReceptacleDefaults.Zero;
            progressBar.Minimum = (int)Constants.ReceptacleDefaults.Zero;
            convertButton.Content = "Start";
            statusLabel.Visibility = Visibility.Hidden;
            isWorking = (int)Constants.Nos.Zero;
        }
        #endregion

        #region #checkBoxPreserve_Unchecked
        /// <summary>
        /// Asks for confirmation whenever structure preservation is turned off; Cancel re-checks
        /// the box.
        /// </summary>
        private void checkBoxPreserve_Unchecked(object sender, RoutedEventArgs e)
        {
            MessageBoxResult msgResult = MessageBox.Show(this, Strings.Dialog13, Strings.FYI, MessageBoxButton.OKCancel, MessageBoxImage.Information);
            if (msgResult == MessageBoxResult.Cancel)
            {
                // Setting IsChecked to true raises Checked rather than Unchecked, so this does not
                // run the handler again.
                preserveStructureCheck.IsChecked = GlobalStrings.True;
            }
            else
            {
                preserveStructureCheck.IsChecked = GlobalStrings.False;
            }
        }
        #endregion

        #region #Window_Closing
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            /* Close window if it is not working, otherwise ask the user if they want to stop converting */
            if (myWorker.IsBusy)
            {
                // Only a run that is still busy gets the question; an idle window closes without
                // asking.
                MessageBoxResult msgResult = MessageBox.Show(this, "Images are still being converted. Do you want to stop and close?", Strings.FYI, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgResult == MessageBoxResult.Yes)
                {
                    log.Append("Closing app...");
                    // CancelAsync only requests a stop, and the window is allowed to close without
                    // waiting for the worker to finish.
                    myWorker.CancelAsync();
                    // The log is written here as well, so text gathered so far is saved even
                    // though the window closes during the run.
                    RecordLog_New();
                    e.Cancel = GlobalStrings.False;
                    return;
                }
                // Answering No keeps the window open and the conversion running.
                e.Cancel = GlobalStrings.True;
            }
        }
        #endregion

        #region #RecordLog_New
        /// <summary>
        /// Replaces the log file with the current log, opens it when it has content, and then opens
        /// the destination folder. Any failure is swallowed, so none of these steps can stop the
        /// completion handler.
        /// </summary>
        private void RecordLog_New()
        {
            try
            {
                // Remove the previous log.
                if (File.Exists(logFilePath))
                {
                    // Deleting first means a run with an empty log leaves no log file behind from
                    // an earlier run.
                    File.Delete(logFilePath);
                }

                // Only write a log when there is something in it.
                if (log.Length != 0)
                {
                    File.WriteAllText(logFilePath, log.ToString());
                    // A new builder, so the next run's log does not repeat this run's text.
                    log = new StringBuilder();     // empty it for further appending
                    Process.Start(logFilePath);
                }
                // Runs after every call, even when the log is empty, so the output folder is shown
                // after each run.
                Process.Start(destFilePath);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region #VerifyFieldsNotEmpty
        /// <summary>
        /// Verifies if source and destination fields are not empty and fit together
        /// </summary>
        private int VerifyFieldsNotEmpty()
        {
            // Checks the source and destination pairs in a fixed order. Each rejection shows its
            // own dialog and returns a failure code; buttonConvert_Click only treats negative
            // codes as failure.
            if (sourceType == (int)Constants.Source.Nil || outputType == (int)Constants.Output.Nil)
            {
                MessageBox.Show(this, Strings.Dialog3, Strings.Oops, MessageBoxButton.OKCancel, MessageBoxImage.Error);
                return (int)Constants.Verification.Failed1;    // a field is empty
            }

            // One file to one file: valid unless the output path is the same string as the source
            // path.
            if (sourceType == (int)Constants.Source.File && outputType == (int)Constants.Output.File && imagesProcessedCount == (int)Constants.Nos.One)
            {
                // Both fields must not point to the same file
                if (sourceFiles.ElementAtOrDefault((int)Constants.Nos.Zero) == singleFilePath)
                {
                    MessageBox.Show(this, Strings.Dialog34, Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return (int)Constants.Verification.Failed2;    // fields point to the same file
                }
                return (int)Constants.FileChecks.IsSameFile2;
            }

            // Several files cannot be written to a single output file.
            if (sourceType == (int)Constants.Source.File && outputType == (int)Constants.Output.File && imagesProcessedCount != (int)Constants.Nos.One)
            {
                MessageBox.Show(this, Strings.Dialog35, Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Warning);
                return (int)Constants.Verification.Failed3;
            }

            // A folder source cannot go to a single output file.
            if (sourceType == (int)Constants.Source.Folder && outputType == (int)Constants.Output.File)
            {
                MessageBox.Show(this, Strings.Dialog36, Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Warning);
                return (int)Constants.Verification.Failed4;
            }

            // Both source and destination are folder located
            if (sourceType == (int)Constants.Source.Folder && outputType == (int)Constants.Output.Folder)
            {
                // Source and destination folders point to the same place
                if (sourceFilePath == destFilePath)
                {
                    MessageBox.Show(this, Strings.Dialog37, Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return (int)Constants.Verification.Failed5;
                }
                return (int)Constants.Verification.Fullfilled;
            }

            // Several files to a folder is rejected when the folder they came from is the same
            // string as the destination.
            if (sourceType == (int)Constants.Source.File && outputType == (int)Constants.Output.Folder && imagesProcessedCount != (int)Constants.Nos.One)
            {
                if (sourceFilePath == destFilePath)
                {
                    MessageBox.Show(this, Strings.Dialog38, Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return (int)Constants.Verification.Failed6;
                }
                return (int)Constants.Verification.Fullfilled2;
            }

            // A single file is expected to go to a save-file target, which buttonDest_Click always
            // offers for one file, so one file into a folder is rejected.
            if (sourceType == (int)Constants.Source.File && outputType == (int)Constants.Output.Folder && imagesProcessedCount == (int)Constants.Nos.One)
            {
                MessageBox.Show(this, Strings.Dialog39, Strings.Oops, MessageBoxButton.OK, MessageBoxImage.Warning);
                return (int)Constants.Verification.Failed7;
            }

            // Reached by any pairing not matched above.
            return (int)Constants.Verification.Fullfilled3;
        }
        #endregion

        #region #VerifyNumber
        /// <summary>
        /// Turns a text box value into an integer. Null or empty gives Constants.Pixels.Fiddy.
        /// Non-numeric text such as "abc" and overflowing text such as "99999999999" both become a
        /// FormatException carrying Strings.MsgBoxMessHalf; negative numbers pass.
        /// </summary>
        private int VerifyNumber(string str)
        {
            if (str == null || str == "")
            {
                return (int)Constants.Pixels.Fiddy;
            }
            try
            {
                return Convert.ToInt32(str);
            }
            catch
            {
                throw new FormatException(Strings.MsgBoxMessHalf);
            }
        }
        #endregion

        #region #buttonAbout_Checked
        /// <summary>
        /// Mirrors buttonInst_Checked: it unchecks the instructions toggle first and adds a new
        /// about view to the grid.
        /// </summary>
        private void buttonAbout_Checked(object sender, RoutedEventArgs e)
        {
            instructionsToggle.IsChecked = GlobalStrings.False;
            aboutForm = new RtfDocumentView();
            aboutForm.HorizontalAlignment = HorizontalAlignment.Center;
            aboutForm.VerticalAlignment = VerticalAlignment.Center;
            aboutForm.Width = (int)Constants.AboutAndInstWindowSizes.Width;
            aboutForm.Height = (int)Constants.AboutAndInstWindowSizes.Height;
            aboutForm.MinWidth = (int)Constants.AboutAndInstWindowSizes.MinWidth;
            aboutForm.MinHeight = (int)Constants.AboutAndInstWindowSizes.MinHeight;
            aboutToggle.Content = Strings.CloseButton;
            mainGrid.Children.Add(aboutForm);
        }
        #endregion

        #region #buttonAbout_Unchecked
        private void buttonAbout_Unchecked(object sender, RoutedEventArgs e)
        {
            // The Contains guard makes an uncheck harmless when no about view is on the grid.
            if (mainGrid.Children.Contains(aboutForm))
            {
                mainGrid.Children.Remove(aboutForm);
                instForm = null;
                aboutToggle.Content = Strings.AboutButton;
            }
        }
        #endregion

        #region #buttonFeedback_Click
        private void buttonFeedback_Click(object sender, RoutedEventArgs e)
        {
            // Hands the string to the shell, which opens it with whatever is registered for it.
            Process.Start(Strings.LatestReleaseLinks);
        }
        #endregion
        #endregion

        #region #ConversionOptions
        /// <summary>
        /// Holds the run settings. It is filled once in myWorker_DoWork before the parallel loop
        /// starts, then only read by the per-file tasks.
        /// </summary>
        private sealed class ConversionOptions
        {
            /// <summary>
            /// The worker's event args; their Result carries the outcome string back to
            /// myWorker_RunWorkerCompleted.
            /// </summary>
            public DoWorkEventArgs workArgs;
            public bool includeSubfolders;
            public bool preserveStructure;
            public string outputPrefix;
            public string outputSuffix;
            public bool overwriteExisting;
            public bool useAlpha;
            public int width;
            public int height;
            public int dpi;
            public int threadCount;
            /// <summary>
            /// Zero for JPEG and one for PNG with alpha, as set in buttonConvert_Click.
            /// </summary>
            public int colorMode;
            public MainWindow owner;
        }
        #endregion

        #region #ConversionContext
        private sealed partial class ConversionContext
        {
            /// <summary>
            /// These values are set once before Parallel.ForEach starts and are then shared by
            /// every task that runs ConvertFile.
            /// </summary>
            public string suffix;
            public PixelFormat pixelFormat;
            public ImageCodecInfo codec;
            /// <summary>
            /// Holds one quality parameter, built in myWorker_DoWork.
            /// </summary>
            public EncoderParameters encoderParams;
            public ConversionOptions options;
        }
        #endregion
    }
}
