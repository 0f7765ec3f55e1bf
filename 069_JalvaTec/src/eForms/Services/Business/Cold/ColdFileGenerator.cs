using iTextSharp.text;
using iTextSharp.text.pdf;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Threading;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.ExportFileFormat;
using JalvaTec.eForms.Services.Cache.Logos;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.Utilities.PDF;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.VO.Report;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.XPath;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public class ColdFileGenerator
    {
        private log4net.ILog _log;
        private ColdConnectionVO _linkedServerConnection;
        private IOutputConnectionService _outConnectionService;
        private IExportFileFormatService _exportFileFormatService;
        private IColdService _coldFileGeneratorService;
        private readonly ColdRequestProcessor _requestProcessor;
        private string _coldWebImagesPath;
        private IDictionary<long, ColdConnectionVO> _coldConnections = new Dictionary<long, ColdConnectionVO>();
        private object _lockConnections = new object();
        private object _lockMasks = new object();
        private int _totalMasksBytes;
        private Dictionary<string, byte[]> _masks = new Dictionary<string, byte[]>();
        private static long _safeInstanceCount = 0;

        public SmartThreadPool SmartThreadPool { get; set; }

        public ColdFileGenerator(int threadCount, ColdRequestProcessor requestProcessor)
        {
            _requestProcessor = requestProcessor;
            _log = LogFactory.Instance.GetLogger(LogFactory.ColdFileGenerator);
            SmartThreadPool = new SmartThreadPool(15000, threadCount, 1, "TGD");
            _outConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
            _exportFileFormatService = (IExportFileFormatService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.ExportFileFormatService);
            _coldFileGeneratorService = (IColdService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Cold);
            _coldFileGeneratorService.ConnectionData = new ColdConnectionVO();
            _coldFileGeneratorService.ConnectionData.databaseConnection = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
            _coldFileGeneratorService.ConnectionData.providerKind = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;
            _coldWebImagesPath = Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.ColdWebFolder, "Content\\Images\\Watermarks");

            Thread executeGCThread = new Thread(new ThreadStart(ExecuteGarbageCollector));
            executeGCThread.Name = "TGB";
            executeGCThread.Start();
        }

        private void ExecuteGarbageCollector()
        {
            while (true)
            {
                _log.Debug("Executando Garbage Collector");
                GC.Collect();
                Thread.Sleep(60000);
            }


        }

        public void QueueFileGenerationItem(ColdRequestDocumentVO document, bool simplifiedHeader)
        {
            RequestDocumentFileType fileType;

            if (document.Package.RequestData.Options.FiscalDocuments && document.Package.RequestData.Options.AssociatedDocs)
                fileType = RequestDocumentFileType.PDFFiscalDocumentAndAssociatedDocuments;
            else if (document.Package.RequestData.Options.FiscalDocuments)
                fileType = RequestDocumentFileType.PDFFiscalDocument;
            else if (document.Package.RequestData.Options.AssociatedDocs)
                fileType = RequestDocumentFileType.PDFAssociatedDocuments;
            else if (document.Package.RequestData.Options.ProcXml)
                fileType = RequestDocumentFileType.XMLProc;
            else if (document.Package.RequestData.Options.ProcCancXml)
                fileType = RequestDocumentFileType.XMLProcCanc;
            else if (document.Package.RequestData.Options.ProcInutXml)
                fileType = RequestDocumentFileType.XMLProcInut;
            else if (!String.IsNullOrEmpty(document.Package.RequestData.Options.OtherPDFs))
                fileType = RequestDocumentFileType.PDFFiscalDocumentAndAssociatedDocuments;
            else // XMLProcEvento
                fileType = RequestDocumentFileType.XMLProcEvento;

            _log.DebugFormat("Enfileirando documento OID {0} do pacote {1}, requisição {2} para geração de {3}", document.OID, document.Package.RequestInstanceId, document.Package.RequestId, fileType.GetDescription());
            object[] stateArgs = new object[] { document, fileType, simplifiedHeader };
            SmartThreadPool.QueueWorkItem(GenerateRequestDocument, stateArgs);
        }

        public void QueueFileGenerationItemCSV(RequestInstance requestInstance)
        {
            _log.DebugFormat("Enfileirando o pacote {0}, requisição {1} para geração de {2}", requestInstance.RequestInstanceId, requestInstance.RequestId, RequestDocumentFileType.CSV.GetDescription());
            object[] stateArgs = new object[] { requestInstance };
            SmartThreadPool.QueueWorkItem(GenerateCSV, stateArgs);
        }

        public void QueueFileGenerationItemReport(RequestInstance requestInstance)
        {
            _log.DebugFormat("Enfileirando o pacote {0}, requisição {1} para geração de {2}", requestInstance.RequestInstanceId, requestInstance.RequestId, RequestDocumentFileType.Report.GetDescription());
            object[] stateArgs = new object[] { requestInstance };
            SmartThreadPool.QueueWorkItem(GenerateReport, stateArgs);
        }

        private ColdConnectionVO GetColdConnection(bool isLinkedServer, long coldConnectionId)
        {
            lock (_lockConnections)
            {
                if (isLinkedServer)
                {
                    if (_linkedServerConnection == null)
                    {
                        _linkedServerConnection = new ColdConnectionVO();
                        _linkedServerConnection.providerKind = DBProviders.SQLServer;
                        _linkedServerConnection.databaseConnection = SelderixReg.Instance.ConnectionString2;
                        _linkedServerConnection.tablename = SelderixReg.Instance.TableCold2;
                        _linkedServerConnection.metadataFile = "specialkind=\"nfe\"";
                    }

                    return _linkedServerConnection;
                }

                if (!_coldConnections.ContainsKey(coldConnectionId))
                {
                    ColdConnectionVO conn = _outConnectionService.FindColdByCode((int)coldConnectionId);
                    if (conn.ExportFileFormat != null && conn.ExportFileFormat.Id > 0)
                    {
                        conn.ExportFileFormat = _exportFileFormatService.GetById(conn.ExportFileFormat.Id);
                    }
                    _coldConnections[coldConnectionId] = conn;
                }

                return _coldConnections[coldConnectionId];
            }
        }


        private object GenerateRequestDocument(object state)
        {

            object[] stateArgs = (object[])state;
            List<ColdRequestDocumentVO> documents = new List<ColdRequestDocumentVO>();
            ColdRequestDocumentVO docToGenerate = (ColdRequestDocumentVO)stateArgs[0];
            RequestDocumentFileType fileType = (RequestDocumentFileType)stateArgs[1];
            bool simplifiedHeader = (bool)stateArgs[2];
            try
            {
                if (_requestProcessor.HasRequestCancelled(docToGenerate.Package.RequestId, docToGenerate.Package.RequestInstanceId))
                {
                    _log.DebugFormat("Não será gerado {0} para documento OID {1} do pacote {2}, requisição {3}, pois a requisição foi cancelada", fileType.GetDescription(), docToGenerate.OID, docToGenerate.Package.RequestInstanceId, docToGenerate.Package.RequestId);
                    return null;
                }
                _log.DebugFormat("Iniciando geração de {0} para documento OID {1} do pacote {2}, requisição {3}", fileType.GetDescription(), docToGenerate.OID, docToGenerate.Package.RequestInstanceId, docToGenerate.Package.RequestId);
                var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Cold);

                coldService.ConnectionData = GetColdConnection(!String.IsNullOrEmpty(docToGenerate.FromLinkedServer) && docToGenerate.FromLinkedServer.ToLower() == "true",
                    docToGenerate.Package.ColdConnectionId);
                DocumentType dcType = DocumentType.NFe;
                if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"nfe\""))
                    dcType = DocumentType.NFe;
                else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"cteos"))
                    dcType = DocumentType.CTeOS;
                else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"cte"))
                    dcType = DocumentType.CTe;
                else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"mdfe\""))
                    dcType = DocumentType.MDFe;

                switch (fileType)
                {
                    case RequestDocumentFileType.PDFFiscalDocumentAndAssociatedDocuments:
                    case RequestDocumentFileType.PDFFiscalDocument:
                    case RequestDocumentFileType.PDFAssociatedDocuments:
                        GeneratePDFFile(documents, coldService, dcType, fileType, docToGenerate);
                        break;
                    case RequestDocumentFileType.XMLProc:
                        GenerateProc(documents, coldService, dcType, docToGenerate, simplifiedHeader);
                        break;
                    case RequestDocumentFileType.XMLProcCanc:
                        GenerateProcCanc(documents, coldService, dcType, docToGenerate);
                        break;
                    case RequestDocumentFileType.XMLProcEvento:
                        GenerateProcEvento(documents, dcType, coldService, docToGenerate);
                        break;
                    case RequestDocumentFileType.XMLProcInut:
                        GenereateProcInut(documents, dcType, coldService, docToGenerate);
                        break;
                    case RequestDocumentFileType.CSV:
                        // Nada a ser implementado aqui pois será gerado por método singular
                        break;
                    default:
                        break;
                }

                if (documents.Count > 0)
                {
                    foreach (var doc in documents)
                    {
                        if (doc.Package.RequestData.Options.DirectoryOptions?.DirectoryRequest ?? false)
                        {
                            bool isProcXml;
                            string outputFilePath;

                            var connection = _outConnectionService.FindColdByCode(doc.Package.RequestData.Options.DirectoryOptions.ColdConnectionId);

                            outputFilePath = connection.coldConfigXml.directoryDocsGeneratorConfig.DocsSaveDirectory;

                            _log.DebugFormat("Arquivo {0} para documento OID {1} do pacote {2}, requisição {3}, gerado com sucesso. Salvando documento no diretório {4}", fileType.GetDescription(), doc.OID, doc.Package.RequestInstanceId, doc.Package.RequestId, outputFilePath);

                            if (connection.coldConfigXml.directoryDocsGeneratorConfig.SaveFilesHierarchically)
                            {
                                outputFilePath = Path.Combine(outputFilePath, DateTime.Now.Year.ToString(), DateTime.Now.Month.ToString(), DateTime.Now.Day.ToString());
                            }

                            isProcXml = fileType.IsEqualsAny(new RequestDocumentFileType[] { RequestDocumentFileType.XMLProc, RequestDocumentFileType.PDFFiscalDocumentAndAssociatedDocuments, RequestDocumentFileType.PDFFiscalDocument });

                            if (connection.coldConfigXml.directoryDocsGeneratorConfig.SaveDocsInEventFolder &&  !isProcXml)
                                outputFilePath = Path.Combine(outputFilePath, "eventos");

                            if (!Directory.Exists(outputFilePath))
                                Directory.CreateDirectory(outputFilePath);

                            string fileName = doc.FileName;

                            if (connection.coldConfigXml.directoryDocsGeneratorConfig.UseDocKeyAsFileName)
                            {
                                if (isProcXml)
                                {
                                    fileName = fileName.Split('_')[0];
                                    if (!fileName.Contains(new string[] { ".pdf", ".xml" }))
                                        fileName += Path.GetExtension(doc.FileName);
                                }

                                fileName = fileName.ToUpper().Replace("NFE", "").Replace("CTE", "").Replace("MDFE", "");
                            }

                            File.WriteAllBytes(Path.Combine(outputFilePath, fileName), doc.DocumentData);
                        } else
                        {
                            _log.DebugFormat("Arquivo {0} para documento OID {1} do pacote {2}, requisição {3}, gerado com sucesso. Inserindo novo registro na TBREQUESTDOCUMENT", fileType.GetDescription(), doc.OID, doc.Package.RequestInstanceId, doc.Package.RequestId);
                            // Salvar documento no banco do ColdWeb
                            _coldFileGeneratorService.InsertRequestDocument(doc);
                        }

                        _log.DebugFormat("Finalizada geração de {0} para documento OID {1} do pacote {2}, requisição {3}", fileType.GetDescription(), doc.OID, doc.Package.RequestInstanceId, doc.Package.RequestId);
                    }
                }
            }
            catch (Exception ex)
            {

                _log.ErrorFormat("Erro na geração de {0} para documento OID {1} do pacote {2}, requisição {3} - Detalhes: {4}", fileType.GetDescription(), docToGenerate.OID, docToGenerate.Package.RequestInstanceId, docToGenerate.Package.RequestId, ex.FormatExceptionMsg());

            } finally
            {
                // Limpa memória explicitamente para evitar crescimento descontrolado em processamentos muito grandes
                documents.Clear();
                documents = null;
            }

            docToGenerate.Package.TotalDocumentsGenerated++;

            docToGenerate = null;

            return null;
        }

        private void GenereateProcInut(IList<ColdRequestDocumentVO> documents, DocumentType dcType, IColdService coldService, ColdRequestDocumentVO docToGenerate)
        {
            List<string> coldColumns = new List<string>();

            coldColumns.Add("XML_CANC");

            string xmlProcInut = coldService.GetProcInutByID(docToGenerate.OID);

            if (string.IsNullOrWhiteSpace(xmlProcInut))
            {
                _log.ErrorFormat("Não foi localizado a inutilização com ID {0} na base de dados", docToGenerate.OID);
                return;
            }
            xmlProcInut = xmlProcInut.DeCompress();

            var xmlDoc = XDocument.Parse(xmlProcInut);
            var idElement = xmlDoc.FindElement("infInut");
            var idAttribute = idElement?.FindAttribute("Id").ValueOrDefault();
            var tpProc = dcType switch
            {
                DocumentType.NFe => "_procInutNFe.xml",
                DocumentType.CTeOS => "_procInutCTeOS.xml",
                DocumentType.CTe => "_procInutCTe.xml",
                _ => "_procInutMDFe.xml"
            };

            string fileName = idAttribute + tpProc;

            if (coldService.ConnectionData.ExportFileFormat != null)
            {
                fileName = coldService.ConnectionData.ExportFileFormat.Config.NullifyName.ReplaceDynamicDataForNullify(xmlProcInut) + ".xml";
                fileName = VerifyDuplicateFileNames(documents, fileName);
                uIO.RemoveSpecialCharsFromFileName(ref fileName);
            }

            docToGenerate.FileName = fileName;
            docToGenerate.DocumentData = Encoding.UTF8.GetBytes(xmlProcInut);

            documents.Add(docToGenerate);
        }

        private void GeneratePDFFile(IList<ColdRequestDocumentVO> documents, IColdService coldService, DocumentType dcType, RequestDocumentFileType fileType, ColdRequestDocumentVO docToGenerate)
        {
            List<DocumentPage> docContents = new List<DocumentPage>();
            var isDocBoleto = false;

            if (docToGenerate.Package.RequestData.Options.FiscalDocuments)
            {
                docContents.AddRange(coldService.RetrieveAllDocumentPages(docToGenerate.OID, dcType == DocumentType.NFe ? "DOC_NFE" : 
                    dcType.IsEqualsAny(new DocumentType[] { DocumentType.CTe, DocumentType.CTeOS }) ? "DOC_CTE" : "DOC_MDFE"));

                foreach (var docPage in docContents)
                    docPage.Content = docPage.Content.DeCompress();
            }

            //Recupera FDFs adicionais do campo EXTRADOCS
            List<string> coldColumns = new List<string>();

            coldColumns.Add("IDE_ID");

            if (docToGenerate.Package.RequestData.Options.AssociatedDocs || !string.IsNullOrEmpty(docToGenerate.Package.RequestData.Options.OtherPDFs))
                coldColumns.Add("EXTRADOCS");

            if (dcType.IsEqualsAny(new DocumentType[] { DocumentType.CTe, DocumentType.CTeOS }))
                coldColumns.Add("XML_CTE");
            else if (dcType == DocumentType.NFe)
                coldColumns.Add("XML_NFE");
            else
                coldColumns.Add("XML_MDFE");

            coldColumns.Add("XML_AUT");
            coldColumns.Add("XML_DADOSADIC");

            var coldDs = coldService.GetColdRegisterValues(docToGenerate.OID, coldColumns);

            //PATCH PARA MANIFESTAÇÃO
            if (dcType.IsEqualsAny(new DocumentType[] { DocumentType.CTe, DocumentType.CTeOS }))
            {
                var xmlCTE = coldDs.Tables[0].Rows[0]["XML_CTE"].ToString().DeCompress();
                foreach (var docPage in docContents)
                    docPage.Content = docPage.Content.ReplaceFDFCSTAndTpDocValues(xmlCTE);
            }

            string dadosAdic = coldDs.Tables[0].Rows[0]["XML_DADOSADIC"].ToString();

            Dictionary<string, byte[]> qrCodeImages = new Dictionary<string, byte[]>();

            byte[] logoImageBytes = null;

            if (dcType.IsEqualsAny(new DocumentType[] { DocumentType.MDFe }))
            {
                string xmlMDFe = coldDs.Tables[0].Rows[0]["XML_MDFe"].ToString().DeCompress();
                if (xmlMDFe.Contains("qrCodMDFe"))
                {
                    XDocument infMDFeXmlDoc = XDocument.Parse(xmlMDFe);
                    string qrCode = infMDFeXmlDoc.FindElement("infMDFeSupl").FindChild("qrCodMDFe")?.ValueOrDefault();
                    qrCodeImages["INFMDFESUPL_QRCODMDFE"] = QrCode.QRGen(qrCode);
                }
            }
            if (dcType.IsEqualsAny(new DocumentType[] { DocumentType.CTe }))
            {
                string xmlCTe = coldDs.Tables[0].Rows[0]["XML_CTe"].ToString().DeCompress();
                if (xmlCTe.Contains("qrCodCTe"))
                {
                    XDocument infMDFeXmlDoc = XDocument.Parse(xmlCTe);
                    string qrCode = infMDFeXmlDoc.FindElement("infCTeSupl").FindChild("qrCodCTe")?.ValueOrDefault();
                    qrCodeImages["INFCTESUPL_QRCODCTE"] = QrCode.QRGen(qrCode);
                }
            }
            if (dcType.IsEqualsAny(new DocumentType[] { DocumentType.NFe }))
            {
                foreach (var docPage in docContents)
                {
                    if (docPage.Content.Contains("PIX_QRCODE"))
                    {
                        var maskField = "PIX_QRCODE";
                        var stringStart = "<< /T(PIX_QRCODE) /V(";
                        var start = docPage.Content.IndexOf(stringStart);
                        var end = docPage.Content.IndexOf(") >>", start);

                        var field = docPage.Content.Substring(start + stringStart.Length, end - (start + stringStart.Length));

                        docPage.QrCode[maskField] = QrCode.QRGen(field);

                        docPage.Content = docPage.Content.Replace(stringStart + field + ") >>", String.Empty);
                    }
                }
            }

            if (!String.IsNullOrEmpty(dadosAdic))
            {
                dadosAdic = dadosAdic.DeCompress();
                XDocument dadosAdicXmlDoc = XDocument.Parse(dadosAdic);
                var dadosAdicCodigoBarra = dadosAdicXmlDoc.Descendants("dadosAdicCodigoBarra")
                    .Select(code => new
                    {
                        Campo = code.Element("campo").Value,
                        Codigo = code.Element("codigo").Value,
                        Tipo = code.Element("tipo").Value
                    });

                if (dadosAdicCodigoBarra.Any())
                {
                    foreach (var code in dadosAdicCodigoBarra.Where(code => code.Tipo.Equals("QRCODE")))
                    {
                        var key = $"DADOSADIC_{code.Campo}";

                        qrCodeImages[key] = QrCode.QRGen(code.Codigo);
                    }
                }

                if (dadosAdic.IndexOf("dadosAdicLogo") > -1)
                {
                    var decodedLogoData = dadosAdicXmlDoc.Descendants("dadosAdicLogo").Select(dataLogo => new
                    {
                        Name = dataLogo.Value
                    }).First();

                    if (decodedLogoData != null && !String.IsNullOrWhiteSpace(decodedLogoData.Name))
                    {
                        LogoVO logo = LogoCacheManager.Instance.FindLogoByName(decodedLogoData.Name);
                        if (logo != null) logoImageBytes = logo.Data;
                    }
                }
            }

            if (docToGenerate.Package.RequestData.Options.AssociatedDocs)
            {
                string extraDocsFDFs = coldDs.Tables[0].Rows[0]["EXTRADOCS"].ToString().DeCompress();

                if (!String.IsNullOrEmpty(extraDocsFDFs))
                {
                    List<DocumentPage> retryUntilRetrived = new List<DocumentPage>();
                    IDictionary<string, byte[]> extraDocsQrCodeImages = new Dictionary<string, byte[]>();

                    var xmlSAPDoc = XDocument.Parse(extraDocsFDFs);
                    var extraDocuments = xmlSAPDoc.FindElement("ExtraDocuments").FindChildren("Document");

                    string eventoRejeitado = string.Empty;

                    foreach (var doc in extraDocuments)
                    {
                        DocumentPage docPage = new DocumentPage(); ;
                        bool isBoleto;
                        string reportType;

                        reportType = doc.ToString().GetTagValue("FormName");
                        isBoleto = Regex.IsMatch(doc.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), "/T\\(DOCUMENTO_EVENTO_TPEVENTO\\) /V\\(110110\\)");

                        if (isBoleto)
                        {
                            var HasFindNsEvento = Convert.ToInt32(Regex.Match(doc.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), "/T\\(DOCUMENTO_EVENTO_NSEQEVENTO\\) /V\\(\\d*\\)").ToString().OnlyNumerics());
                            foreach (var docFind in extraDocuments)
                            {
                                var isFind = Regex.IsMatch(docFind.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), "/T\\(DOCUMENTO_EVENTO_TPEVENTO\\) /V\\(110110\\)");
                                if (isFind)
                                {
                                    var nsEvento = Convert.ToInt32(Regex.Match(docFind.ToString().Replace("DOCUMENTO_DOCUMENTO_", "DOCUMENTO_"), "/T\\(DOCUMENTO_EVENTO_NSEQEVENTO\\) /V\\(\\d*\\)").ToString().OnlyNumerics());
                                    if (nsEvento >= HasFindNsEvento)
                                        eventoRejeitado = docFind.ToString();
                                }

                            }
                        }
                        else
                        {
                            docPage.MaskId = reportType;
                            docPage.Content = doc.FindChild("FDF").ToString().Replace("<![CDATA[", "");
                            docPage.Content = docPage.Content.Substring(0, docPage.Content.Length - 3);

                            if (docPage.Content.Contains("BOLETO_QRCODE"))
                            {
                                isDocBoleto = true;

                                var maskField = "BOLETO_QRCODE";
                                var stringStart = "(BOLETO_QRCODE) /V(";
                                var maskFieldRemove = "BOLETO_PIXCOPIAECOLA";
                                if (docPage.Content.Contains("DOCUMENTO_BOLETO_QRCODE"))
                                {
                                    maskField = "DOCUMENTO_BOLETO_QRCODE";
                                    stringStart = "(DOCUMENTO_BOLETO_QRCODE) /V(";
                                }


                                var start = docPage.Content.IndexOf(stringStart);
                                var end = docPage.Content.IndexOf(") >>", start);

                                var field = docPage.Content.Substring(start + stringStart.Length, end - (start + stringStart.Length));

                                docPage.QrCode[maskField] = QrCode.QRGen(field);

                                docPage.Content = docPage.Content.Replace(maskField, maskFieldRemove);
                            }
                            if (docPage.Content.Contains("PIX_QRCODE"))
                            {
                                var maskField = "PIX_QRCODE";
                                var stringStart = "<< /T(PIX_QRCODE) /V(";

                                var start = docPage.Content.IndexOf(stringStart);
                                var end = docPage.Content.IndexOf(") >>", start);

                                var field = docPage.Content.Substring(start + stringStart.Length, end - (start + stringStart.Length));

                                docPage.QrCode[maskField] = QrCode.QRGen(field);

                                docPage.Content = docPage.Content.Replace(stringStart + field + ") >>", String.Empty);
                            }


                            docContents.Add(docPage);
                        }

                    }
                    if (!string.IsNullOrWhiteSpace(eventoRejeitado))
                    {
                        XDocument eventoRejeitadoDOC = XDocument.Parse(eventoRejeitado);
                        string reportType = eventoRejeitadoDOC.ToString().GetTagValue("FormName");
                        DocumentPage docPage = new DocumentPage();
                        docPage.MaskId = reportType;
                        docPage.Content = eventoRejeitadoDOC.FindElement("Document").FindChild("FDF").ToString().Replace("<![CDATA[", "");
                        docPage.Content = docPage.Content.Substring(0, docPage.Content.Length - 3);
                        docContents.Add(docPage);
                    }
                }
            }

            if (!string.IsNullOrEmpty(docToGenerate.Package.RequestData.Options.OtherPDFs))
            {
                string extraDocsFDFs = coldDs.Tables[0].Rows[0]["EXTRADOCS"].ToString().DeCompress();

                if (!String.IsNullOrEmpty(extraDocsFDFs))
                {
                    List<DocumentPage> retryUntilRetrived = new List<DocumentPage>();

                    var xmlSAPDoc = XDocument.Parse(extraDocsFDFs);
                    var extraDocuments = xmlSAPDoc.FindElement("ExtraDocuments").FindChildren("Document");
                    var reportsType = docToGenerate.Package.RequestData.Options.OtherPDFs.Split(',').ToList();

                    foreach (var doc in extraDocuments)
                    {
                        if (reportsType.Exists(x => doc.ToString().Contains(x)))
                        {
                            DocumentPage docPage = new DocumentPage();
                            var reportType = doc.ToString().GetTagValue("FormName");

                            docPage.MaskId = reportType;
                            docPage.Content = doc.FindChild("FDF").ToString().Replace("<![CDATA[", "");
                            docPage.Content = docPage.Content.Substring(0, docPage.Content.Length - 3);

                            docContents.Add(docPage);
                        }

                    }
                }
            }

            

            if (docContents.Count == 0)
            {
                _log.DebugFormat("Não foram encontradas informações no Cold para gerar {0} para documento OID {1} do pacote {2}, requisição {3}. Este documento não será incluído no arquivo ZIP gerado", fileType.GetDescription(), docToGenerate.OID, docToGenerate.Package.RequestInstanceId, docToGenerate.Package.RequestId);
                return;
            }

            var doctoId = coldDs.Tables[0].Rows[0]["IDE_ID"].ToString();
            List<MemoryStream> pagesStreams = new List<MemoryStream>();
            string maskOption = null;

            if (docToGenerate.Package.RequestData.Options.IsReseller)
            {
                maskOption = Path.Combine(_coldWebImagesPath, "copy_watermark.png");

                if (docToGenerate.Status == 101)
                    maskOption = Path.Combine(_coldWebImagesPath, "cancelled_copy_watermark.png");
            }
            else
            {
                switch (docToGenerate.Status)
                {
                    case 101:
                        maskOption = Path.Combine(_coldWebImagesPath, "cancelled_watermark.png");
                        break;
                    case 110:
                        maskOption = Path.Combine(_coldWebImagesPath, "forbidden_watermark.png");
                        break;
                    case 128:
                        maskOption = Path.Combine(_coldWebImagesPath, "annulment_watermark.png");
                        break;
                    case 129:
                        maskOption = Path.Combine(_coldWebImagesPath, "substituido_watermark.png");
                        break;
                    case 132:
                        maskOption = Path.Combine(_coldWebImagesPath, "closed_watermark.png");
                        break;
                    case 130:
                    case 131:
                        break;
                }
            }

            foreach (var doc in docContents)
            {
                _log.Debug("processando pdf");
                MemoryStream outputReferenceNF;
                using (outputReferenceNF = new MemoryStream())
                {
                    var mask = GetMaskBytes(doc.MaskId, coldService);
                    doc.Content = doc.Content.SincronizeAcroFieldsWithRegisters(mask, doc.MaskId);

                    PdfReader reader = new PdfReader(mask);

                    reader.RemoveUsageRights();

                    PdfStamper stamper = new PdfStamper(reader, outputReferenceNF);


                    if (maskOption != null)
                    {
                        var gif = iTextSharp.text.Image.GetInstance(maskOption);
                        var pageSize = reader.GetPageSizeWithRotation(1);
                        gif.SetAbsolutePosition((pageSize.Width - gif.Width) / 2, (pageSize.Height - gif.Height) / 2);

                        PdfContentByte overContent = stamper.GetOverContent(1);
                        overContent.AddImage(gif);
                    }

                    if (qrCodeImages.Count > 0 || doc.QrCode.Count > 0)
                    {
                        if (isDocBoleto || (qrCodeImages.Count < 1 && doc.QrCode.Count > 0))
                            qrCodeImages = doc.QrCode;

                        PdfUtil.GenerateQrCodeImage(reader, stamper, qrCodeImages);
                    }

                    if (logoImageBytes != null)
                        PdfUtil.GenerateLogoImage(reader, stamper, logoImageBytes);

                    string fdfContent = doc.Content;

                    FdfReader fdfReader = new FdfReader(System.Text.Encoding.Default.GetBytes(doc.Content.ValidateFdf()));

                    AcroFields fields = stamper.AcroFields;

                    fields.SetFields(fdfReader);
                    stamper.Close();

                    reader.Close();
                    outputReferenceNF.Close();
                }
                pagesStreams.Add(outputReferenceNF);
            }

            var id = Interlocked.Increment(ref _safeInstanceCount); ;
            string zipPath = Path.Combine(_requestProcessor.GeneratedFilesDirectory, id + "_grouped.pdf");
            string outputPath = Path.Combine(_requestProcessor.GeneratedFilesDirectory, id + "_" + doctoId + ".pdf");

            using (FileStream stream = new FileStream(zipPath, FileMode.OpenOrCreate))
            {
                Document document = new Document();
                PdfCopy writer = new PdfCopy(document, stream);

                document.Open();
                try
                {
                    foreach (var docStream in pagesStreams)
                    {
                        PdfReader reader = new PdfReader(docStream.ToArray());
                        for (int i = 1; i <= reader.NumberOfPages; i++)
                        {
                            writer.AddPage(writer.GetImportedPage(reader, i));
                        }
                    }
                }
                finally
                {
                    document.Close();
                }
            } // end using Document

            // execult ghost script
            Assembly assem = Assembly.GetExecutingAssembly();
            string assemlocation = Path.GetDirectoryName(assem.Location);
            assemlocation = Path.Combine(assemlocation, "GS");
            assemlocation = assemlocation + @"\" + Path.GetFileName(JalvaTec.Services.Util.RegConfig.Instance.GSWINCPath);

            string embedFont = JalvaTec.Services.Util.RegConfig.Instance.GsEmbedFonts;

            string argumento = @"-dNOPAUSE -dBATCH -q -r100 -sDEVICE=pdfwrite -dEmbedAllFonts=false -dOptimize=true -sOutputFile=""" + outputPath + @""" -c "".setpdfwrite <</AlwaysEmbed[" + embedFont + @"]>> setdistillerparams"" -f """ + zipPath + "\"";
            uUtil.ExecuteProcess(assemlocation, argumento);
            pagesStreams.Clear();

            var docName = doctoId + ((fileType == RequestDocumentFileType.PDFAssociatedDocuments) ? "_docs" : "") + ".pdf";

            if (coldService.ConnectionData.ExportFileFormat != null)
            {
                string xml = string.Empty;
                if (dcType.IsEqualsAny(new DocumentType[] { DocumentType.CTe, DocumentType.CTeOS }))
                    xml = coldDs.Tables[0].Rows[0]["XML_CTE"].ToString();
                else if (dcType == DocumentType.NFe)
                    xml = coldDs.Tables[0].Rows[0]["XML_NFE"].ToString();
                else
                    xml = coldDs.Tables[0].Rows[0]["XML_MDFE"].ToString();

                var auth = coldDs.Tables[0].Rows[0]["XML_AUT"].ToString();

                var xmlProc = GetProcXml(xml, auth, dcType);

                docName = (fileType != RequestDocumentFileType.PDFAssociatedDocuments ? coldService.ConnectionData.ExportFileFormat.Config.AuthorizationName : coldService.ConnectionData.ExportFileFormat.Config.DocsName).ReplaceDynamicData(xmlProc) + ".pdf";
                docName = VerifyDuplicateFileNames(documents, docName);
                uIO.RemoveSpecialCharsFromFileName(ref docName);
            }

            docToGenerate.DocumentData = File.ReadAllBytes(outputPath);
            docToGenerate.FileName = docName;

            documents.Add(docToGenerate);

            try
            {
                //Ao excluir este bloqueio não é possível excluir todos os arquivos PDF criados.
                File.Delete(zipPath);
                File.Delete(outputPath);
            }
            catch
            { }
        }

        private string GetProcXml(string xml, string auth, DocumentType docType)
        {
            XmlManipulation x = new XmlManipulation();

            xml = XDocument.Parse(xml.DeCompress()).ToString(SaveOptions.DisableFormatting);

            if (!String.IsNullOrEmpty(auth)) auth = auth.DeCompress();

            if (docType == DocumentType.NFe)
            {
                x.ExecuteXMLReader(xml, "NFe", "NFe", true);
                xml = x.XMLResult;

                if (auth.Trim() != "")
                {
                    x.ExecuteXMLReader(auth, "infProt", "infProt", true);
                    auth = x.XMLResult;
                }
            }

            xml = xml.RemoveExtraDocuments();
            xml = xml.MakeCanonical();

            return B2BHelper.GetXmlB2B(xml, auth, -1, false);
        }

        private byte[] GetMaskBytes(string maskName, IColdService coldService)
        {
            lock (_lockMasks)
            {
                if (!_masks.ContainsKey(maskName))
                {
                    List<string> remove = new List<string>();

                    foreach (var key in _masks.Keys)
                    {
                        if (_totalMasksBytes < 40 * 1000000)
                        {
                            break;
                        }

                        remove.Add(key);
                        _totalMasksBytes -= _masks[key].Length;
                    }

                    foreach (var key in remove)
                        _masks.Remove(key);

                    var retrived = coldService.RetrieveLayoutFile(maskName);

                    _totalMasksBytes += retrived.Length;

                    _masks[maskName] = retrived;
                }

                return _masks[maskName];
            }
        }



        private void GenerateProc(IList<ColdRequestDocumentVO> documents, IColdService coldService, DocumentType dcType, ColdRequestDocumentVO docToGenerate, bool simplifiedHeader)
        {
            List<string> coldColumns = new List<string>();

            coldColumns.Add("IDE_ID");

            string docColName = string.Empty;
            switch (dcType)
            {
                case DocumentType.NFe:
                    docColName = "XML_NFE";
                    break;
                case DocumentType.CTe:
                case DocumentType.CTeOS:
                    docColName = "XML_CTE";
                    break;
                case DocumentType.MDFe:
                    docColName = "XML_MDFE";
                    break;
            }

            coldColumns.Add(docColName);
            coldColumns.Add("XML_AUT");

            var coldDs = coldService.GetColdRegisterValues(docToGenerate.OID, coldColumns);

            string xml = coldDs.Tables[0].Rows[0][docColName].ToString().DeCompress();
            xml = XDocument.Parse(xml).ToString(SaveOptions.DisableFormatting);
            xml = xml.MakeCanonical();

            string auth = coldDs.Tables[0].Rows[0]["XML_AUT"].ToString().DeCompress();
            string xmlProc = B2BHelper.GetXmlB2B(xml, auth, -1, simplifiedHeader);

            docToGenerate.DocumentData = Encoding.UTF8.GetBytes(xmlProc);

            string doctoId = coldDs.Tables[0].Rows[0]["IDE_ID"].ToString();
            string oidDoc = coldDs.Tables[0].Rows[0]["IDE_ID"].ToString();

            string tpProc = dcType switch
            {
                DocumentType.NFe => "_procNFe.xml",
                DocumentType.CTeOS => "_procCTeOS.xml",
                DocumentType.CTe => "_procCTe.xml",
                _ => "_procMDFe.xml"
            };

            string fileName = oidDoc + tpProc;

            if (coldService.ConnectionData.ExportFileFormat != null)
            {
                fileName = coldService.ConnectionData.ExportFileFormat.Config.AuthorizationName.ReplaceDynamicData(xmlProc) + ".xml";
                fileName = VerifyDuplicateFileNames(documents, fileName);
            }

            uIO.RemoveSpecialCharsFromFileName(ref fileName);

            docToGenerate.FileName = fileName;

            documents.Add(docToGenerate);

            coldDs = null;
            xml = null;
            auth = null;
            xmlProc = null;
        }

        private string VerifyDuplicateFileNames(IList<ColdRequestDocumentVO> documents, string fileName, int indice = 1)
        {
            
            if (documents.ToList().Find(x => x.FileName == fileName) != null)
            {
                fileName = fileName.Replace(".xml", $"({indice}).xml");
                fileName = VerifyDuplicateFileNames(documents, fileName, indice = indice + 1);
            }
            
            return fileName;
        }

        private void GenerateProcCanc(IList<ColdRequestDocumentVO> documents, IColdService coldService, DocumentType dcType, ColdRequestDocumentVO docToGenerate)
        {
            List<string> coldColumns = new List<string>();

            coldColumns.Add("IDE_ID");
            coldColumns.Add("XML_CANC");

            var coldDs = coldService.GetColdRegisterValues(docToGenerate.OID, coldColumns);
            var oidDoc = coldDs.Tables[0].Rows[0]["IDE_ID"].ToString();

            var tpProc = dcType switch
            {
                DocumentType.NFe => "_procCancNFe.xml",
                DocumentType.CTeOS => "_procCancCTeOS.xml",
                DocumentType.CTe => "_procCancCTe.xml",
                _ => "_procCancMDFe.xml"
            };

            string fileName = oidDoc + tpProc;
            var xmlCanc = coldDs.Tables[0].Rows[0]["XML_CANC"].ToString().DeCompress();
            docToGenerate.FileName = fileName;
            if (string.IsNullOrEmpty(xmlCanc) && dcType.IsEqualsAny(new DocumentType[] {
                    DocumentType.NFe, DocumentType.MDFe, DocumentType.CTe, DocumentType.CTeOS
                }))
            {
                if (coldService.HaveEventsByOid(docToGenerate.OID, coldService.ConnectionData.tablename))
                {
                    var events = coldService.FindEventsByOid(docToGenerate.OID, coldService.ConnectionData.tablename);

                    var evento = events.LastOrDefault(e => e.TpEvento == 1 || e.TpEvento == 8);

                    if (evento != null) xmlCanc = evento.XmlProcEvento;
                    docToGenerate.FileName = docToGenerate.FileName.Replace("_procCancNFe.xml", "_procEventoCancNFe.xml");
                    if (dcType == DocumentType.CTeOS)
                        docToGenerate.FileName = docToGenerate.FileName.Replace("_procCancCTe.xml", "_procEventoCancCTeOS.xml");
                    else
                        docToGenerate.FileName = docToGenerate.FileName.Replace("_procCancCTe.xml", "_procEventoCancCTe.xml");

                    docToGenerate.FileName = docToGenerate.FileName.Replace("_procCancMDFe.xml", "_procEventoCancMDFe.xml");
                }
            }

            if (coldService.ConnectionData.ExportFileFormat != null)
            {
                docToGenerate.FileName = coldService.ConnectionData.ExportFileFormat.Config.CancellationName.ReplaceDynamicDataForEvent(xmlCanc) + ".xml";
                docToGenerate.FileName = VerifyDuplicateFileNames(documents, docToGenerate.FileName);
                uIO.RemoveSpecialCharsFromFileName(ref docToGenerate.FileName);
            }

            docToGenerate.DocumentData = Encoding.UTF8.GetBytes(xmlCanc);



            documents.Add(docToGenerate);

            coldDs = null;
            xmlCanc = null;
        }

        private void GenerateProcEvento(List<ColdRequestDocumentVO> documents, DocumentType dcType, IColdService coldService, ColdRequestDocumentVO docToGenerate)
        {
            List<string> coldColumns = new List<string>();
            coldColumns.Add("IDE_ID");

            var coldDs = coldService.GetColdRegisterValues(docToGenerate.OID, coldColumns);

            string key = coldDs.Tables[0].Rows[0]["IDE_ID"].ToString();

            coldColumns = null;
            coldDs = null;

            IList<ColdNFeEventVO> events = new List<ColdNFeEventVO>();

            if (docToGenerate.EventId > 0)
            {
                var evento = coldService.FindEventById(docToGenerate.EventId, coldService.ConnectionData.tablename);
                if (evento != null) events.Add(evento);
            }
            else
            {
                events = coldService.FindEventsByOid(docToGenerate.OID, coldService.ConnectionData.tablename);
            }

            foreach (var item in events)
            {
                if (!item.XmlProcEvento.Contains("<Signature xmlns"))
                    item.XmlProcEvento = item.XmlProcEvento.Replace("<Signature>", "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\">");
            }


            if (events.Count > 0)
            {
                if (!docToGenerate.Package.RequestData.Options.AllEvents)
                {
                    Dictionary<byte, ColdNFeEventVO> distinctEvents = new Dictionary<byte, ColdNFeEventVO>();
                    foreach (var event2 in events)
                    {
                        if (!distinctEvents.ContainsKey(event2.TpEvento))
                        {
                            distinctEvents.Add(event2.TpEvento, event2);
                        }
                    }

                    events = new List<ColdNFeEventVO>(distinctEvents.Values);
                    distinctEvents = null;
                }

                foreach (var _event in events)
                {
                    var xmlFilename = GenerateProcEventFileName(documents, coldService, key, _event, dcType);

                    var eventDocument = CreateColdRequestDocument(docToGenerate, Encoding.UTF8.GetBytes(_event.XmlProcEvento), xmlFilename);

                    documents.Add(eventDocument);

                    if (_event.EventExtraDoc != null && !(docToGenerate.Package.RequestData.Options.DirectoryOptions?.DirectoryRequest ?? false))
                    {
                        _event.EventExtraDoc.FileName = Path.GetFileNameWithoutExtension(xmlFilename);
                        var extraDocument = CreateColdRequestDocument(docToGenerate, Convert.FromBase64String(_event.EventExtraDoc.FileBase64), _event.EventExtraDoc.FileNameWithExtension);

                        documents.Add(extraDocument);
                    }

                }
            }
        }

        private ColdRequestDocumentVO CreateColdRequestDocument(ColdRequestDocumentVO docToGenerate, byte[] data, string fileName)
        {
            var newDocument = new ColdRequestDocumentVO();

            newDocument.FromLinkedServer = docToGenerate.FromLinkedServer;
            newDocument.OID = docToGenerate.OID;
            newDocument.Package = docToGenerate.Package;
            newDocument.RequestDocumentId = docToGenerate.RequestDocumentId;
            newDocument.Status = docToGenerate.Status;
            newDocument.DocumentData = data;
            newDocument.FileName = fileName;

            return newDocument;
        }

        private string GenerateProcEventFileName(List<ColdRequestDocumentVO> documents, IColdService coldService, string key, ColdNFeEventVO evento, DocumentType dcType)
        {
            var tpProc = dcType switch
            {
                DocumentType.NFe => "procEventoNFe",
                DocumentType.CTeOS => "procEventoCTeOS",
                DocumentType.CTe => "procEventoCTe",
                _ => "procEventoMDFe"
            };

            string fileName = $"{key}_{tpProc}_{EventsHelper.GetTpEventoCode((JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)evento.TpEvento)}_{evento.NSeq}.xml";
            if (coldService.ConnectionData.ExportFileFormat != null)
            {
                fileName = coldService.ConnectionData.ExportFileFormat.Config.EventName.ReplaceDynamicDataForEvent(evento.XmlProcEvento) + ".xml";
                fileName = VerifyDuplicateFileNames(documents, fileName);
                uIO.RemoveSpecialCharsFromFileName(ref fileName);
            }
            return fileName;
        }


        private object GenerateCSV(object state)
        {
            object[] stateArgs = (object[])state;
            RequestInstance docToGenerate = (RequestInstance)stateArgs[0];
            if (_requestProcessor.HasRequestCancelled(docToGenerate.RequestId, docToGenerate.RequestInstanceId))
            {
                _log.DebugFormat("Não será gerado o arquivo CSV para o pacote {0}, requisição {1}, pois a requisição foi cancelada", docToGenerate.RequestInstanceId, docToGenerate.RequestId);
                return null;
            }

            ColdRequestDocumentVO newDocToGenerate;
            if (docToGenerate.RequestData.RequestSource == RequestSource.Monitor)
            {
                _log.DebugFormat("Iniciando criação do arquivo CSV solicitado pelo e-monitor - Processados. Requisição: {0}", docToGenerate.RequestId);
                newDocToGenerate = CreateMonitorCSVFile(docToGenerate);
                _log.DebugFormat("Finalizando criação do arquivo CSV solicitado pelo e-monitor - Processados. Requisição: {0}", docToGenerate.RequestId);
            }
            else if (docToGenerate.RequestData.RequestSource == RequestSource.MonitorEntry)
            {
                _log.DebugFormat("Iniciando criação do arquivo CSV solicitado pelo e-monitor - Entrada. Requisição: {0}", docToGenerate.RequestId);
                newDocToGenerate = CreateMonitorCSVEntryFile(docToGenerate);
                _log.DebugFormat("Finalizando criação do arquivo CSV solicitado pelo e-monitor - Entrada. Requisição: {0}", docToGenerate.RequestId);
            }
            else
            {
                _log.DebugFormat("Iniciando criação do arquivo CSV solicitado pelo e-ColdWeb. Requisição: {0}", docToGenerate.RequestId);
                newDocToGenerate = CreateColdCSVFile(docToGenerate);
                _log.DebugFormat("Finalizando criação do arquivo CSV solicitado pelo e-ColdWeb. Requisição: {0}", docToGenerate.RequestId);
            }

            _log.DebugFormat("Arquivo {0} do pacote {1}, requisição {2}, gerado com sucesso. Inserindo novo registro na TBREQUESTDOCUMENT", RequestDocumentFileType.CSV.GetDescription(), docToGenerate.RequestInstanceId, docToGenerate.RequestId);

            // Salvar documento no banco do ColdWeb
            _coldFileGeneratorService.InsertRequestDocument(newDocToGenerate);
            _log.DebugFormat("Finalizada geração do pacote CSV {0}, requisição {1}", docToGenerate.RequestInstanceId, docToGenerate.RequestId);

            docToGenerate.TotalDocumentsGenerated++;
            return null;
        }

        private object GenerateReport(object state)
        {
            object[] stateArgs = (object[])state;
            RequestInstance docToGenerate = (RequestInstance)stateArgs[0];
            if (_requestProcessor.HasRequestCancelled(docToGenerate.RequestId, docToGenerate.RequestInstanceId))
            {
                _log.DebugFormat("Não será gerado o arquivo xlsx para o pacote {0}, requisição {1}, pois a requisição foi cancelada", docToGenerate.RequestInstanceId, docToGenerate.RequestId);
                return null;
            }

            ColdRequestDocumentVO newDocToGenerate;
            try
            {
                newDocToGenerate = CreateColdReportFile(docToGenerate);

                _log.DebugFormat("Arquivo {0} do pacote {1}, requisição {2}, gerado com sucesso. Inserindo novo registro na TBREQUESTDOCUMENT", RequestDocumentFileType.CSV.GetDescription(), docToGenerate.RequestInstanceId, docToGenerate.RequestId);

                // Salvar documento no banco do ColdWeb
                _coldFileGeneratorService.InsertRequestDocument(newDocToGenerate);
            }
            catch (Exception ex)
            {
                _log.DebugFormat("Error na geração do xlsx: Message: {0} - StackTrace: {1}", ex.Message, ex.StackTrace);
                _coldFileGeneratorService.UpdateRequestInstanceStatus(docToGenerate.RequestInstanceId, RequestInstanceStatus.FinishedByError);
            }
            _log.DebugFormat("Finalizada geração do pacote xlsx {0}, requisição {1}", docToGenerate.RequestInstanceId, docToGenerate.RequestId);

            docToGenerate.TotalDocumentsGenerated++;
            return null;
        }

        private ColdRequestDocumentVO CreateMonitorCSVFile(RequestInstance requestInstance)
        {
            var logService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.LogDocument);
            string csvFileData = string.Empty;
            var logFilter = (ProcessManagerFilterVO)CoreUtil.Deserialize(requestInstance.RequestData.MonitorFilter.Text, typeof(ProcessManagerFilterVO));
            logFilter.CurrentPage = 1;
            logFilter.PageSize = 500;
            List<LogDocumentManagerVO> csvData = logService.FindAllLogDocumentManager(logFilter);

            _log.DebugFormat("Quantidade de registros utilizados na paginação: {0}", csvData.Count());
            while (csvData.Count() > 0)
            {
                _log.DebugFormat("Processando página: {0}", logFilter.CurrentPage);
                var memoryCsv = ReportsHelper.GetMonitorCSVReport(csvData, requestInstance.RequestData.ShowDestColumn, requestInstance.RequestData.ShowLastRejectionColumn, logFilter.CurrentPage == 1, requestInstance.RequestData.ShowEmitCnpjColumn, false);
                csvFileData += Encoding.UTF8.GetString(memoryCsv.ToArray());

                logFilter.CurrentPage++;
                csvData = logService.FindAllLogDocumentManager(logFilter);
            }
            _log.DebugFormat("Finalizando montagem do arquivo CSV.");
            byte[] content = Encoding.UTF8.GetBytes(csvFileData);

            var newDocToGenerate = new ColdRequestDocumentVO();

            newDocToGenerate.FromLinkedServer = "false";
            newDocToGenerate.Package = requestInstance;
            newDocToGenerate.Status = 0;
            newDocToGenerate.DocumentData = content;
            newDocToGenerate.FileName = string.Format("{0}_{1}.csv", "Pacote Monitor CSV", DateTime.Now.ToString("yyyyMMddHHmmss"));
            return newDocToGenerate;
        }

        private ColdRequestDocumentVO CreateMonitorCSVEntryFile(RequestInstance requestInstance)
        {
            var entryService = (IEntryDocumentsService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.EntryDocument);
            string csvFileData = string.Empty;
            var entryFilter = (EntryDocumentFilterVO)CoreUtil.Deserialize(requestInstance.RequestData.MonitorFilter.Text, typeof(EntryDocumentFilterVO));
            entryFilter.CurrentPage = 1;
            entryFilter.PageSize = 500;
            List<EntryDocumentManagerVO> csvData = entryService.FindAllEntryDocumentManager(entryFilter);

            _log.DebugFormat("Quantidade de registros utilizados na paginação: {0}", csvData.Count());
            while (csvData.Count() > 0)
            {
                _log.DebugFormat("Processando página: {0}", entryFilter.CurrentPage);
                var memoryCsv = ReportsHelper.GetMonitorCSVReport(csvData, entryFilter.CurrentPage == 1, false);
                csvFileData += Encoding.UTF8.GetString(memoryCsv.ToArray());

                entryFilter.CurrentPage++;
                csvData = entryService.FindAllEntryDocumentManager(entryFilter);
            }
            _log.DebugFormat("Finalizando montagem do arquivo CSV.");
            byte[] content = Encoding.UTF8.GetBytes(csvFileData);

            var newDocToGenerate = new ColdRequestDocumentVO();

            newDocToGenerate.FromLinkedServer = "false";
            newDocToGenerate.Package = requestInstance;
            newDocToGenerate.Status = 0;
            newDocToGenerate.DocumentData = content;
            newDocToGenerate.FileName = string.Format("{0}_{1}.csv", "Pacote Monitor CSV", DateTime.Now.ToString("yyyyMMddHHmmss"));
            return newDocToGenerate;
        }

        private ColdRequestDocumentVO CreateColdCSVFile(RequestInstance requestInstance)
        {
            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Cold);

            coldService.ConnectionData = GetColdConnection(false, requestInstance.ColdConnectionId);

            DocumentType dcType = DocumentType.NFe;
            if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"nfe\""))
                dcType = DocumentType.NFe;
            else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"cteos"))
                dcType = DocumentType.CTeOS;
            else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"cte"))
                dcType = DocumentType.CTe;
            else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"mdfe\""))
                dcType = DocumentType.MDFe;

            DataBaseParameters param = new DataBaseParameters();

            // Query armazenada da pesquisa realizada no front-end.
            var coldDs = coldService.ExecuteSelectCSVQuery(requestInstance.RequestData.CSVQuery);

            string result = requestInstance.RequestData.Options.ProcInutXml
                                    ? GetCSVDocumentDataForProcInut(coldDs, coldService.ConnectionData.providerKind)
                                    : GetCSVDocumentData(coldDs, coldService, dcType);

            // Salvar pacote no banco do ColdWeb
            var newDocToGenerate = new ColdRequestDocumentVO();

            newDocToGenerate.FromLinkedServer = "false";
            newDocToGenerate.Package = requestInstance;
            newDocToGenerate.Status = 0;
            newDocToGenerate.DocumentData = Encoding.Unicode.GetBytes(result);
            newDocToGenerate.FileName = string.Format("Pacote Cold CSV_{0}.csv", DateTime.Now.ToString("yyyyMMddHHmmss"));
            return newDocToGenerate;
        }

        private ColdRequestDocumentVO CreateColdReportFile(RequestInstance requestInstance)
        {
            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Cold);

            coldService.ConnectionData = GetColdConnection(false, requestInstance.ColdConnectionId);

            DocumentType dcType = DocumentType.NFe;
            if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"nfe\""))
                dcType = DocumentType.NFe;
            else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"cteos"))
                dcType = DocumentType.CTeOS;
            else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"cte"))
                dcType = DocumentType.CTe;
            else if (coldService.ConnectionData.metadataFile.ToLower().Contains("specialkind=\"mdfe\""))
                dcType = DocumentType.MDFe;

            DataBaseParameters param = new DataBaseParameters();

            _log.DebugFormat("Realizando busca de documentos para o relatório");
            // Query armazenada da pesquisa realizada no front-end.
            var coldDs = coldService.ExecuteSelectReportQuery(requestInstance.RequestData.reportQuery);
            _log.DebugFormat("Busca de documentos para o relatório realizada com sucesso");
            _log.DebugFormat("Inicio criação dos documentos");
            string result = GetReportDocumentData(coldDs, coldService, dcType, requestInstance.RequestData.Options.ReportType, _requestProcessor._instance.ThreadReport);
            _log.DebugFormat("Fim criação dos documentos");

            var newDocToGenerate = new ColdRequestDocumentVO();

            newDocToGenerate.FromLinkedServer = "false";
            newDocToGenerate.Package = requestInstance;
            newDocToGenerate.Status = 0;
            newDocToGenerate.DocumentData = Encoding.Unicode.GetBytes(result);
            newDocToGenerate.FileName = string.Format("{0}_{1}.xlsx", "Pacote Cold", DateTime.Now.ToString("yyyyMMddHHmmss"));
            return newDocToGenerate;
        }

        private string GetCSVDocumentData(DataSet coldDs, IColdService coldService, DocumentType dcType)
        {
            var result = new StringBuilder();

            // Carrega os metadados do Cold.
            ColdMetadataVO coldMetadata = new ColdMetadataVO();
            coldMetadata.LoadFields(coldService.ConnectionData.metadataFile, false);

            // Converte todas as colunas encontradas na pesquisa em tipo string.
            ColdHelper.ChangeColumnDataType(coldDs.Tables[0], false, coldMetadata, true);

            // Os campos que estão atualmente visíveis em tela e deverão ser exportados.
            List<ColdFieldVO> visibleColumns = coldService.LoadVisibleColumns(coldMetadata, coldService.ConnectionData);

            if (coldDs.Tables[0].Columns.Contains("MANIFESTACAO"))
                visibleColumns.Add(new ColdFieldVO() { description = "Última Manifestação", databaseName = "MANIFESTACAO", visible = true });

            visibleColumns.Add(new ColdFieldVO() { description = "Último Evento", visible = true });

            if (coldService.ConnectionData.coldConfigXml.csvReportConfig.VisibleColumns.Count > 0)
                visibleColumns.RemoveAll(x => !coldService.ConnectionData.coldConfigXml.csvReportConfig.VisibleColumns.Contains(x.description));
            else
                visibleColumns.RemoveAll(x => x.databaseName.ToUpper() == "OID");

            WriteCSVColumnHeader(result, visibleColumns);

            result.Append(Environment.NewLine);

            // escreve os dados
            foreach (DataRow dr in coldDs.Tables[0].Rows)
            {
                foreach (DataColumn column in coldDs.Tables[0].Columns)
                {
                    if (visibleColumns.Select(x => x.databaseName.ToUpper()).Contains(column.ColumnName.ToUpper()))
                    {
                        if (coldMetadata.fields.Any(x => x.databaseName.ToUpper().Equals(column.ColumnName.ToUpper()) && x.type == FieldType.DOUBLE))
                        {
                            result.Append(dr[column.ColumnName].ToString().Replace(".", ",")).Append(";");
                        }
                        else if (coldMetadata.fields.Any(x => x.databaseName.ToUpper().Equals(column.ColumnName.ToUpper()) && x.type == FieldType.DATETIME))
                        {
                            try
                            {
                                result.Append(Convert.ToDateTime(dr[column.ColumnName]).ToString("dd/MM/yyyy HH:mm")).Append(";");
                            }
                            catch
                            {
                                result.Append(";");
                            }
                        }
                        else
                        {
                            result.Append(dr[column.ColumnName].ToString()).Append(";");
                        }
                    }
                }
                if (visibleColumns.Select(x => x.description).Contains("Último Evento"))
                {
                    string tpEvento = GetLastTpEventInCold(Convert.ToInt64(dr["OID"]), coldService, dcType);
                    result.Append(tpEvento);
                }
                result.Append(Environment.NewLine);
            }

            return result.ToString();
        }

        private string GetCSVDocumentDataForProcInut(DataSet coldDs, DBProviders provider)
        {
            var str = new StringBuilder();
            var nullifyGridColumns = ColdHelper.LoadNullifyGridColumns(provider);

            nullifyGridColumns.Where(column => column.visible)
                .ForEach(y => str.AppendFormat("{0};", y.description));

            str.Append(Environment.NewLine);

            foreach (DataRow dr in coldDs.Tables[0].Rows)
            {

                foreach (ColdFieldVO column in nullifyGridColumns.Where(column => column.visible))
                {
                    if (column.databaseName.ToLower() == "cnpj_str")
                    {
                        string cnpj = ColdHelper.FormatCNPJ(dr[column.databaseName].ToString());
                        str.AppendFormat("{0};", cnpj);
                    }
                    else if (column.databaseName.ToLower() == "cuf")
                    {
                        string uf = ColdHelper.FormatUF(dr[column.databaseName].ToString());
                        str.AppendFormat("{0};", uf);
                    }
                    else
                    {
                        str.AppendFormat("{0};", dr[column.databaseName]);
                    }
                }
                str.Append(Environment.NewLine);
            }

            return str.ToString();

        }
        private void WriteCSVColumnHeader(StringBuilder str, List<ColdFieldVO> visibleColumns)
        {
            foreach (ColdFieldVO column in visibleColumns.Where(column => column.visible))
            {
                str.AppendFormat("{0};", column.description);
            }
        }
        private string GetReportDocumentData(DataSet coldDs, IColdService coldService, DocumentType dcType, ReportType reportType, int threads)
        {

            var str = new StringBuilder();

            Dictionary<string, string> reportColumns = GetReportColumn(reportType);
            WriteReportColumnHeader(str, reportColumns);

            int count = 0;

            Parallel.ForEach(coldDs.Tables[0].Rows.Cast<DataRow>(), new ParallelOptions { MaxDegreeOfParallelism = threads },
                row =>
                {
                    count++;
                    _log.DebugFormat("Inicio documento {0}", count);
                    List<XDocument> xmlDocs = GetXmlDocumentsFromRow(row, reportType);

                    if (xmlDocs == null || xmlDocs.Count == 0)
                        return;

                    object reportVO = CreateReportObject(reportType);
                    if (reportVO == null)
                        return;

                    string typeName = reportVO.GetType().Name;

                    foreach (var doc in xmlDocs)
                    {
                        PopulateReportObject(reportVO, reportColumns, doc, row);

                        if (reportType == ReportType.CTe) // Se for o tipo de relatório "CTE", processar tomador informações do tomador atráves do metodo "ProcessTomadorInfo".
                        {
                            ProcessTomadorInfo(doc, reportVO);
                        }
                    }

                    lock (str)
                    {

                        if (!typeName.Equals("ReportDetailedItemsVO"))
                        {
                            str.AppendLine(reportVO.ToString());
                        }
                        else
                        {
                            PropertyInfo numeroItem = reportVO.GetType().GetProperty(ReportHelper.GetPropertyName("Número Item", reportVO));
                            List<string> numberItens = (List<string>)numeroItem.GetValue(reportVO);
                            int itensCount = numberItens.Count;
                            for (int i = 0; i < itensCount; i++)
                            {
                                str.AppendLine(reportVO.ToString());
                            }
                        }
                    }

                    _log.DebugFormat("Fim documento {0}", count);
                });

            return str.ToString();
        }

        private void ProcessTomadorInfo(XDocument doc, object reportObject)
        {
            var toma3 = doc.FindElement("toma3")?.ToString() ?? string.Empty;
            if (!string.IsNullOrEmpty(toma3))
            {
                var toma03Kind = doc.FindElement("toma3").FindChild("toma").ValueOrDefault();
                SetTomadorProperties(reportObject, toma03Kind, doc);
            }
            else
            {
                var toma4 = doc.FindElement("toma4")?.ToString() ?? string.Empty;
                if (!string.IsNullOrEmpty(toma4))
                {
                    SetTomadorData(reportObject, doc, "toma4", "enderToma");
                }
            }
        }

        private void SetTomadorProperties(object reportObject, string toma03Kind, XDocument doc)
        {
            switch (toma03Kind)
            {
                case "0":
                    SetTomadorData(reportObject, doc, "rem", "enderReme");
                    break;
                case "1":
                    SetTomadorData(reportObject, doc, "exped", "enderExped");
                    break;
                case "2":
                    SetTomadorData(reportObject, doc, "receb", "enderReceb");
                    break;
                case "3":
                    SetTomadorData(reportObject, doc, "dest", "enderDest");
                    break;
            }
        }

        private void SetTomadorData(object reportObject, XDocument doc, string entity, string entityAddress)
        {
            SetProperty(reportObject, "CNPJ Tomador", doc.FindElement(entity).FindChild("CNPJ").ValueOrDefault());
            SetProperty(reportObject, "Razão Social Tomador", doc.FindElement(entity).FindChild("xNome").ValueOrDefault());
            SetProperty(reportObject, "UF Tomador", doc.FindElement(entity).FindChild(entityAddress).FindChild("UF").ValueOrDefault());
            SetProperty(reportObject, "Cód Municipio Tomador", doc.FindElement(entity).FindChild(entityAddress).FindChild("cMun").ValueOrDefault());
            SetProperty(reportObject, "Municipio Tomador", doc.FindElement(entity).FindChild(entityAddress).FindChild("xMun").ValueOrDefault());
            SetProperty(reportObject, "IE Tomador", doc.FindElement(entity).FindChild("IE").ValueOrDefault());
        }

        private List<XDocument> GetXmlDocumentsFromRow(DataRow row, ReportType reportType)
        {
            List<XDocument> documents = new List<XDocument>();
            switch (reportType)
            {
                case ReportType.CCe: // CC-e
                    documents.Add(XDocument.Parse((row["XML_PROCEVENTO"].ToString())
                        .DeCompress()
                        .RemovePrefixesAndFixNamespaces()
                        .RemoveNamespaceFromXml()));
                    break;
                case ReportType.Cover:
                case ReportType.DetailedItems:
                case ReportType.Referenced:
                    documents.Add(XDocument.Parse(row["XML_NFE"].ToString()
                        .DeCompress()
                        .RemovePrefixesAndFixNamespaces()
                        .RemoveNamespaceFromXml()));
                    if (!string.IsNullOrEmpty(row["XML_AUT"].ToString()))
                    {
                        documents.Add(XDocument.Parse(row["XML_AUT"].ToString()
                            .DeCompress()
                            .RemovePrefixesAndFixNamespaces()
                            .RemoveNamespaceFromXml()));
                    }
                    break;
                case ReportType.Manifestation: // evento
                    documents.Add(XDocument.Parse(row["XML_PROCEVENTO"].ToString()
                        .DeCompress()
                        .RemovePrefixesAndFixNamespaces()
                        .RemoveNamespaceFromXml()));
                    break;
                case ReportType.CTe:
                    documents.Add(XDocument.Parse(row["XML_CTE"].ToString()
                        .DeCompress()
                        .RemovePrefixesAndFixNamespaces()
                        .RemoveNamespaceFromXml()));
                    if (!string.IsNullOrEmpty(row["XML_AUT"].ToString()))
                    {
                        documents.Add(XDocument.Parse(row["XML_AUT"].ToString()
                            .DeCompress()
                            .RemovePrefixesAndFixNamespaces()
                            .RemoveNamespaceFromXml()));
                    }
                    break;
                default:
                    break;
            }
            return documents;
        }

        private object CreateReportObject(ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.CCe:
                    return new ReportCCeVO();
                case ReportType.Cover:
                    return new ReportCoverVO();
                case ReportType.Manifestation:
                    return new ReportManifestationVO();
                case ReportType.DetailedItems:
                    return new ReportDetailedItemsVO();
                case ReportType.CTe:
                    return new ReportCTeVO();
                case ReportType.Referenced:
                    return new ReportReferencedVO();
                default:
                    return null;

            }

        }

        private void PopulateReportObject(object reportVO, Dictionary<string, string> reportColumns, XDocument doc, DataRow row)
        {
            foreach (var column in reportColumns)
            {
                var xmlColumn = column.Key;
                var annotationColumn = column.Value;

                if (!string.IsNullOrEmpty(xmlColumn))
                {
                    try
                    {
                        foreach (var element in doc.XPathSelectElements(xmlColumn))
                        {
                            var value = element?.Value;

                            if (!string.IsNullOrEmpty(value))
                            {
                                if (xmlColumn.Equals("NFe/infNFe/det"))
                                {
                                    value = element.Attribute("nItem")?.Value;
                                }

                                SetProperty(reportVO, annotationColumn, value);
                            }
                        }

                        // Adiciona o texto da coluna da tabela ao objeto relatório.
                        if (row.Table.Columns.Contains(xmlColumn))
                        {
                            string valor = row[xmlColumn].ToString();

                            if (!string.IsNullOrEmpty(valor))
                            {
                                SetProperty(reportVO, annotationColumn, valor);
                            }
                        }

                    }
                    catch
                    {
                        // Adiciona o texto da coluna da tabela ao objeto relatório.

                        string value = string.Empty;
                        if (row.Table.Columns.Contains(xmlColumn))
                        {
                            value = row[xmlColumn].ToString();
                            if (!string.IsNullOrEmpty(value))
                            {
                                SetProperty(reportVO, annotationColumn, value);
                            }
                        }
                    }
                }
            }
        }

        private void SetProperty(object reportVO, string propertyName, string value)
        {
            PropertyInfo property = reportVO.GetType().GetProperty(ReportHelper.GetPropertyName(propertyName, reportVO));

            if (property == null)
                return;

            if (property.PropertyType == typeof(DateTime))
            {
                property.SetValue(reportVO, DateTime.Parse(value));
            }
            else if (property.PropertyType == typeof(decimal))
            {
                property.SetValue(reportVO, decimal.Parse(value, CultureInfo.InvariantCulture));
            }
            else if (property.PropertyType == typeof(List<string>))
            {
                List<string> collectionProperty = (List<string>)property.GetValue(reportVO);
                if (collectionProperty == null)
                {
                    collectionProperty = new List<string>();
                    property.SetValue(reportVO, collectionProperty);
                }

                collectionProperty.Add(value);
            }
            else if (property.PropertyType == typeof(List<DateTime>))
            {
                List<DateTime> collectionProperty = (List<DateTime>)property.GetValue(reportVO);
                if (collectionProperty == null)
                {
                    collectionProperty = new List<DateTime>();
                    property.SetValue(reportVO, collectionProperty);
                }

                if (DateTime.TryParse(value, out var dateTimeValue))
                {
                    collectionProperty.Add(dateTimeValue);
                }
                else
                {
                    collectionProperty.Add(DateTime.Now);
                }
            }
            else
            {
                property.SetValue(reportVO, value);
            }
        }

        private Dictionary<string, string> GetReportColumn(ReportType reportType)
        {
            Dictionary<string, string> reportColumn = new Dictionary<string, string>();
            switch (reportType)
            {
                case ReportType.CCe:
                    ReportCCeVO cce = new ReportCCeVO();
                    reportColumn = cce.GetReportColumns();
                    break;
                case ReportType.Cover:
                    ReportCoverVO cover = new ReportCoverVO();
                    reportColumn = cover.GetReportColumns();
                    break;
                case ReportType.Manifestation:
                    ReportManifestationVO manifestation = new ReportManifestationVO();
                    reportColumn = manifestation.GetReportColumns();
                    break;
                case ReportType.DetailedItems:
                    ReportDetailedItemsVO detailedItem = new ReportDetailedItemsVO();
                    reportColumn = detailedItem.GetReportColumns();
                    break;
                case ReportType.CTe:
                    ReportCTeVO cte = new ReportCTeVO();
                    reportColumn = cte.GetReportColumns();
                    break;
                case ReportType.Referenced:
                    ReportReferencedVO referenced = new ReportReferencedVO();
                    reportColumn = referenced.GetReportColumns();
                    break;
                default:
                    break;
            }
            return reportColumn;
        }

        private void WriteReportColumnHeader(StringBuilder str, Dictionary<string, string> reportColumns)
        {
            HashSet<string> uniqueColumns = new HashSet<string>(reportColumns.Values);
            str.AppendLine(string.Join("@QUEBRA@", uniqueColumns));
        }

        private string GetLastTpEventInCold(long oid, IColdService coldService, DocumentType dcType)
        {
            if (coldService.HaveEventsByOid(oid, coldService.ConnectionData.tablename))
            {
                var lastEvent = coldService.FindEventsByOid(oid, coldService.ConnectionData.tablename)
                        .OrderByDescending(x => x.DhRegEvento).FirstOrDefault();

                return lastEvent == null ? string.Empty : EventsHelper.GetTpEventoCode((JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum)lastEvent.TpEvento);
            }
            else
                return string.Empty;
        }

    }

}
