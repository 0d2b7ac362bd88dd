/*
 * Holds the fixed text the main window shows and the codes it compares. ConvertFile writes
 * DoneCode or InvOp into the run's Result and sets Cancel from GlobalStrings.True, so code reading
 * those values must compare against these same constants. The other groups hold captions, picker
 * prompts and dialog messages.
 */
namespace ImageConverter
{
    /// <summary>
    /// Plain values used in place of literals
    /// </summary>
    internal static class GlobalStrings
    {
        public const string EmptyString = "";
        /// <summary>
        /// ConvertFile assigns this to the worker's Cancel flag when a cancellation is pending,
        /// just before stopping the parallel loop.
        /// </summary>
        public const bool True = true;
        public const bool False = false;
    }

    /// <summary>
    /// Text shown to the user, and the codes and names the main window compares and binds
    /// </summary>
    internal static class Strings
    {
        #region #Codes
        // Property of ObservableNumber that the progress bar binds to.
        public const string ValueFieldName = "Number";
        // Appended directly to the AppData path, hence the leading separator.
        public const string LogFileName = @"\ImageConverter.log";
        // Web address opened by the Feedback button: the program's releases page.
        public const string LatestReleaseLinks = "https://example.com/image-resizer/releases";
        // Results of a run; FNF is also the caption of its dialog.
        public const string FNF = "No images found";
        /// <summary>
        /// Written by a file's task when it catches an InvalidOperationException; other exceptions
        /// only add a log line, and a later task that saves its file writes DoneCode over it.
        /// </summary>
        public const string InvOp = "Invalid operation";
        /// <summary>
        /// Set after a file is saved and counted; a file skipped because its output already exists
        /// and overwriting is off writes no result.
        /// </summary>
        public const string DoneCode = "Done";
        #endregion

        #region #Captions and buttons
        public const string Oops = "Oops!";
        public const string FYI = "Please note";
        public const string Error = "Error";
        public const string CloseButton = "Close";
        public const string InstructionsButton = "Instructions";
        public const string AboutButton = "About";
        public const string StopButton = "Stop";
        public const string SelectedString = "Selected: ";
        public const string folderName = " in ";
        #endregion

        #region #Pickers
        public const string FilePickerPrompt1 = "Choose the folder that holds the images to convert.";
        public const string FilePickerPrompt2 = "Choose the folder the converted images are saved in.";
        public const string FilePickerPrompt3 = "Choose the images to convert";
        public const string FilePickerPrompt4 = "Save the converted image as";
        public const string ImageFilterName = "Images";
        /// <summary>
        /// Display names and patterns alternate between bars, giving two choices whose extensions
        /// match jpgMime and pngMime.
        /// </summary>
        public const string SaveFilter = "JPEG image|*.jpg|PNG image|*.png";
        #endregion

        #region #Dialogs
        public const string Dialog2 = "The conversion was stopped before every image was converted.";
        public const string Dialog3 = "Please choose both a source and a destination first.";
        /// <summary>
        /// When transparency is kept, ConvertFile skips filling the target with white, so
        /// transparent pixels stay transparent instead of turning white.
        /// </summary>
        public const string Dialog5 = "Keeping transparency saves PNG images with their alpha channel, so Flatten stays checked while this option is selected.";
        public const string Dialog9 = "No images were found to convert.";
        public const string Dialog11 = "An image could not be converted. The log lists what went wrong.";
        /// <summary>
        /// Worded as a question for a yes-or-no prompt. Without the structure, ConvertFile builds
        /// each output name from prefix, file name, suffix and extension only, so two sources with
        /// one name in different subfolders yield one path.
        /// </summary>
        public const string Dialog13 = "Without the folder structure every image is saved straight into the destination folder, and images with the same name replace each other. Continue?";
        public const string Dialog24 = "The conversion ended with an unexpected result. The log lists any image that could not be converted.";
        public const string Dialog34 = "The output file is the source file itself. Please choose another output file.";
        public const string Dialog35 = "Several images cannot be saved to one file. Please choose a destination folder.";
        public const string Dialog36 = "A source folder needs a destination folder, not a file. Please choose a destination folder.";
        public const string Dialog37 = "The source and destination folders are the same. Please choose another destination folder.";
        public const string Dialog38 = "The destination is the folder the images come from. Please choose another destination folder.";
        public const string Dialog39 = "A single image is saved to a file. Please choose the output file as the destination.";
        public const string MsgBoxMessHalf = "Width, height and DPI must be whole numbers.";
        #endregion
    }
}
