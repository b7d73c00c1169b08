using System;
using System.IO;
using Google.Play.Games.Logging;

namespace Google.Play.Games.PackageManager.Exe
{
    /// <summary>
    /// Responsible for setting up the loggers for file logging.  This class should be created near the
    /// beginning of the process, and disposed near the end to ensure that log messages are written to
    /// this file.
    /// </summary>
    internal sealed class LoggerFileManager : IDisposable
    {
        private readonly FileLogWriter _fileLogWriter;

        private LoggerFileManager(FileLogWriter fileLogWriter)
        {
            _fileLogWriter = fileLogWriter;
        }

        public static LoggerFileManager Create(string fullLogPath)
        {
            // CreateDirectory also creates missing parent folders, so the log path may point into
            // a tree that does not exist yet.
            string dir = Path.GetDirectoryName(fullLogPath);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            FileLogWriter fileLogWriter = new FileLogWriter(fullLogPath);
            // The writer is registered globally and gets messages from the whole process until
            // Dispose removes it.
            Google.Play.Games.Logging.Logger.AddWriter(fileLogWriter);
            Google.Play.Games.Logging.Logger.AddStandardGlobalFormatHandlers();
            return new LoggerFileManager(fileLogWriter);
        }

        public void Dispose()
        {
            // Detach the writer before closing it, so no later log call reaches a closed file.
            Google.Play.Games.Logging.Logger.RemoveWriter(_fileLogWriter);
            _fileLogWriter.Close();
        }
    }
}
