// Stands in for the project's own logging assembly JalvaTec.License.Log (log4net's XmlConfigurator
// under the project's name); configuration is handed on to log4net.
using System.IO;

namespace JalvaTec.License.Log.Config
{
    public static class XmlConfigurator
    {
        public static void Configure()
        {
            log4net.Config.XmlConfigurator.Configure(log4net.LogManager.GetRepository(typeof(XmlConfigurator).Assembly));
        }

        public static void ConfigureAndWatch(FileInfo configFile)
        {
            log4net.Config.XmlConfigurator.ConfigureAndWatch(log4net.LogManager.GetRepository(typeof(XmlConfigurator).Assembly), configFile);
        }
    }
}
