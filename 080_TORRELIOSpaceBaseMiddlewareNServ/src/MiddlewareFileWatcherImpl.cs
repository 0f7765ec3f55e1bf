/*
 * Watches one middleware XML file. When the file is changed or renamed, its text is read and
 * passed, together with the IMiddleware given at construction, to the callback supplied in
 * Inicializar. Inicializar must run before any event can arrive, and Finalizar disposes the
 * watcher.
 */
using System;
using System.IO;

namespace TORRELIO.Space.Base.Middleware.NServiceBus
{
    public class MiddlewareFileWatcherImpl : IMiddlewareFileWatcher
    {
        private Action<IMiddleware, string> _alterarMiddlewareXml;
        private FileSystemWatcher _fileWatcher;

        private readonly IMiddleware _middleware;

        public MiddlewareFileWatcherImpl(IMiddleware middleware)
        {
	        _middleware = middleware;
        }

        public void Inicializar(string arquivoMiddlewareXml, Action<IMiddleware, string> alterarMiddlewareXml)
        {
            var directory = Path.GetDirectoryName(arquivoMiddlewareXml);
            var fileName = Path.GetFileName(arquivoMiddlewareXml);
            _alterarMiddlewareXml = alterarMiddlewareXml;
            _fileWatcher = new FileSystemWatcher(directory);
            _fileWatcher.Changed += _fileWatcher_Changed;
            _fileWatcher.Renamed += _fileWatcher_Renamed;
            // Filtering on the bare file name means only that file in its directory raises events.
            _fileWatcher.Filter = fileName;
            _fileWatcher.EnableRaisingEvents = true;
        }

        private void _fileWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            string xml;
            // An IOException while reading skips this event silently; other exceptions propagate.
            try
            {
                xml = File.ReadAllText(e.FullPath);
            }
            catch (IOException)
            {
                return;
            }
            _alterarMiddlewareXml(_middleware, xml);
        }

        private void _fileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing. Empty reads are ignored, but IO errors here are not caught.
            using (var fileStream = new FileStream(e.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (var streamReader = new StreamReader(fileStream))
                {
                    var xml = streamReader.ReadToEnd();

                    if (!string.IsNullOrEmpty(xml))
                    {
                        _alterarMiddlewareXml(_middleware, xml);
                    }
                }
            }
        }

        public void Finalizar()
        {
            _fileWatcher?.Dispose();
        }
    }
}
