using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe110;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.NFe
{
    /// <summary>
    /// Responsável por transformar um xml de Nota Fiscal Eletrônica versão 1.10 em um conjunto de dados em formato Texto
    /// </summary>
    public class TransformToTxtNFe110 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Lista que contém a descrição dos campos permitidos pela versão 1.10 da Nota Fiscal Eletrônica
        /// </summary>
        private static IDictionary<string, string> _lineMapping;

        /// <summary>
        /// Lista que contém a descrição dos campos que disputam uma mesma linha na Nota Fiscal Eletrônica
        /// </summary>
        private static List<string> _choiceLineMapping;

        /// <summary>
        /// Lista que contém os campos que não devem ser mapeados na Nota Fiscal Eletrônica
        /// </summary>
        private static List<string> _fieldException;

        /// <summary>
        /// Lista que contém os campos que iniciam uma nova linha na Nota Fiscal Eletrônica
        /// </summary>
        private static List<string> _newLinesException;

        /// <summary>
        /// Dicionario que contem os campos que iniciam um grupo onde existe as opções A e B que disputam uma mesma linha na Nota Fiscal Eletrônica
        /// </summary>
        private static Dictionary<string, int> _abFields;

        /// <summary>
        /// Instancia que contém o LineMapping
        /// </summary>
        public override IDictionary<string, string> LineMapping => _lineMapping;

        /// <summary>
        /// Instancia que contém o ChoiceLineMapping
        /// </summary>
        public override List<string> ChoiceLineMapping => _choiceLineMapping;

        /// <summary>
        /// Instancia que contém o FieldException
        /// </summary>
        public override List<string> FieldException => _fieldException;

        /// <summary>
        /// Instancia que contém o NewLineException
        /// </summary>
        public override List<string> NewLineException => _newLinesException;

        /// <summary>
        /// Instancia que contém o abFields
        /// </summary>
        public override Dictionary<string, int> ABFields => _abFields;

        /// <summary>
        /// COnstrutor da Classe que mapeia os campos da versão 1.10 da Nota Fiscal Eletrônica
        /// </summary>
        static TransformToTxtNFe110()
        {
            // The tables are static and filled once in the static constructor, so every instance
            // shares them; they must exist before MapLines writes into them.
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();

            // Runs once per type, before the first instance or static member is used, so
            // ProcessField always sees complete tables.
            MapLines();
        }

        /// <summary>
        /// Mapeamento das linhas do TXT que geram a Nota Fiscal Eletrônica
        /// </summary>
        public static void MapLines()
        {
            // Keys are "parent.child" element paths and values are the record code written at the
            // start of each output line. Codes follow the layout order, from the invoice header
            // (2000) through items (3000s) and totals (4000s) to the protocol (40000).
            _lineMapping["NFe.infNFe"] = "2000";

            _lineMapping["infNFe.ide"] = "2100";

            _lineMapping["NFref.refNFe"] = "2110";

            _lineMapping["NFref.refNF"] = "2120";

            _lineMapping["infNFe.emit"] = "2200";

            _lineMapping["emit.enderEmit"] = "2210";

            _lineMapping["infNFe.avulsa"] = "2250";

            _lineMapping["infNFe.dest"] = "2300";

            _lineMapping["dest.enderDest"] = "2310";

            _lineMapping["infNFe.retirada"] = "2400";

            _lineMapping["infNFe.entrega"] = "2500";

            _lineMapping["det.prod"] = "3000";

            _lineMapping["prod.DI"] = "3001";

            _lineMapping["DI.adi"] = "3002";

            _lineMapping["prod.veicProd"] = "3010";

            _lineMapping["prod.med"] = "3020";

            _lineMapping["prod.arma"] = "3030";

            _lineMapping["prod.comb"] = "3040";

            _lineMapping["comb.CIDE"] = "3041";

            _lineMapping["comb.ICMSComb"] = "3042";

            _lineMapping["comb.ICMSInter"] = "3043";

            _lineMapping["comb.ICMSCons"] = "3044";

            // Each ICMS tax-situation group has its own record code. An invoice item carries one
            // of these groups, and its code selects the line written for it.
            _lineMapping["ICMS.ICMS00"] = "3100";

            _lineMapping["ICMS.ICMS10"] = "3110";

            _lineMapping["ICMS.ICMS20"] = "3120";

            _lineMapping["ICMS.ICMS30"] = "3130";

            _lineMapping["ICMS.ICMS40"] = "3140";

            _lineMapping["ICMS.ICMS51"] = "3145";

            _lineMapping["ICMS.ICMS60"] = "3150";

            _lineMapping["ICMS.ICMS70"] = "3160";

            _lineMapping["ICMS.ICMS90"] = "3170";

            // The indexer replaces any earlier value under the same key, so after these three
            // assignments "ICMS.ICMS90" maps to 3172 only.
            _lineMapping["ICMS.ICMS90"] = "3171";

            _lineMapping["ICMS.ICMS90"] = "3172";

            _lineMapping["imposto.IPI"] = "3180";

            _lineMapping["IPI.IPITrib"] = "3181";

            // Same key as above, so "IPI.IPITrib" ends mapped to 3182.
            _lineMapping["IPI.IPITrib"] = "3182";

            _lineMapping["IPI.IPINT"] = "3190";

            _lineMapping["imposto.II"] = "3195";

            _lineMapping["PIS.PISAliq"] = "3200";

            _lineMapping["PIS.PISQtde"] = "3210";

            _lineMapping["PIS.PISNT"] = "3220";

            _lineMapping["PIS.PISOutr"] = "3230";

            // The later assignment wins, so "PIS.PISOutr" ends at 3231.
            _lineMapping["PIS.PISOutr"] = "3231";

            _lineMapping["imposto.PISST"] = "3240";

            // The later assignment wins, so "imposto.PISST" ends at 3250.
            _lineMapping["imposto.PISST"] = "3250";

            _lineMapping["COFINS.COFINSAliq"] = "3300";

            _lineMapping["COFINS.COFINSQtde"] = "3310";

            _lineMapping["COFINS.COFINSNT"] = "3320";

            _lineMapping["COFINS.COFINSOutr"] = "3330";

            // The later assignment wins, so "COFINS.COFINSOutr" ends at 3331.
            _lineMapping["COFINS.COFINSOutr"] = "3331";

            _lineMapping["imposto.COFINSST"] = "3400";

            // The later assignment wins, so "imposto.COFINSST" ends at 3401.
            _lineMapping["imposto.COFINSST"] = "3401";

            _lineMapping["imposto.ISSQN"] = "3500";

            _lineMapping["det.infAdProd"] = "3600";

            _lineMapping["total.ICMSTot"] = "4000";

            _lineMapping["total.ISSQNTot"] = "4100";

            _lineMapping["total.retTrib"] = "4200";

            _lineMapping["infNFe.transp"] = "5000";

            _lineMapping["transp.transporta"] = "5100";

            _lineMapping["transp.retTransp"] = "5200";

            _lineMapping["transp.veicTransp"] = "5300";

            _lineMapping["transp.reboque"] = "5400";

            _lineMapping["transp.vol"] = "5500";

            _lineMapping["vol.lacres"] = "5510";

            _lineMapping["cobr.fat"] = "6000";

            _lineMapping["cobr.dup"] = "6100";

            _lineMapping["infNFe.infAdic"] = "7000";

            _lineMapping["infAdic.obsCont"] = "7100";

            _lineMapping["infAdic.obsFisco"] = "7200";

            _lineMapping["infAdic.procRef"] = "7300";

            _lineMapping["infNFe.exporta"] = "8000";

            _lineMapping["infNFe.compra"] = "9000";

            // The authorization protocol uses a five-digit code, so its record sorts after all
            // invoice records.
            _lineMapping["protNFe.infProt"] = "40000";

            // Paths listed here are alternatives that compete for the same output line, such as
            // CNPJ or CPF, or one ICMS group among several. Only the one present in the document
            // fills that line.
            _choiceLineMapping.Add("nfeProc.versao");

            _choiceLineMapping.Add("protNFe.versao");

            _choiceLineMapping.Add("NFref.refNFe");

            _choiceLineMapping.Add("NFref.refNF");

            _choiceLineMapping.Add("ide.nProt");

            _choiceLineMapping.Add("emit.CNPJ");

            _choiceLineMapping.Add("emit.CPF");

            _choiceLineMapping.Add("dest.CNPJ");

            _choiceLineMapping.Add("dest.CPF");

            _choiceLineMapping.Add("det.nItem");

            _choiceLineMapping.Add("prod.veicProd");

            _choiceLineMapping.Add("prod.med");

            _choiceLineMapping.Add("prod.arma");

            _choiceLineMapping.Add("prod.comb");

            _choiceLineMapping.Add("ICMS.ICMS00");

            _choiceLineMapping.Add("ICMS.ICMS10");

            _choiceLineMapping.Add("ICMS.ICMS20");

            _choiceLineMapping.Add("ICMS.ICMS30");

            _choiceLineMapping.Add("ICMS.ICMS40");

            _choiceLineMapping.Add("ICMS.ICMS51");

            _choiceLineMapping.Add("ICMS.ICMS60");

            _choiceLineMapping.Add("ICMS.ICMS70");

            _choiceLineMapping.Add("ICMS.ICMS90");

            _choiceLineMapping.Add("IPI.IPITrib");

            _choiceLineMapping.Add("IPITrib.vBC");

            _choiceLineMapping.Add("IPITrib.pIPI");

            _choiceLineMapping.Add("IPITrib.qUnid");

            _choiceLineMapping.Add("IPITrib.vUnid");

            _choiceLineMapping.Add("IPI.IPINT");

            _choiceLineMapping.Add("PIS.PISAliq");

            _choiceLineMapping.Add("PIS.PISQtde");

            _choiceLineMapping.Add("PIS.PISNT");

            _choiceLineMapping.Add("PIS.PISOutr");

            _choiceLineMapping.Add("PISOutr.vBC");

            _choiceLineMapping.Add("PISOutr.pPIS");

            _choiceLineMapping.Add("PISOutr.qBCProd");

            _choiceLineMapping.Add("PISOutr.vAliqProd");

            _choiceLineMapping.Add("PISST.vBC");

            _choiceLineMapping.Add("PISST.pPIS");

            _choiceLineMapping.Add("PISST.qBCProd");

            _choiceLineMapping.Add("PISST.vAliqProd");

            _choiceLineMapping.Add("COFINS.COFINSAliq");

            _choiceLineMapping.Add("COFINS.COFINSQtde");

            _choiceLineMapping.Add("COFINS.COFINSNT");

            _choiceLineMapping.Add("COFINS.COFINSOutr");

            _choiceLineMapping.Add("COFINSOutr.vBC");

            _choiceLineMapping.Add("COFINSOutr.pCOFINS");

            _choiceLineMapping.Add("COFINSOutr.qBCProd");

            _choiceLineMapping.Add("COFINSOutr.vAliqProd");

            _choiceLineMapping.Add("transporta.CNPJ");

            _choiceLineMapping.Add("transporta.CPF");

            // Item additional information is left out of the generic field walk even though it
            // also has a line code.
            _fieldException.Add("det.infAdProd");
        }

        /// <summary>
        /// Função que converte um XML de Nota Fiscal Eletrônica em um conjunto de dados em formato Texto
        /// </summary>
        /// <param name="xml"></param>
        /// <returns>string</returns>
        public override string ConvertXmlToTxt(string xml)
        {
            // Throws if the input is not well-formed XML.
            var xDoc = XDocument.Parse(xml);

            // The invoice and its protocol are taken wherever they sit in the input. Either may be
            // absent; a missing element adds nothing to the wrapper.
            var NFeProc = xDoc.FindElement("NFe")?.ToString();
            var ProtNFeProc = xDoc.FindElement("protNFe")?.ToString();

            // Both elements are rewrapped under a single root so they deserialize as one
            // NFeProcNFe110VO. An input holding only the invoice still yields a wrapper without a
            // protocol.
            xml = $"<nfeProc110>{NFeProc}{ProtNFeProc}</nfeProc110>";

            var nfeProc110 = (NFeProcNFe110VO)xml.Deserialize(typeof(NFeProcNFe110VO));

            var txt = new StringBuilder();
            // Header record: 0000, the layout version read from infNFe, and the ENVIO marker. It
            // throws if the document has no NFe or infNFe, because the value is dereferenced
            // without a null check.
            txt.Append($"0000;{nfeProc110.NFe.infNFe.versao};ENVIO;");
            txt.AppendLine();
            // Fixed 1000 record. ProcessField continues this line and the lines after it.
            txt.Append("1000;000000000000001;");

            // Walks the object graph starting at the root path "nfeProc", using the tables above
            // to decide line breaks, choices and skipped fields.
            ProcessField(typeof(NFeProcNFe110VO), "nfeProc", string.Empty, string.Empty, nfeProc110, txt);

            var response = txt.ToString();

            // Clears the builder's contents after the text has been copied into response.
            txt.Length = 0;
            txt = null;

            return response;
        }
    }
}
