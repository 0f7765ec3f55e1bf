/*
 * Static helpers for writing to the Windows event log and console, running an external program to
 * completion, starting a Windows service with retries, and round-tripping objects through XML. The
 * two logging entry points both go through WriteMessageOnEventViewer, and exceptions are turned
 * into text by FormatExceptionMsg before being written. The class keeps no fields, so no call
 * order between members matters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.TotalInstanceUpdate.Util
{
    public class Utility
    {
        #region LOGS EVENT VIEWER

        public static void WriteInfoOnEventViewer(string message)
        {
            Console.WriteLine(message);

            WriteMessageOnEventViewer(message, EventLogEntryType.Information, string.Empty);
        }

        public static void WriteExceptionOnEventViewer(Exception ex)
        {
            WriteMessageOnEventViewer(FormatExceptionMsg(ex), EventLogEntryType.Error, string.Empty);
        }

        /// <summary>
        /// Write a message msg Event Viewer log files
        /// </summary>
        /// <param name="message">Message of the event</param>
        /// <param name="type">Type of the entry, e.g. error or info.</param>
        /// <param name="source">Source of the event log entry.</param>
        public static void WriteMessageOnEventViewer(string message, EventLogEntryType type, string source)
        {
            try
            {
                // An empty or null source falls back to the fixed application name. Writing under
                // a source that is not registered can throw, for example when the process may not
                // create it, and the empty catch drops the entry so logging never fails the
                // caller.
                EventLog.WriteEntry(string.IsNullOrEmpty(source) ? "JalvaTec eForms TotalInstanceUpdate" : source, message, type);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Format the exception msg for the if used on the logs
        /// </summary>
        /// <param name="ex">Exception to get the msg</param>
        /// <returns>string containing the formatted exception msg</returns>
        public static string FormatExceptionMsg(Exception ex)
        {
            // Placeholder {1} is used twice, so for message "x", source "App" and stack "s" the
            // result is "MENSAGEM: x ", a newline, " SOURCE: App ", a newline, " STACKTRACE: s".
            string msg = "MENSAGEM: {0} {1} SOURCE: {2} {1} STACKTRACE: {3}";

            // A null exception yields an empty string, which is then logged as an empty error
            // entry.
            if (ex == null)
                return string.Empty;

            string exMsg = string.IsNullOrEmpty(ex.Message) ? string.Empty : ex.Message;
            string exSource = string.IsNullOrEmpty(ex.Source) ? string.Empty : ex.Source;
            string exStack = string.IsNullOrEmpty(ex.StackTrace) ? string.Empty : ex.StackTrace;

            return string.Format(msg, exMsg, Environment.NewLine, exSource, exStack);
        }

        #endregion logs

        #region Execute Process

        public static void ExecuteProcess(string processPath, string command)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.CreateNoWindow = true;
            startInfo.FileName = processPath;
            startInfo.Arguments = command;
            startInfo.UseShellExecute = false;

            try
            {
                // WaitForExit has no timeout, so the caller blocks until the program ends. Any
                // failure, such as a missing executable, is swallowed and the call simply returns.
                Process process = Process.Start(startInfo);
                process.WaitForExit();
                process.Close();
                process.Dispose();
            }
            catch { }
        }

        //método para iniciar o serviço
        public static void StartService(string serviceName)
        {
            // A new controller is built on each pass because a ServiceController caches Status
            // until refreshed. Right after Start the status is usually still pending, so the
            // second check sleeps and `continue` moves to the next pass without the extra sleep at
            // the bottom.
            do
            {
                System.ServiceProcess.ServiceController servController = new System.ServiceProcess.ServiceController(serviceName);
                try
                {
                    if (servController.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                        servController.Start();
                    if (servController.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                    else
                        break;

                }
                catch (Exception e)
                {
                    // The loop ends only when the service is running or when an
                    // InvalidOperationException has an inner message containing "desativado" or
                    // "disabled". Any other error sleeps one second and retries with no upper
                    // bound.
                    if (e is InvalidOperationException)
                    {
                        if (e.InnerException != null)
                        {
                            if (e.InnerException.Message.Contains("desativado") || e.InnerException.Message.Contains("disabled"))
                                break;
                        }
                    }
                }

                System.Threading.Thread.Sleep(1000);
            } while (true);
        }

        #endregion

        #region Serialização / Deserialização

        public static string Serialize(object entity)
        {
            // A null entity throws here, because GetType is called on it.
            XmlSerializer xsSubmit = new XmlSerializer(entity.GetType());
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Encoding = System.Text.Encoding.UTF8;
            settings.Indent = true;
            // Create an XmlSerializerNamespaces object and add an empty System.Xml.XmlQualifiedName to it; this effectively avoids any extra namespaces being present in the XML.
            XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding its
            // default xsi and xsd declarations to the root element.
            xmlns.Add("", "");

            MemoryStream memoryStream = new MemoryStream();
            using (XmlWriter xw = XmlWriter.Create(memoryStream, settings))
            {
                xsSubmit.Serialize(xw, entity, xmlns);
            }
            // The writer is disposed first so all output is flushed into the stream. With UTF-8 in
            // the settings the bytes start with a byte order mark, which GetString keeps as char
            // 65279, so it is removed from the returned text.
            return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray()).Replace(Convert.ToChar(65279).ToString(), string.Empty);
        }

        public static T Deserialize<T>(string xml)
        {
            // Null or empty input returns default(T), which is null for reference types.
            if (!string.IsNullOrEmpty(xml))
            {
                // Any leading text before the first '<' is cut off. If the text contains no '<',
                // idx is -1 and Remove throws.
                if (!xml.StartsWith("<"))
                {
                    int idx = xml.IndexOf('<');

                    xml = xml.Remove(0, idx);
                }

                //conversão do valor de true e false para ser lido corretamente na desserialização
                xml = System.Text.RegularExpressions.Regex.Replace(xml, @"(?<=>|=""|=')(True|False)(?=<|""|')", m => m.Value.ToLower());

                // After the replacement above, <Active>True</Active> reads as
                // <Active>true</Active>, the lowercase form that XML boolean parsing accepts.
                XmlSerializer xsSubmit = new XmlSerializer(typeof(T));

                XmlReaderSettings xmlSetting = new XmlReaderSettings();
                xmlSetting.ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.AllowXmlAttributes;

                using (XmlReader xr = XmlReader.Create(new StringReader(xml), xmlSetting))
                {
                    return (T)xsSubmit.Deserialize(xr);
                }
            }
            else
                return default(T);
        }

        #endregion
    }
}
