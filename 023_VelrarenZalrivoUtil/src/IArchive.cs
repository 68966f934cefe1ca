/*
 * Disposable archive that takes files singly or in batches, with an optional progress monitor, and
 * extracts to a folder.
 */
using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util
{
    public interface IArchive : IDisposable
    {
        void AddFiles(IEnumerable<string> filePaths, ProgressMonitor pm = null);
        void AddFile(string filePath, ProgressMonitor pm = null);
        void ExtractTo(string targetFolderPath);
    }
}
