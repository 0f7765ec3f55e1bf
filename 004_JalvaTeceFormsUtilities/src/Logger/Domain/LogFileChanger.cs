/*
 * Rewrites a log4net-style configuration so that every appender's file value points into a new
 * folder while keeping the original file name. The constructor only stores the XML and the target
 * folder, and splits the given configuration path into LoggerName and LoggerFilePath.
 * GetXmlChanged does the parsing and rewriting, and it reparses the stored XML on each call.
 */
using JalvaTec.eForms.Utilities.Extensions;
using System.IO;
using System.Linq;

namespace JalvaTec.eForms.Utilities.Logger.Domain
{
    public class LogFileChanger
    {
        private string _loggerXml;
        private string _newLogPath;

        public virtual string LoggerName { get; set; }
        public virtual string LoggerFilePath { get; set; }

        public LogFileChanger(string loggerXml, string loggerFilePath, string newLogPath)
        {
            this._loggerXml = loggerXml;
            this._newLogPath = newLogPath;

            LoggerName = Path.GetFileNameWithoutExtension(loggerFilePath);
            LoggerFilePath = Path.GetDirectoryName(loggerFilePath);
        }

        public virtual string GetXmlChanged()
        {
            var loggerXmlDocument = System.Xml.Linq.XDocument.Parse(_loggerXml);
            var searchElements = loggerXmlDocument.FindElements("appender");
            if (searchElements.Any())
            {
                foreach (var element in searchElements)
                {
                    var elementFile = element.FindChild("file");
                    var attribute = elementFile?.FindAttribute("value");
                    // An appender with no file element or value attribute yields an empty string,
                    // so attribute is never dereferenced while null. For example, the value
                    // "logs\Envio.log" with new folder "D:\L" becomes "D:\L\Envio.log".
                    var logPath = attribute.ValueOrDefault();
                    if(logPath.NotEmptyNullOrWhiteSpace())
                    {
                        attribute.Value = Path.Combine(_newLogPath, Path.GetFileName(logPath));
                    }
                }
            }

            // XDocument.ToString omits the XML declaration, so one is prepended.
            return $"<?xml version=\"1.0\" encoding=\"utf-8\" ?>{loggerXmlDocument.ToString()}";
        }
    }
}
