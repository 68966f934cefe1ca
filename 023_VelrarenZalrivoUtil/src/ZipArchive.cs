/*
 * Builds and reads a zip archive through a System.IO.Packaging Package. The package file and its
 * folder are opened or created on the first AddFiles or ExtractTo, then kept open until Dispose.
 * AddFiles first checks and measures every file, so a missing file throws before anything is
 * written. It then copies each file into a part named after its file name through a StreamPipe,
 * merging per-file percentages into one overall progress for the ProgressMonitor. ExtractTo writes
 * each part into an existing folder and refuses to replace existing files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

namespace Velraren.Zalrivo.Util
{
    public class ZipArchive : IArchive, IDisposable
    {
        /// <summary>
        /// Provides file sizes and computes total size of a whole file set.
        /// </summary>
        private class FileSetInfo
        {
            /// <summary>
            /// Sizes are keyed by the path exactly as passed to AddFiles.
            /// </summary>
            public IDictionary<string, long> FileSizes;

            public long TotalSize { get; set; }

            public FileSetInfo()
            {
                FileSizes = new Dictionary<string, long>();
            }
        }

        private readonly string _archiveFullPath;
        private bool _initialized;
        private Package _zipPackage;
        /// <summary>
        /// Defaults to 0. It is used both as each StreamPipe's step and as the step for overall
        /// progress.
        /// </summary>
        private int _progressStep;

        public ZipArchive(string archiveFullPath)
        {
            _archiveFullPath = archiveFullPath;
        }

        /// <summary>
        /// Initial or subsequential progress step int.
        /// <remarks>Contains a value within a closed range of to [0;100]</remarks>
        /// </summary>
        public Int32 ProgressStep
        {
            get { return _progressStep; }

            set
            {
                if (value < 0 || value > 100)
                {
                    throw new ArgumentException("Invalid progress step");
                }

                _progressStep = value;
            }
        }

        public void AddFile(string filePath, ProgressMonitor pm = null)
        {
            AddFiles(new[] {filePath}, pm);
        }

        public void AddFiles(IEnumerable<string> filePaths, ProgressMonitor pm = null)
        {
            if (!_initialized)
            {
                Initialize();
            }

            if (pm == null)
            {
                pm = new ProgressMonitor();
            }

            // Runs before any part is written, so all files are validated first.
            var fileSetInfo = InitFileSizes(filePaths);
            long fileProcessedSize = 0;
            int progressThreshold = 0;

            pm.NotifyProgress(0);

            foreach (var filePath in filePaths)
            {
                EventHandler<ProgressEventArgs> progressEventHandler = null;

                    // The lambda captures fileProcessedSize and progressThreshold, so it sees the
                    // bytes of files already finished. Example: files of 300 and 100 bytes, step
                    // 20, second file at 50%: 300 + 50 = 350, 350/400 = 87.5%, rounded to 88.
                    progressEventHandler = (s, e) =>
                                               {
                                                   long size = fileProcessedSize +
                                                               (int)Math.Round(fileSetInfo.FileSizes[filePath]*(e.Progress/100.0));

                                                   int progress = (int)Math.Round(((double)size/fileSetInfo.TotalSize)*100);

                                                   // Continuing the example with a threshold of 60, 88
                                                   // - 60 ≥ 20 notifies 88 and raises the threshold to
                                                   // 80. With a step of 0, every pipe event notifies.
                                                   if (progress - progressThreshold >= _progressStep)
                                                   {
                                                       pm.NotifyProgress(progress);
                                                       progressThreshold += ProgressStep;
                                                   }
                                               };

                AddFileInternal(filePath, progressEventHandler);
                // The file's full size is added only after its copy completes, as the base for the
                // next file's percentages.
                fileProcessedSize += fileSetInfo.FileSizes[filePath];
            }

            // 100 is sent at the end even if the last notified value was lower.
            pm.NotifyProgress(100);
        }

        public void ExtractTo(string targetFolderPath)
        {
            if (!_initialized)
            {
                Initialize();
            }

            CheckValidFolder(targetFolderPath);

            foreach (var part in _zipPackage.GetParts())
            {
                // Only the last URI segment is used, unescaped back to its original name.
                var fileName = Path.GetFileName(Uri.UnescapeDataString(part.Uri.ToString()));
                // Target names come from the parts, and FileMode.CreateNew below throws
                // IOException if such a file already exists.
                var targetFile = Path.Combine(targetFolderPath, fileName);

                // use CreateNew to make sure we cannot overwrite existing file
                using (var outputFile = new FileStream(targetFile, FileMode.CreateNew, FileAccess.Write))
                using (var stream = part.GetStream())
                {
                    // No handler is attached, so extraction progress is not reported.
                    var pipe = new StreamPipe(stream, outputFile);
                    pipe.Send();
                }
            }
        }

        private void AddFileInternal(string filePath, EventHandler<ProgressEventArgs> progressEventHandler = null)
        {
            // Only the file name is used, so files with the same name from different folders map
            // to one part and the later one replaces the earlier.
            var partPath = Path.GetFileName(filePath);
            var partUri = PackUriHelper.CreatePartUri(new Uri(partPath, UriKind.Relative));

            if (_zipPackage.PartExists(partUri))
            {
                // always override files
                _zipPackage.DeletePart(partUri);
            }

            // Parts are created with an empty content type and normal compression.
            PackagePart part = _zipPackage.CreatePart(partUri, "", CompressionOption.Normal);

            // FileShare.ReadWrite allows copying a file that other processes still hold open for
            // writing.
            using (FileStream sourceStream = new FileStream(filePath,
                FileMode.Open,
                FileAccess.Read,
                FileShare.ReadWrite))
            using (Stream targetStream = part.GetStream())
            {
                var pipe = new StreamPipe(sourceStream, targetStream)
                {
                    ProgressStep = _progressStep
                };

                if (progressEventHandler != null)
                {
                    pipe.Progressed += progressEventHandler;
                }

                pipe.Send();
            }
        }

        private static FileSetInfo InitFileSizes(IEnumerable<string> fileNames)
        {
            FileSetInfo result = new FileSetInfo();
            long totalSize = 0;

            foreach (var filePath in fileNames)
            {
                CheckValidFile(filePath);

                FileInfo info = new FileInfo(filePath);
                long size = info.Length;
                result.FileSizes[filePath] = size;
                totalSize += size;
            }

            result.TotalSize = totalSize;

            return result;
        }

        protected virtual void Initialize()
        {
            var destinationPath = Path.GetDirectoryName(_archiveFullPath);

            if (!Directory.Exists(destinationPath))
            {
                Directory.CreateDirectory(destinationPath);
            }

            // OpenOrCreate keeps an existing archive's parts, so new files are added to what is
            // already there.
            _zipPackage = Package.Open(_archiveFullPath, FileMode.OpenOrCreate);
            _initialized = true;
        }

        private static void CheckValidFile(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(
                    string.Format("Unable to find required file {0}!", path));
            }
        }

        private static void CheckValidFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                throw new DirectoryNotFoundException(
                    string.Format("Unable to find required directory {0}!", path));
            }
        }

        /// <summary>
        /// If archive was initialized, closes the opened zip file.
        /// </summary>
        public void Dispose()
        {
            // Before the first AddFiles or ExtractTo no package has been opened, so there is
            // nothing to close.
            if (_initialized)
            {
                ((IDisposable)_zipPackage).Dispose();
            }
        }
    }
}
