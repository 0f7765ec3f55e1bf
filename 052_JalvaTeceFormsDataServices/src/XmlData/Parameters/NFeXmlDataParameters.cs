/*
 * Adds NFe item, medical-line, contingency and automatic-field settings to the inherited
 * parameters, bound by XmlSerializer under ConvertNFeXmlDataVO. Unlike the CTe classes, it
 * declares no printer or raw-data members of its own.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.Parameters
{
    [XmlRoot("ConvertNFeXmlDataVO")]
    public class NFeXmlDataParameters : AbstractXmlDataParameters
    {
        public bool UseMedicalSummaryLine;
        public bool IgnoreFirstMedicalLine;
        public bool IgnoreMedicalData;
        public bool AgroupProductLots;
        public bool CreateAllProductsLine;
        public bool ReplicateNfciToInfAdProd;
        public bool RemoveCDATAInfAdProd;
        /// <summary>
        /// Has no initializer, so it stays null unless the input supplies it.
        /// </summary>
        public DynamicFields DynamicField;
        public bool IsFilterJob;
        /// <summary>
        /// Defaults differ from the CTe classes: contingency 1, FSDA 2 and general EPEC 1, while
        /// job EPEC stays 0 because it has no initializer.
        /// </summary>
        public int ContingencyTotalPrint = 1;
        public int ContingencyFSDATotalPrint = 2;
        public int ContingencyGeneralEPECTotalPrint = 1;
        public int ContingencyJobEPECTotalPrint;
        public int InfAdicPrintBreaker;
        public int ItemsDuplicatePage1;
        public int ItemsDuplicatePage2;
        public bool AddRastroToInfAdProd;
        public bool PrintPortal;
        public bool AddFCPInfCpl;
        public bool OrderItemsAlphabetically;
        public string InfAdicInfCplLineBreakerCharacters = string.Empty;
        public int ALTERNATIVECONTINGENCYTYPE;
        public int PRINTCCE;
        public string AutomaticLote;
        public string AutomaticMod;
        public string AutomaticTpEmis;
        public string AutomaticTpAmb;
        public string AutomaticProcEmi;
        public string AutomaticVerProc;
        public string WaterMark = string.Empty;

        public string PrivateKey = string.Empty;
        public string PublicKey = string.Empty;
        public string CertName = string.Empty;
    }
}
