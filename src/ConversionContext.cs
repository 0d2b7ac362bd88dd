namespace ImageConverter
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Threading.Tasks;

    public sealed partial class MainWindow
    {
        #region #ConversionContext
        private sealed partial class ConversionContext
        {
            // Every file's task updates the progress count and the log, so both are guarded.
            private static readonly object padlock = new object();

            #region #ConvertFile
            /// <summary>
            /// Converts one source image into the destination
            /// </summary>
            /// <param name="path" type="string">
            ///   <para>
            ///   Path of the source image
            ///   </para>
            /// </param>
            /// <param name="state" type="System.Threading.Tasks.ParallelLoopState">
            ///   <para>
            ///   Stops the remaining files when the run is cancelled
            ///   </para>
            /// </param>
            public void ConvertFile(string path, ParallelLoopState state)
            {
                MainWindow owner = options.owner;
                if (owner.myWorker.CancellationPending)
                {
                    // The flag tells the completion handler that the run was cancelled.
                    options.workArgs.Cancel = GlobalStrings.True;
                    state.Stop();
                    return;
                }
                try
                {
                    string outputPath = singleFilePath;
                    if (owner.outputType != (int)Constants.Output.File)
                    {
                        string outputFolder = owner.destFilePath;
                        if (options.preserveStructure && owner.sourceType == (int)Constants.Source.Folder)
                        {
                            // The source's subfolder, relative to the source folder, is kept under the destination.
                            outputFolder = Path.Combine(outputFolder, Path.GetDirectoryName(path).Substring(owner.sourceFilePath.Length).TrimStart(Path.DirectorySeparatorChar));
                        }
                        outputPath = Path.Combine(outputFolder, String.Concat(options.outputPrefix, Path.GetFileNameWithoutExtension(path), options.outputSuffix, suffix));
                    }
                    if (!options.overwriteExisting && File.Exists(outputPath))
                    {
                        return;
                    }

                    using (Image source = Image.FromFile(path))
                    using (Bitmap target = new Bitmap(options.width, options.height, pixelFormat))
                    {
                        target.SetResolution(options.dpi, options.dpi);
                        using (Graphics graphics = Graphics.FromImage(target))
                        {
                            // Without alpha the image is laid on white, so transparent parts turn white.
                            if (!options.useAlpha)
                            {
                                graphics.Clear(Color.White);
                            }
                            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            graphics.DrawImage(source, 0, 0, options.width, options.height);
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
                        target.Save(outputPath, codec, encoderParams);
                    }
                    lock (padlock)
                    {
                        progressCount.Number++;
                    }
                    options.workArgs.Result = Strings.DoneCode;
                }
                catch (Exception ex)
                {
                    // A file that fails is logged and the other files go on.
                    if (ex is InvalidOperationException)
                    {
                        options.workArgs.Result = Strings.InvOp;
                    }
                    lock (padlock)
                    {
                        log.Append("Error: ").Append(path).Append(": ").AppendLine(ex.Message);
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
