/*
 * Lazily creates one shared factory that configures logging when it is built. It reads
 * LicenseLogger.xml next to this assembly and watches that file for changes, or uses default
 * configuration when the file is absent. GetLogger hands out named loggers from LogManager.
 */
using JalvaTec.License.Log;
using JalvaTec.License.Log.Config;
using System.IO;
using System.Reflection;

namespace JalvaTec.License.Util
{
    public class LicenseLogFactory
    {
        private static readonly object LockObject = new object();
        private static LicenseLogFactory _instance;

        private LicenseLogFactory()
        {
            // CodeBase is a file URI, so its path is unescaped (for example, %20 becomes a space)
            // before being used as a folder path.
            var uriBuilder = new System.UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            var uriPath = System.Uri.UnescapeDataString(uriBuilder.Path);
            var dirPath = Path.GetDirectoryName(uriPath) + @"\LicenseLogger.xml";

            if (!System.IO.Directory.Exists(Path.GetDirectoryName(dirPath)))
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(uriPath));
            if (System.IO.File.Exists(dirPath))
                XmlConfigurator.ConfigureAndWatch(new FileInfo(dirPath));
            else
                XmlConfigurator.Configure();
        }


        public static LicenseLogFactory Instance
        {
            get
            {
                // The lock lets only one thread run the constructor, so configuration happens
                // once.
                lock (LockObject)
                {
                    if (_instance == null)
                    {
                        _instance = new LicenseLogFactory();
                    }
                }
                return _instance;
            }
        }

        public ILog GetLogger(string key)
        {
            var logger = LogManager.GetLogger(key);

            // A logger without debug enabled triggers default configuration again before it is
            // returned.
            if (!logger.IsDebugEnabled)
                XmlConfigurator.Configure();

            return logger;
        }
    }
}
