/*
 * Turns an XML payload into one compressed PDF. Each formulary in the XML is paired with its mask
 * by name and filled through GeneratePdfService. The results are then joined under a title and
 * compressed by GhostScript. GhostScriptService is built with the path passed here instead of a
 * registry lookup.
 */
using log4net;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.EPrint.Core.Domain.Xmls;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class GeradorPdfPlataformaService
    {
        private GeneratePdfService _pdfService;
        private GhostScriptService _gsService;
        private EventViewerService _eventViewerService;
        private readonly ILog _log = LogFactoryService.Instance.GetLogger(LogKeys.GeneratePdfService);
        private string _waterMarkFolder;
        private string _workFolder;

        public GeradorPdfPlataformaService(string workFolder, string waterMarkFolder, string ghostScriptPath)
        {
            _waterMarkFolder = waterMarkFolder;
            _workFolder = workFolder;
            _pdfService = new GeneratePdfService();
            _gsService = new GhostScriptService(ghostScriptPath);
            _eventViewerService = new EventViewerService();
        }

        /// <summary>
        /// Returns the compressed bytes, or null when the join fails, when the GhostScript path
        /// check fails, or when any step throws; errors are reported to the event viewer and the
        /// log rather than thrown.
        /// </summary>
        public byte[] Process(string xmlDataText, List<FormularyMask> masks, string titulo)
        {
            _log.Debug("Iniciando geração do pdf");
            try
            {
                #region Gerar o PDF final
                var xmlData = new XmlData(xmlDataText, _waterMarkFolder);
                var formularyList = xmlData.GetFormularyList();
                foreach (var formulary in formularyList)
                {
                    // Names match case-insensitively. A formulary with no matching mask is logged
                    // and gets no PdfFile here, so the filter below leaves it out.
                    formulary.MaskBuffer = masks.Find(x => x.Name.ToLower() == formulary.Name.ToLower())?.MaskBuffer;
                    if (formulary.MaskBuffer == null)
                    {
                        _log.Debug($"Não foi encontrada a mascara {formulary.Name}");
                        continue;
                    }

                    //Gerar o Pdf com várias páginas
                    var registers = formulary.GetRegistersTable();
                    var pdfFormulary = _pdfService.GeneratePdf(formulary.MaskBuffer, registers, formulary.WaterMark,
                        formulary.Name);
                    pdfFormulary.GroupFileName = formulary.GroupFileName;
                    formulary.PdfFile = pdfFormulary;
                }

                var pagesPdf = formularyList.Where(x => x.PdfFile != null).Select(x => x.PdfFile.Value).ToList();
                var pdf = _pdfService.JoinPdfPages(pagesPdf, titulo);

                if (pdf.Sucess)
                {
                    // The work folder is both input and output folder; this overload adds a "temp"
                    // suffix to the output name, so it never overwrites the input it is reading.
                    var teste = _gsService.CompressPdf(_workFolder, _workFolder, pdf);
                    _log.Debug("Finalizando geração e compactação do pdf");
                    return teste;
                }
                #endregion
            }
            catch (Exception ex)
            {
                var mensagemErro = "Erro ao gerar o PDF. Detalhes: " + ex.FormatExceptionMsg();
                _eventViewerService.WriteWarningOnEventViewer(mensagemErro);
                _log.Error(mensagemErro);
            }
            return null;
        }
    }
}
