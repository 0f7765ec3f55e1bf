using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Fills the XmlData conversion parameters (052's XmlDataParameters) from a job's print
    /// settings, and the formulary checks and lists that go with them. The contingency copy counts
    /// come from the general settings; the callers change what differs in their case afterwards.
    /// </summary>
    public static partial class XMLDataUtil
    {
        #region Printers

        /// <summary>
        /// The printer chosen at run time for the document (none: the formularies' own printers).
        /// </summary>
        public static void FillConvertPrinterVO(this AbstractXmlDataParameters parameters, PrinterVO printer)
        {
            if (printer == null) return;
            parameters.Printer = ToFormularyPrinter(printer);
        }

        /// <summary>
        /// The printer's driver commands in the form the XmlData engines read.
        /// </summary>
        public static List<DriverCommand> GetCommandsFromPrinter(PrinterVO printer)
        {
            if (printer == null || printer.Driver == null || printer.Driver.Commands == null)
                return new List<DriverCommand>();
            return printer.Driver.Commands.Select(c => new DriverCommand(c.Name, c.Command)).ToList();
        }

        #endregion


        #region Formularies

        /// <summary>
        /// Whether the CTe form has the page the document needs: the complement form for a
        /// complementary CTe, else the form of its modal (for the road and air modals, of its kind
        /// of load), as 015's XmlDataHelper decides it.
        /// </summary>
        public static bool HasModalFormulary(string eXml, FormularyCTe formulary)
        {
            XDocument xdoc = XDocument.Parse(eXml.RemoveNamespaceFromXml());
            string sXml = xdoc.ToString();
            string version = xdoc.FindElement("infCte").FindAttribute("versao").ValueOrDefault();
            var tpCTe = (CTeTypeEnum)System.Convert.ToInt32(xdoc.FindElement("ide").FindChild("tpCTe").ValueOrDefault());

            if (tpCTe == CTeTypeEnum.Complemento)
                return HasFile(formulary.SupplementedModal?.FileNameFirstPage);

            bool v300 = version == "3.00" || version == "4.00";
            switch (xdoc.FindElement("ide").FindChild("modal").ValueOrDefault())
            {
                case "01":
                    if (v300)
                        return HasFile(sXml.IndexOf("<veicNovos>") != -1 ? formulary.RoadModal300?.NewVehicles?.FileNameFirstPage : formulary.RoadModal300?.Burden?.FileNameFirstPage);
                    bool full = sXml.IndexOf("<infCTeNorm") > -1 && xdoc.FindElement("infCTeNorm").FindChild("lota").ValueOrDefault() == "1";
                    ModalConfigBase road = full ? formulary.RoadModal.ClosedBurden : formulary.RoadModal.FractionedBurden;
                    if (sXml.IndexOf("<veicNovos>") != -1) road = full ? formulary.RoadModal.NewVehiclesClosed : formulary.RoadModal.NewVehiclesFractioned;
                    if (sXml.IndexOf("<peri>") != -1) road = full ? formulary.RoadModal.DangerousBurden : formulary.RoadModal.FractionedDangerousBurden;
                    return HasFile(road?.FileNameFirstPage);
                case "02":
                    if (v300 && sXml.IndexOf("<peri>") != -1)
                        return HasFile(formulary.PlaneRoadModal?.DangerousBurden?.FileNameFirstPage);
                    return HasFile(formulary.PlaneRoadModal?.FileNameFirstPage);
                case "03":
                    return HasFile(formulary.WayWaterModal?.FileNameFirstPage);
                case "04":
                    return HasFile(formulary.RailRoadModal?.FileNameFirstPage);
                case "05":
                    return HasFile(formulary.WaySewerModal?.FileNameFirstPage);
                case "06":
                    return HasFile(formulary.MultiModal?.FileNameFirstPage);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Whether the MDFe form has the page of the document's modal (1 road, 2 air, 3 waterway,
        /// 4 railway).
        /// </summary>
        public static bool HasModalFormulary(string eXml, FormularyMDFe formulary)
        {
            if (formulary == null) return false;
            XDocument xdoc = XDocument.Parse(eXml.RemoveNamespaceFromXml());
            switch (xdoc.FindElement("ide").FindChild("modal").ValueOrDefault())
            {
                case "1": return HasFile(formulary.RoadModal?.FileNameFirstPage);
                case "2": return HasFile(formulary.WayAirModal?.FileNameFirstPage);
                case "3": return HasFile(formulary.WayWaterModal?.FileNameFirstPage);
                case "4": return HasFile(formulary.RailRoadModal?.FileNameFirstPage);
                default: return false;
            }
        }

        /// <summary>
        /// The CTe OS has the road modal only.
        /// </summary>
        public static bool HasModalFormularyCTeOS(FormularyCTeOS formulary)
        {
            return formulary != null && HasFile(formulary.RoadModal?.FileNameFirstPage);
        }

        /// <summary>
        /// Every form file (first and second pages of each modal and kind of load) the CTe form names.
        /// </summary>
        public static List<string> GetCteFormularyFiles(FormularyCTe formulary)
        {
            var files = new List<string>();
            if (formulary == null) return files;
            AddFiles(files, formulary.RoadModal, formulary.RoadModal?.ClosedBurden, formulary.RoadModal?.DangerousBurden, formulary.RoadModal?.FractionedBurden,
                formulary.RoadModal?.NewVehiclesClosed, formulary.RoadModal?.NewVehiclesFractioned, formulary.RoadModal300?.Burden, formulary.RoadModal300?.NewVehicles,
                formulary.WaySewerModal, formulary.MultiModal, formulary.WayWaterModal, formulary.RailRoadModal, formulary.PlaneRoadModal, formulary.PlaneRoadModal?.DangerousBurden);
            if (formulary.SupplementedModal != null)
            {
                AddFile(files, formulary.SupplementedModal.FileNameFirstPage);
                AddFile(files, formulary.SupplementedModal.FileNameSecondPage);
            }
            return files;
        }

        /// <summary>
        /// Every form file (first and second pages of each modal) the MDFe form names.
        /// </summary>
        public static List<string> GetMdfeFormularyFiles(FormularyMDFe formulary)
        {
            var files = new List<string>();
            if (formulary == null) return files;
            AddFiles(files, formulary.RoadModal, formulary.RailRoadModal, formulary.WayAirModal, formulary.WayWaterModal);
            return files;
        }

        /// <summary>
        /// The parameters as the XML the XmlData service reads (root ConvertNFeXmlDataVO and so on).
        /// </summary>
        public static string SerializeXmlData(AbstractXmlDataParameters parameters)
        {
            return JalvaTec.eForms.VO.Util.CoreUtil.SerializeWithoutNamespace(parameters);
        }

        #endregion

        #region Private

        internal static FormularyPrinter ToFormularyPrinter(PrinterVO printer)
        {
            if (printer == null) return null;
            return new FormularyPrinter(printer.id, printer.name) { Driver = new FormularyDriver { Commands = GetCommandsFromPrinter(printer) } };
        }

        private static bool HasFile(string fileName)
        {
            return !string.IsNullOrEmpty(fileName);
        }

        private static void AddFiles(List<string> files, params ModalConfigBase[] modals)
        {
            foreach (var modal in modals.Where(m => m != null))
            {
                AddFile(files, modal.FileNameFirstPage);
                AddFile(files, modal.FileNameSecondPage);
            }
        }

        private static void AddFile(List<string> files, string file)
        {
            if (!string.IsNullOrEmpty(file) && !files.Contains(file)) files.Add(file);
        }

        #endregion
    }
}
