/*
 * Converts an MDFe document together with its protMDFe element into the semicolon-delimited text
 * layout. ConvertXmlToTxt copies both elements into an mdfeProc300 wrapper and deserializes it
 * into MDFeProcMDFe300VO. It writes three fixed header records (00000 with the version, 00001 with
 * the lot number, then an open 10000 record) and hands the object and the builder to the inherited
 * ProcessField. The five static tables MapLines fills once (record codes, choice entries, field
 * exceptions, new-line exceptions and A/B/C numbers) are shared by all instances and read through
 * the overridden properties.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300;
using System.Text;
using System.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.MDFe
{
    public class TransformToTxtMDFe300 : AbstractTransformXmlToTxt
    {
        #region Propriedades

        /// <summary>
        /// Static and shared; keys are dotted element paths such as infMDFe.ide, and values are
        /// five-digit record codes (12000 for that one).
        /// </summary>
        private static IDictionary<string, string> _lineMapping = new Dictionary<string, string>();
        private static List<string> _choiceLineMapping = new List<string>();
        private static List<string> _fieldException = new List<string>();
        private static List<string> _newLinesException = new List<string>();
        /// <summary>
        /// Element names with an A, B or C suffix, paired with integers that the base class reads
        /// through ABFields. Because it is filled with Add, a duplicate key throws
        /// ArgumentException.
        /// </summary>
        private static Dictionary<string, int> _abFields = new Dictionary<string, int>();

        public override IDictionary<string, string> LineMapping
        {
            get { return _lineMapping; }
        }
        public override List<string> ChoiceLineMapping
        {
            get { return _choiceLineMapping; }
        }
        public override List<string> FieldException
        {
            get { return _fieldException; }
        }
        public override List<string> NewLineException
        {
            get { return _newLinesException; }
        }
        public override Dictionary<string, int> ABFields
        {
            get { return _abFields; }
        }


        #endregion

        #region Construtores

        static TransformToTxtMDFe300()
        {
            MapLines();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Fills all five tables. It must not run twice: the lists would gain duplicates, and the
        /// first _abFields.Add of an existing key throws ArgumentException.
        /// </summary>
        public static void MapLines()
        {
            // Codes follow the nesting. infModal.rodo is 14000 and its descendants run from 14100
            // to 14400. The aquav children run from 16100 to 16500, the ferrov children are 17100
            // and 17200, and everything under infDoc runs from 18100 to 18157.
            _lineMapping["MDFe.infMDFe"] = "11000";
            _lineMapping["infMDFe.ide"] = "12000";
            _lineMapping["ide.infMunCarrega"] = "12100";
            _lineMapping["ide.infPercurso"] = "12200";
            _lineMapping["infMDFe.emit"] = "13000";
            _lineMapping["emit.enderEmit"] = "13100";
            _lineMapping["infMDFe.infModal"] = "13900";
            _lineMapping["infModal.rodo"] = "14000";
            _lineMapping["rodo.infANTT"] = "14100";
            _lineMapping["infANTT.infCIOT"] = "14110";
            _lineMapping["infANTT.valePed"] = "14120";
            _lineMapping["valePed.disp"] = "14121";
            _lineMapping["valePed.categCombVeic"] = "14122";
            _lineMapping["infANTT.infContratante"] = "14130";
            _lineMapping["infContratante.infContrato"] = "14131";
            _lineMapping["infANTT.infPag"] = "14140";
            _lineMapping["infPag.Comp"] = "14141";
            _lineMapping["infPag.infPrazo"] = "14142";
            _lineMapping["infPag.infBancA"] = "14143";
            _lineMapping["infPag.infBancB"] = "14144";
            _lineMapping["infPag.infBancC"] = "14145";
            _lineMapping["rodo.veicTracao"] = "14200";
            _lineMapping["veicTracao.prop"] = "14210";
            _lineMapping["veicTracao.condutor"] = "14220";
            _lineMapping["rodo.veicReboque"] = "14300";
            _lineMapping["veicReboque.prop"] = "14310";
            _lineMapping["rodo.lacRodo"] = "14400";
            _lineMapping["infModal.aereo"] = "15000";
            _lineMapping["infModal.aquav"] = "16000";
            _lineMapping["aquav.infTermCarreg"] = "16100";
            _lineMapping["aquav.infTermDescarreg"] = "16200";
            _lineMapping["aquav.infEmbComb"] = "16300";
            _lineMapping["aquav.infUnidCargaVazia"] = "16400";
            _lineMapping["aquav.infUnidTranspVazia"] = "16500";
            _lineMapping["infModal.ferrov"] = "17000";
            _lineMapping["ferrov.trem"] = "17100";
            _lineMapping["ferrov.vag"] = "17200";
            _lineMapping["infMDFe.infDoc"] = "18000";
            _lineMapping["infDoc.infMunDescarga"] = "18100";
            // Elements repeated under infCTe, infNFe and infMDFeTransp get separate codes through
            // longer keys. For example, lacUnidTransp is 18112, 18132 or 18152, and peri is 18117,
            // 18137 or 18157, depending on the ancestor.
            _lineMapping["infMunDescarga.infCTe"] = "18110";
            _lineMapping["infCTe.infUnidTransp"] = "18111";
            _lineMapping["infCTe.infUnidTransp.lacUnidTransp"] = "18112";
            _lineMapping["infCTe.infUnidTransp.infUnidCarga"] = "18113";
            _lineMapping["infCTe.infUnidTransp.infUnidCarga.lacUnidCarga"] = "18114";
            _lineMapping["infCTe.peri"] = "18117";
            _lineMapping["infCTe.infEntregaParcial"] = "18120";
            _lineMapping["infCTe.indPrestacaoParcial"] = "18123";
            _lineMapping["infCTe.infNFePrestParcial"] = "18124";
            _lineMapping["infMunDescarga.infNFe"] = "18130";
            _lineMapping["infNFe.infUnidTransp"] = "18131";
            _lineMapping["infNFe.infUnidTransp.lacUnidTransp"] = "18132";
            _lineMapping["infNFe.infUnidTransp.infUnidCarga"] = "18133";
            _lineMapping["infNFe.infUnidTransp.infUnidCarga.lacUnidCarga"] = "18134";
            _lineMapping["infNFe.peri"] = "18137";
            _lineMapping["infMunDescarga.infMDFeTransp"] = "18150";
            _lineMapping["infMDFeTransp.infUnidTransp"] = "18151";
            _lineMapping["infMDFeTransp.infUnidTransp.lacUnidTransp"] = "18152";
            _lineMapping["infMDFeTransp.infUnidTransp.infUnidCarga"] = "18153";
            _lineMapping["infMDFeTransp.infUnidTransp.infUnidCarga.lacUnidCarga"] = "18154";
            _lineMapping["infMDFeTransp.peri"] = "18157";
            _lineMapping["infMDFe.seg"] = "18500";
            _lineMapping["seg.infResp"] = "18510";
            _lineMapping["seg.infSeg"] = "18520";
            _lineMapping["seg.nAver"] = "18530";
            _lineMapping["infMDFe.prodPred"] = "18700";
            _lineMapping["prodPred.infLotacao"] = "18710";
            // The A and B forms of infLocalCarrega and infLocalDescarrega, like infBancA to
            // infBancC above, each have their own record code and a matching _abFields entry.
            _lineMapping["infLotacao.infLocalCarregaA"] = "18711";
            _lineMapping["infLotacao.infLocalCarregaB"] = "18712";
            _lineMapping["infLotacao.infLocalDescarregaA"] = "18715";
            _lineMapping["infLotacao.infLocalDescarregaB"] = "18716";
            _lineMapping["infMDFe.tot"] = "19000";
            _lineMapping["infMDFe.lacres"] = "20000";
            _lineMapping["infMDFe.autXML"] = "20500";
            _lineMapping["infMDFe.infAdic"] = "21000";
            _lineMapping["infMDFe.infRespTec"] = "26000";
            _lineMapping["MDFe.infMDFeSupl"] = "30000";
            _lineMapping["protMDFe.infProt"] = "40000";
            // Members are listed in pairs or groups under one parent, such as prop.CNPJ and
            // prop.CPF, or infBanc.codBanco, codAgencia, CNPJIPEF and PIX. Two entries,
            // infPag.infBancA and infPag.infBancB, name elements that also carry record codes.
            _choiceLineMapping.Add("prop.CNPJ");
            _choiceLineMapping.Add("prop.CPF");
            _choiceLineMapping.Add("infCIOT.CPF");
            _choiceLineMapping.Add("infCIOT.CNPJ");
            _choiceLineMapping.Add("disp.CPFPg");
            _choiceLineMapping.Add("disp.CNPJPg");
            _choiceLineMapping.Add("infContratante.CPF");
            _choiceLineMapping.Add("infContratante.CNPJ");
            _choiceLineMapping.Add("infContratante.idEstrangeiro");
            _choiceLineMapping.Add("infResp.CPF");
            _choiceLineMapping.Add("infResp.CNPJ");
            _choiceLineMapping.Add("autXML.CNPJ");
            _choiceLineMapping.Add("autXML.CPF");
            _choiceLineMapping.Add("emit.CNPJ");
            _choiceLineMapping.Add("emit.CPF");
            _choiceLineMapping.Add("infPag.CPF");
            _choiceLineMapping.Add("infPag.CNPJ");
            _choiceLineMapping.Add("infPag.idEstrangeiro");
            _choiceLineMapping.Add("infPag.infBancA");
            _choiceLineMapping.Add("infPag.infBancB");
            _choiceLineMapping.Add("infBanc.codBanco");
            _choiceLineMapping.Add("infBanc.codAgencia");
            _choiceLineMapping.Add("infBanc.CNPJIPEF");
            _choiceLineMapping.Add("infBanc.PIX");
            _choiceLineMapping.Add("infLocalCarrega.CEP");
            _choiceLineMapping.Add("infLocalCarrega.latitude");
            _choiceLineMapping.Add("infLocalCarrega.longitude");
            _choiceLineMapping.Add("infLocalDescarrega.CEP");
            _choiceLineMapping.Add("infLocalDescarrega.latitude");
            _choiceLineMapping.Add("infLocalDescarrega.longitude");

            // Field exceptions mix dotted paths with bare element names. infBanc, infLocalCarrega
            // and infLocalDescarrega appear here only without a suffix, while their suffixed forms
            // are mapped above.
            _fieldException.Add("ide.nProt");
            _fieldException.Add("ide.nProtCold");
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("rodo.CIOTComplete");
            _fieldException.Add("protMDFe.versao");
            _fieldException.Add("infLocalCarrega");
            _fieldException.Add("infLocalDescarrega");
            _fieldException.Add("infBanc");
            _fieldException.Add("valePed.categCombVeic");
            _fieldException.Add("infCTe.indPrestacaoParcial");

            // infBancB gets 2 and infBancC gets 3, while both Local pairs use 0 and 1.
            _abFields.Add("infBancA", 0);
            _abFields.Add("infBancB", 2);
            _abFields.Add("infBancC", 3);
            _abFields.Add("infLocalCarregaA", 0);
            _abFields.Add("infLocalCarregaB", 1);
            _abFields.Add("infLocalDescarregaA", 0);
            _abFields.Add("infLocalDescarregaB", 1);

            // infCTe.indPrestacaoParcial is the only path present in all three of the line map
            // (18123), the field exceptions and the new-line exceptions.
            _newLinesException.Add("infCTe.indPrestacaoParcial");
        }

        public override string ConvertXmlToTxt(string xml)
        {
            XDocument xML = XDocument.Parse(xml);

            // Either value may be null, and null concatenates as empty text, so a missing protMDFe
            // leaves the wrapper holding only the MDFe element.
            string mdfe = xML.FindElement("MDFe")?.ToString();
            string protMDFe = xML.FindElement("protMDFe")?.ToString();

            xml = "<mdfeProc300>" + mdfe + protMDFe + "</mdfeProc300>";

            MDFeProcMDFe300VO xMLObject = (MDFeProcMDFe300VO)xml.Deserialize(typeof(MDFeProcMDFe300VO));

            StringBuilder retorno = new StringBuilder();
            // Unlike the cancellation converters, this reads the version from the deserialized
            // object, so xMLObject.MDFe and its infMDFe must be non-null. Otherwise a
            // NullReferenceException is thrown before ProcessField runs.
            retorno.Append("00000;" + xMLObject.MDFe.infMDFe.versao + ";ENVIO;"); //Campo 2 do layout = Versão da Mensagem  
            retorno.AppendLine();
            // The lot number is the fixed fifteen-digit value 000000000000001 on every call and is
            // not read from the input.
            retorno.Append("00001;000000000000001;"); //Campo 1 do layout = Numero do Lote 
            retorno.AppendLine();
            // No line break follows 10000;, so the first thing ProcessField appends continues that
            // record. With version 3.00 the text so far is 00000;3.00;ENVIO;, then
            // 00001;000000000000001;, then 10000; on three lines.
            retorno.Append("10000;");

            // The root name mdfeProc300 matches the wrapper tag built above. The returned text is
            // the header plus whatever ProcessField adds to retorno.
            base.ProcessField(typeof(MDFeProcMDFe300VO), "mdfeProc300", string.Empty, string.Empty, xMLObject, retorno);

            string rt = retorno.ToString();
            retorno.Length = 0;
            retorno = null;

            return rt;
        }

        #endregion
    }
}
