/*
 * Turns entry documents into integration files on disk, one file per operation such as send,
 * cancel, event or AD-e. Each public operation pairs the document with its job's integration
 * settings, taken from the entry cache or built from defaults, then queues an Execute* worker on
 * the thread pool, so the caller returns before anything is written. The workers call back into
 * GetKey, GetFolder, RecordFile and SaveIntegrationToAdditionalRepositories to derive the document
 * key, choose a folder and write the content. GetIntegrationData runs a worker's formatting on the
 * calling thread and returns the content instead of writing it. Settings lookups from all
 * instances pass through one static lock.
 */
using log4net;
using Microsoft.Win32;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business;
using JalvaTec.Core.Service;
using System.IO;
using JalvaTec.eForms.Services.Business.Integration;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class DefaultIntegrationImpl : AbstractEntryDocuments
    {
        /// <summary>
        /// Logger for the DefaultIntegration category, set in the constructor and used by
        /// RecordFile for its progress and fallback messages.
        /// </summary>
        private ILog _log;
        /// <summary>
        /// Resolved from the connector service factory each time an instance is constructed.
        /// </summary>
        private IIntegrationService _service = (IIntegrationService) ((AbstractServiceFactory) ConnectorServiceFactory.Instance).GetService(ServiceConst.Integration);
        /// <summary>
        /// Backslash used to join folder, serie and date parts into Windows paths.
        /// </summary>
        private static readonly string separator = "\\";
        /// <summary>
        /// Static, so only one GetIntegration lookup runs at a time across every instance.
        /// </summary>
        private static object lockObjectConfig = new object();

        public DefaultIntegrationImpl()
        {
            this._log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        }

        /// <summary>
        /// Re-reads the registry on each access: the PathWorkFolder value under the domain's
        /// virtual path plus "\Connector", defaulting to "c:\". "DefaultIntegration" is appended
        /// with no separator, so the default yields "c:\DefaultIntegration" and a configured value
        /// needs its own trailing backslash. When the subkey is absent, OpenSubKey returns null and
        /// the GetValue call throws NullReferenceException.
        /// </summary>
        public string PathTemp
        {
            get
            {
                return (string) Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", true).GetValue("PathWorkFolder", (object) "c:\\") + "DefaultIntegration";
            }
        }

        /// <summary>
        /// Settings are resolved on the caller's thread before queuing. The worker gets this
        /// instance for the shared helpers and logs its own failures, so the outcome of the write
        /// never reaches the caller. Each operation below follows the same pattern with its own
        /// worker class.
        /// </summary>
        public override void Send(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentSend(this).Execute), (object) docAndID);
        }

        public override void Cancel(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentCanc(this).Execute), (object) docAndID);
        }

        public override void CancelCut(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentCanc2(this).Execute), (object) docAndID);
        }

        public override void Reject(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentReject(this).Execute), (object) docAndID);
        }

        public override void Event(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentEvent(this).Execute), (object) docAndID);
        }

        public override void ProcEvent(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentProcEvent(this).Execute), (object) docAndID);
        }

        public override void DestConsult(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentDestConsult(this).Execute), (object)docAndID);
        }

        public override void AuditorNFe(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentAuditorNFe(this).Execute), (object)docAndID);
        }

        public override void DFe(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentDFe(this).Execute), (object)docAndID);
        }

        public override void ADe(string doc, int entryJobId)
        {
            DocAndEntryJobVO docAndEntryJobVo = new DocAndEntryJobVO(doc, entryJobId);
            docAndEntryJobVo.ConfigVO = this.GetIntegration(entryJobId);
            ThreadPool.QueueUserWorkItem(new WaitCallback(new ExecuteEntryDocumentADe(this).Execute), (object)docAndEntryJobVo);
        }

        /// <summary>
        /// Runs the chosen worker's GetIntegrationData on the calling thread and returns the
        /// content and file name without writing a file. Only Send, Canc, CancCut and ProcEvent are
        /// handled; any other call type returns null with fileName null.
        /// </summary>
        public override string GetIntegrationData(string doc, int entryJobId, out string fileName, CallType callType)
        {
            // The out parameter must be assigned on every path, including the default case that
            // returns before any worker runs.
            fileName = (string) null;
            DocAndEntryJobVO docAndID = new DocAndEntryJobVO(doc, entryJobId);
            docAndID.ConfigVO = this.GetIntegration(entryJobId);
            switch (callType)
            {
                case CallType.Send:
                    return new ExecuteEntryDocumentSend(this).GetIntegrationData(docAndID, out fileName);
                case CallType.Canc:
                    return new ExecuteEntryDocumentCanc(this).GetIntegrationData(docAndID, out fileName);
                case CallType.CancCut:
                    return new ExecuteEntryDocumentCanc2(this).GetIntegrationData(docAndID, out fileName);
                case CallType.ProcEvent:
                    return new ExecuteEntryDocumentProcEvent(this).GetIntegrationData(docAndID, out fileName);
                default:
                    return (string) null;
            }
        }

        /// <summary>
        /// Returns the cached settings for the job, or a fresh default object when the cache has
        /// none. This method does not store the default, so each call for an uncached job builds a
        /// new one. The defaults write UTF-8 txt files straight into PathTemp with no date
        /// subfolders.
        /// </summary>
        private DefaultIntegrationVO GetIntegration(int entryJobId)
        {
            lock (DefaultIntegrationImpl.lockObjectConfig)
            {
                DefaultIntegrationVO defaultIntegration = EntryCacheManager.Instance.GetDefaultIntegration((long) entryJobId);
                if (defaultIntegration == null)
                {
                    defaultIntegration = new DefaultIntegrationVO();
                    defaultIntegration.FilePath = this.PathTemp;
                    defaultIntegration.FileType = "txt";
                    defaultIntegration.Encode = Format.UTF8;
                    defaultIntegration.HaveHierarchy = false;
                    defaultIntegration.PatternFileNameEnv = "{chave}_{data}_{hora}_envi";
                    defaultIntegration.PatternFileNameCanc = "{chave}_{data}_{hora}_canc";
                    defaultIntegration.PatternFileNameInut = "{chave}_{data}_{hora}_inut";
                    defaultIntegration.PatternFileNamePrint = "{chave}_{data}_{hora}_imp";
                    defaultIntegration.PatternFileNameCanc2 = "{chave}_{data}_{hora}_canc2";
                    defaultIntegration.PatternFileNameEvent = "{chave}_{tpEvento}_{data}_{hora}_evt";
                    defaultIntegration.PatternFileNameAuditorNFe = "{chave}_{data}_{hora}_audit";
                    defaultIntegration.PatternFileNameDFe = "{data}_{hora}_DFe";
                }
                return defaultIntegration;
            }
        }

        /// <summary>
        /// Derives the document key from XML or delimited text through a chain of checks in a fixed
        /// order. The two MDFe checks return at once when they find a key. After that, the retorno,
        /// validNFe and infDOCCTe checks overwrite whatever was found before, and most later checks
        /// run only while the key is still empty, so reordering the steps changes which key wins.
        /// The result can be empty or null when nothing matches. The infNFe Id value is returned
        /// without RemoveDocumentKeyPrefix, which the Execute workers apply afterwards.
        /// </summary>
        public string GetKey(string xml)
        {
            Oblato.Parser.XmlManipulation xmlManipulation = new Oblato.Parser.XmlManipulation();
            string key = string.Empty;
            // The marker tests run on the raw text, so they match namespaced and plain documents
            // alike; most tag lookups use a copy with namespaces removed.
            if (xml.Contains("procEventoMDFe"))
            {
                key = xmlManipulation.TagSeek(uUtil.RemoveNamespaceFromXml(xml), "chMDFe");
                if (!string.IsNullOrWhiteSpace(key))
                    return key;
            }
            if (xml.Contains("mdfeProc"))
            {
                key = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml)).FindElement("protMDFe").FindChild("chMDFe").ValueOrDefault().RemoveDocumentKeyPrefix();
                if (!string.IsNullOrWhiteSpace(key))
                    return key;
            }
            // This parse throws on input that is not well-formed XML, such as semicolon-delimited
            // text. That case leaves the key empty so the text-based checks below can find it.
            try
            {
                XDocument document = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml));
                // Takes the last chNFe element in document order, so in a document holding several
                // the final one wins. With none present the key becomes null, which the
                // IsNullOrEmpty checks below treat as empty.
                key = document.FindElements("chNFe").LastOrDefault<XElement>()?.Value?.RemoveDocumentKeyPrefix();
            }
            catch (System.Xml.XmlException)
            {
                key = string.Empty;
            }
            // These three checks run unconditionally and replace any key found above; when several
            // of their markers are present, the infDOCCTe chCTe value is the one kept.
            if (xml.Contains("<retorno chNFe="))
                key = xmlManipulation.TagSeekAttribute(uUtil.RemoveNamespaceFromXml(xml), "retorno", "chNFe");
            if (xml.Contains("validNFe"))
                key = xmlManipulation.TagSeekAttribute(uUtil.RemoveNamespaceFromXml(xml), "validNFe", "chNFe");
            if (xml.Contains("infDOCCTe"))
                key = xmlManipulation.TagSeek(uUtil.RemoveNamespaceFromXml(xml), "chCTe");
            // Applies only to text beginning with <infProt that is still keyless, and searches the
            // raw text with its namespaces intact.
            if (string.IsNullOrEmpty(key) && xml.StartsWith("<infProt"))
                key = xmlManipulation.TagSeek(xml, "chCTe");
            if (string.IsNullOrEmpty(key) && xml.Contains("procEventoCTe"))
            {
                key = xmlManipulation.TagSeek(uUtil.RemoveNamespaceFromXml(xml), "chCTe");
                if (!string.IsNullOrWhiteSpace(key))
                    return key;
            }
            // NFe branch, taken only while no key is found and none of the listed CTe or event
            // markers is present. An envEvento marker blocks this branch without opening the CTe
            // branch below.
            if (string.IsNullOrEmpty(key) && !xml.Contains("<cancCTe") && (!xml.Contains("<infCte") && !xml.Contains("<envEvento")) && !xml.Contains("<tpEvento>610110") && !xml.Contains("<tpEvento>610111"))
            {
                if (xml.Contains("infNFe"))
                {
                    key = xmlManipulation.TagSeekAttribute(xml, "infNFe", "Id");
                }
                else
                {
                    // Delimited-text fallback: the 44 characters right after the first "NFe"
                    // become the key, and Substring throws ArgumentOutOfRangeException out of
                    // GetKey when fewer than 44 follow. The "CANCELAR;" search runs only when
                    // "NFe" does not occur at all, and takes the 44 characters after the
                    // 9-character marker.
                    int nfeIndex = xml.IndexOf("NFe");
                    if (nfeIndex != -1)
                        key = xml.Substring(nfeIndex + 3, 44);
                    if (string.IsNullOrEmpty(key))
                    {
                        int cancelIndex = xml.IndexOf("CANCELAR;");
                        if (cancelIndex != -1)
                            key = xml.Substring(cancelIndex + 9, 44);
                    }
                }
            }
            else if ((xml.Contains("<cancCTe") || xml.Contains("<infCte") || xml.Contains("<tpEvento>610110")) || xml.Contains("<tpEvento>610111"))
            {
                if (xml.Contains("<infProt"))
                {
                    string protocol = xmlManipulation.TagSeekWithAttribute(xml, "infProt");
                    key = xmlManipulation.TagSeekWithAttribute(protocol, "chCTe");
                }
                else
                    key = xmlManipulation.TagSeek(xml, "chCTe");
                if (string.IsNullOrEmpty(key))
                {
                    int cteIndex = xml.IndexOf("CTe");
                    if (cteIndex != -1)
                        key = xml.Substring(cteIndex + 3, 44);
                    if (string.IsNullOrEmpty(key))
                    {
                        int cancelIndex = xml.IndexOf("CANCELAR;");
                        key = xml.Substring(cancelIndex + 9, 44);
                    }
                }
            }
            // Last resorts for event documents: chCTe inside infEvento after namespaces are
            // removed, then chMDFe from the raw text.
            if (string.IsNullOrEmpty(key) && xml.Contains("infEvento") && xml.Contains("chCTe"))
            {
                key = xmlManipulation.TagSeek(uUtil.RemoveNamespaceFromXml(xml), "chCTe", "infEvento");
            }
            if (string.IsNullOrEmpty(key) && xml.Contains("infEvento") && xml.Contains("chMDFe"))
            {
                key = xmlManipulation.TagSeek(xml, "chMDFe");
            }
            return key;
        }

        /// <summary>
        /// Matches the document's CNPJ against the configured specifications and stops at the first
        /// match in iteration order, so with overlapping entries that order decides the folder.
        /// "exata" needs equality, while "parcial" only needs the specification's value to occur
        /// anywhere in the CNPJ, so an empty value matches every CNPJ. BreakForSerie adds the serie
        /// as a subfolder; for example, D:\out with serie 001 becomes D:\out\001. With no match the
        /// result is empty, and RecordFile then uses FilePath.
        /// </summary>
        public string GetFolder(string cnpj, string serie, DefaultIntegrationVO configVO)
        {
            string str1 = string.Empty;
            string str2 = string.Empty;
            if (configVO.ListEspecification.Count > 0)
            {
                foreach (EspecificationDestFileVO specificationDestFileVo in configVO.ListEspecification.Values)
                {
                    if (specificationDestFileVo.Search == "exata" && specificationDestFileVo.Cnpj == cnpj)
                    {
                        str2 = configVO.ListEspecification[cnpj].RepositoryPath;
                        if (configVO.ListEspecification[cnpj].BreakForSerie)
                            str2 = str2 + DefaultIntegrationImpl.separator + serie;
                        str1 = str2;
                        break;
                    }
                    if (specificationDestFileVo.Search == "parcial" && cnpj.IndexOf(specificationDestFileVo.Cnpj) >= 0)
                    {
                        EspecificationDestFileVO especificationDestFileVo = specificationDestFileVo;
                        string str3 = especificationDestFileVo.RepositoryPath;
                        if (especificationDestFileVo.BreakForSerie)
                            str3 = str3 + DefaultIntegrationImpl.separator + serie;
                        str1 = str3;
                        break;
                    }
                }
            }
            return str1;
        }

        /// <summary>
        /// Maps the configured Format to an Encoding. ANSI uses Encoding.Default, the system
        /// default, and any unlisted value falls back to UTF-8.
        /// </summary>
        private Encoding GetEncode(DefaultIntegrationVO configVO)
        {
            switch (configVO.Encode)
            {
                case Format.UTF8:
                    return Encoding.UTF8;
                case Format.ANSI:
                    return Encoding.Default;
                case Format.ASCII:
                    return Encoding.ASCII;
                default:
                    return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Writes the data to the given folder, or to configVO.FilePath when the folder is empty.
        /// When HaveHierarchy is set, it adds a subfolder for today named in yyyy-MM-dd or
        /// yyyy_MM_dd form. The file name is replaced by whatever VerifyAndDuplicateFile returns
        /// before the write. If the folder cannot be prepared or the write fails, one more copy
        /// goes to PathTemp, and the result of that second write is not checked.
        /// </summary>
        public void RecordFile(string folder, string fileName, StringBuilder data, DefaultIntegrationVO configVO, string fileType)
        {
            if (string.IsNullOrEmpty(folder))
                folder = configVO.FilePath;
            // Starts true, so when folder preparation fails and no write is attempted, the
            // fallback check depends on folder == null alone.
            bool written = true;
            if (configVO.HaveHierarchy)
                folder = folder + DefaultIntegrationImpl.separator + (configVO.HyphenSeparator ? DateTime.Now.ToString("yyyy-MM-dd") : DateTime.Now.ToString("yyyy_MM_dd"));
            folder = JalvaTec.Util.uIO.VerifyAndCreateFolder(folder);
            if (folder != null)
            {
                fileName = JalvaTec.Util.uIO.VerifyAndDuplicateFile(folder, fileName, fileType);
                this._log.DebugFormat("Gravando arquivo {0} no diretório {1}", (object) fileName, (object) folder);
                // The file name is appended directly to the prepared folder; no separator is added
                // here.
                written = JalvaTec.Util.uIO.WriteFile(folder + fileName, data.ToString(), this.GetEncode(configVO));
                if (written)
                    this._log.DebugFormat("Arquivo {0} salvo com sucesso no diretório {1}", (object) fileName, (object) folder);
            }
            if (!written || folder == null)
            {
                this._log.DebugFormat("Falha ao gravar o arquivo {0} no diretório {1}. Salvando arquivo no diretório {2}", (object) fileName, (object) folder, (object) this.PathTemp);
                JalvaTec.Util.uIO.WriteFile(JalvaTec.Util.uIO.VerifyAndCreateFolder(this.PathTemp) + fileName, data.ToString(), this.GetEncode(configVO));
            }
        }

        /// <summary>
        /// Writes one more copy to each additional repository path, creating missing directories
        /// first. Each copy goes through RecordFile, so it also gets the date subfolder and the
        /// PathTemp fallback. An exception from one path stops the loop and reaches the worker's
        /// catch.
        /// </summary>
        public void SaveIntegrationToAdditionalRepositories(string fileName, StringBuilder data, DefaultIntegrationVO config, string fileType)
        {
            foreach (string path in config.AdditionalRepositories)
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                this.RecordFile(path, fileName, data, config, fileType);
            }
        }
    }
}
