/*
 * Serializes a CTe landscape job's print settings to an XML string and reads them back into a
 * TorrelioCteJobVO. Encoding writes a formularycte root with a fields child holding one element
 * per setting. Decoding looks up those same element names, so the two methods must change
 * together. Printers and the contingency formulary are stored by id only. Decoding rebuilds them
 * through the printer and formulary services that the fields below obtain from the service
 * factories when each instance is created.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Logos;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// ImplementaÃ§Ã£o do DAO de Job (Oracle/DB2/SQL Server)
    /// </summary>
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
    {
        /// <summary>
        /// Field initializers run for every instance before the constructor body, and each cast
        /// throws if the factory returns an object of another type.
        /// </summary>
        protected JalvaTec.Services.Business.Printer.IPrinterService servicePrinter
            = (IPrinterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Printer);

        protected IFormularyService FormularyService
            = (IFormularyService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Formulary);

        protected IOutputConnectionService outputConnectionService
            = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
        
        protected JalvaTec.Services.Business.InputConnection.IInputConnectionService inputConnectionService
            = (IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
        
        protected JalvaTec.eForms.Services.Business.Logos.ILogoService _logoService = (ILogoService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogoService);

        /// <summary>
        /// Encode CTE Landscape Formulary
        /// </summary>
        protected string EncodeCTeLandscapeFormulary(TorrelioCteJobVO torrelioCteJobVO)
        {
            // Output goes to a StringWriter with indentation. WriteStartDocument is never called,
            // so the string has no XML declaration.
            var sw = new StringWriter();
            var xwStr = new XmlTextWriter(sw)
            {
                Formatting = System.Xml.Formatting.Indented
            };

            xwStr.WriteStartElement("formularycte");
            xwStr.WriteStartElement("fields");
            xwStr.WriteElementString("totalPrint", torrelioCteJobVO.TotalPrint.ToString());
            xwStr.WriteElementString("initialtag", torrelioCteJobVO.InitialTag);
            xwStr.WriteElementString("finaltag", torrelioCteJobVO.FinalTag);
            // A null printer is written as empty text, which decoding turns back into null.
            xwStr.WriteElementString("printerid", torrelioCteJobVO.Printer != null ? torrelioCteJobVO.Printer.id.ToString() : string.Empty);
            xwStr.WriteElementString("rawdata", torrelioCteJobVO.RawData);
            xwStr.WriteElementString("printercontingencyid", torrelioCteJobVO.PrinterContingency != null ? torrelioCteJobVO.PrinterContingency.id.ToString() : string.Empty);
            xwStr.WriteElementString("rawdatacontingency", torrelioCteJobVO.RawDataContingency);
            xwStr.WriteElementString("pjlHeaderCTe", torrelioCteJobVO.PjlHeaderCTe);
            xwStr.WriteElementString("pjlFooterCTe", torrelioCteJobVO.PjlFooterCTe);
            // The contingency formulary id is written only when the formulary exists with an Id
            // above 0. An Id of 0 writes empty text, and decoding then yields a new empty
            // FormularyCTe.
            xwStr.WriteElementString("contingencyFormularyId", torrelioCteJobVO.ContingencyFormularyCTeLandscape?.Id > 0 ? torrelioCteJobVO.ContingencyFormularyCTeLandscape.Id.ToString() : string.Empty);
            xwStr.WriteEndElement();
            xwStr.WriteEndElement();

            // Close flushes the writer's buffered output, including the end tags, into sw before
            // it is read.
            xwStr.Close();
            return sw.ToString();
        }

        /// <summary>
        /// Decode CTE Landscape Formulary
        /// </summary>
        private void DecodeCTeLandscapeFormulary(string xml, TorrelioCteJobVO torrelioCteJobVO)
        {
            // XDocument.Parse throws XmlException on malformed text.
            XDocument doc = XDocument.Parse(xml);

            string totalPrint = doc.FindElement("totalPrint").ValueOrDefault();
            string initialtag = doc.FindElement("initialtag").ValueOrDefault();
            string finaltag = doc.FindElement("finaltag").ValueOrDefault();
            string printerid = doc.FindElement("printerid").ValueOrDefault();
            string rawdata = doc.FindElement("rawdata").ValueOrDefault();
            string printercontingencyid = doc.FindElement("printercontingencyid").ValueOrDefault();
            string rawdatacontingency = doc.FindElement("rawdatacontingency").ValueOrDefault();
            string pjlHeaderCTe = doc.FindElement("pjlHeaderCTe").ValueOrDefault();
            string pjlFooterCTe = doc.FindElement("pjlFooterCTe").ValueOrDefault();
            string contingencyFormularyId = doc.FindElement("contingencyFormularyId").ValueOrDefault();

            // Convert.ToInt32 returns 0 for a null string and throws FormatException for empty or
            // non-numeric text.
            torrelioCteJobVO.TotalPrint = System.Convert.ToInt32(totalPrint);
            torrelioCteJobVO.InitialTag = initialtag;
            torrelioCteJobVO.FinalTag = finaltag;
            // An empty id gives null. Otherwise the id goes through Convert.ToInt16, so values
            // above 32767 throw OverflowException before GetPrinter is called.
            torrelioCteJobVO.Printer = string.IsNullOrEmpty(printerid) ? null : servicePrinter.GetPrinter(System.Convert.ToInt16(printerid), string.Empty);
            torrelioCteJobVO.RawData = rawdata;
            torrelioCteJobVO.PrinterContingency = string.IsNullOrEmpty(printercontingencyid) ? null : servicePrinter.GetPrinter(System.Convert.ToInt16(printercontingencyid), string.Empty);
            torrelioCteJobVO.RawDataContingency = rawdatacontingency;
            torrelioCteJobVO.PjlHeaderCTe = pjlHeaderCTe;
            torrelioCteJobVO.PjlFooterCTe = pjlFooterCTe;
            // Empty text or "0" gives a new empty FormularyCTe rather than null. Any other value
            // is looked up by code through FormularyService.
            torrelioCteJobVO.ContingencyFormularyCTeLandscape = (string.IsNullOrEmpty(contingencyFormularyId) || contingencyFormularyId == "0") ? new FormularyCTe() : FormularyService.FindCTeFormularyByCode(System.Convert.ToInt32(contingencyFormularyId));
        }
    }
}
