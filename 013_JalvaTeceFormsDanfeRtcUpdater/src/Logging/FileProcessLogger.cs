/*
 * Buffers log lines in memory and appends them to a per-day UTF-8 file in a logs folder under the
 * application base directory. The buffer is flushed every 20 lines, on a change of day, and on
 * Flush or Dispose. All buffer and file state sits behind one lock, while LineWritten is raised
 * outside it.
 */
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DanfeRtcUpdater.Logging
{
    /// <summary>
    /// Logger em arquivo para processamento de forms (danfertcupdater_yyyyMMdd.log).
    /// </summary>
    public sealed class FileProcessLogger : IDisposable
    {
        private readonly object _sync = new object();
        private readonly StringBuilder _buffer = new StringBuilder();
        private int _bufferedLines;
        private string _currentFilePath;
        /// <summary>
        /// MinValue makes the first write select a file path.
        /// </summary>
        private DateTime _currentLogDate = DateTime.MinValue.Date;

        public FileProcessLogger()
        {
            LogFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(LogFolder);
        }

        public string LogFolder { get; private set; }

        /// <summary>
        /// Raised once per line, after buffering, on the writing thread. Handlers receive the full
        /// text, including any exception.
        /// </summary>
        public event Action<string> LineWritten;

        public void Info(string message)
        {
            Write("INFO", message, null);
        }

        public void Warn(string message)
        {
            Write("WARN", message, null);
        }

        public void Error(string message, Exception exception = null)
        {
            Write("ERROR", message, exception);
        }

        public void Flush()
        {
            lock (_sync)
            {
                FlushBufferUnlocked();
            }
        }

        public void Dispose()
        {
            Flush();
        }

        private void Write(string level, string message, Exception exception)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message;
            if (exception != null)
            {
                line = line + Environment.NewLine + exception.ToString();
            }

            lock (_sync)
            {
                // On the first write or a date change, pending lines are flushed to the previous
                // file before the path switches.
                EnsureFileUnlocked(DateTime.Now);
                _buffer.AppendLine(line);
                _bufferedLines++;

                // For example, the 20th buffered line triggers a write; fewer lines stay in memory
                // until Flush, Dispose or a day change.
                if (_bufferedLines >= 20)
                {
                    FlushBufferUnlocked();
                }
            }

            LineWritten?.Invoke(line);
        }

        private void EnsureFileUnlocked(DateTime now)
        {
            if (_currentLogDate == now.Date && !string.IsNullOrEmpty(_currentFilePath))
            {
                return;
            }

            FlushBufferUnlocked();
            _currentLogDate = now.Date;
            _currentFilePath = Path.Combine(LogFolder, "danfertcupdater_" + now.ToString("yyyyMMdd") + ".log");
        }

        /// <summary>
        /// Callers must hold _sync. It does nothing when the buffer is empty or no file has been
        /// chosen, and it resets the counter together with the buffer.
        /// </summary>
        private void FlushBufferUnlocked()
        {
            if (_buffer.Length == 0 || string.IsNullOrEmpty(_currentFilePath))
            {
                return;
            }

            File.AppendAllText(_currentFilePath, _buffer.ToString(), Encoding.UTF8);
            _buffer.Clear();
            _bufferedLines = 0;
        }
    }
}
