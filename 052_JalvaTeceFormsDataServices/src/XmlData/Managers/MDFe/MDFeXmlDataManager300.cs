/*
 * Converts one MDF-e XML document into a flat string of register elements for a report. Execute
 * parses the infMDFe element into an object graph, edits a few fields for display, and writes the
 * graph as registers. It then appends computed registers derived from the access key, the emission
 * type and the protocol, and finally parses and writes the infMDFeSupl element the same way. The
 * result is left in XmlData, and both parsed objects stay available afterwards.
 * GetRegisterValueOnlyXMLData adds shorter alias registers for a few road-modal fields as they are
 * emitted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Logging;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.MDFe
{
    public class MDFeXmlDataManager300 : AbstractXmlDataManager
    {

        #region Public Properties
        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return MDFe300Mapper.GlobalCodeFields; }
        }
        public override IDictionary<string, Type> ArrayListTypes
        {
            get { return MDFe300Mapper.GlobalArrayListTypes; }
        }
        public override IDictionary<string, string> Attributes
        {
            get { return MDFe300Mapper.GlobalAttributes; }
        }
        #endregion

        #region Constructor
        public MDFeXmlDataManager300(AbstractConvertXmlToXmlDataEngine engine)
            : base(engine)
        {
        }
        #endregion

        /// <summary>
        /// Register text produced by the latest Execute; each call replaces it.
        /// </summary>
        public string XmlData { get; set; }

        public MDFeInfMDFe300VO MdfeInfMDFeData { get; set; }

        public MDFeInfMDFeSupl300VO MdfeInfMDFeSuplData { get; set; }

        public void Execute(MDFeXmlDataParameters convert, bool isCentral = false)
        {
            // Ler uma nota no layout desejado e adicionar no XML
            var sb = new StringBuilder();
            // A new object on each call, so values from a previous document do not carry over into
            // this one.
            MdfeInfMDFeData = new MDFeInfMDFe300VO();

            var infMdfe = convert.XmlDocument.FindElement("infMDFe", true);
            ProcessType(MdfeInfMDFeData.GetType(), "infMdfe", MdfeInfMDFeData, infMdfe);

            // Must run before ProcessGenerateType so that the joined address and the plates with
            // RENAVAM are what gets written.
            ConcatenateFields(convert);

            ProcessGenerateType(MdfeInfMDFeData.GetType(), string.Empty, "infMdfe", MdfeInfMDFeData, sb, -1, -1);

            // Depends on MdfeInfMDFeData.ide having been filled by the ProcessType call above.
            GetSpecialRegisters(sb, convert, infMdfe, isCentral);

            MdfeInfMDFeSuplData = new MDFeInfMDFeSupl300VO();
            // Reuses the infMdfe variable for the supplementary element, since GetSpecialRegisters
            // has already consumed the main one.
            infMdfe = convert.XmlDocument.FindElement("infMDFeSupl", true);
            ProcessType(MdfeInfMDFeSuplData.GetType(), "infMDFeSupl", MdfeInfMDFeSuplData, infMdfe);

            ProcessGenerateType(MdfeInfMDFeSuplData.GetType(), string.Empty, "infMDFeSupl", MdfeInfMDFeSuplData, sb, -1, -1);

            XmlData = sb.ToString();
        }

        /// <summary>
        /// Concatena alguns campos para serem usados no Report
        /// </summary>
        private void ConcatenateFields(MDFeXmlDataParameters convert)
        {
            // The parts are joined by single spaces, and a null part becomes empty, so "Rua A",
            // "10", null and "Centro" give "Rua A 10  Centro" with a double space.
            MdfeInfMDFeData.emit.enderEmit.endereco = MdfeInfMDFeData.emit.enderEmit.xLgr + " " +
                                                MdfeInfMDFeData.emit.enderEmit.nro + " " +
                                                MdfeInfMDFeData.emit.enderEmit.xCpl + " " +
                                                MdfeInfMDFeData.emit.enderEmit.xBairro;

            // Plates are changed only when the caller asks for it and the document has a road
            // modal.
            if (!convert.AddRenavamToPlate || MdfeInfMDFeData.infModal == null || MdfeInfMDFeData.infModal.rodo == null)
                return;


            // For example, placa "ABC1D23" with RENAVAM "123" becomes "ABC1D23 RENAVAM 123"; each
            // trailer plate below gets the same kind of suffix.
            MdfeInfMDFeData.infModal.rodo.veicTracao.placa = MdfeInfMDFeData.infModal.rodo.veicTracao.placa + " RENAVAM " + MdfeInfMDFeData.infModal.rodo.veicTracao.RENAVAM;

            foreach (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300.MDFeVeicReboque300VO veicReboque in MdfeInfMDFeData.infModal.rodo.veicReboque)
            {
                veicReboque.placa = veicReboque.placa + " RENAVAM " + veicReboque.RENAVAM;
            }
        }

        #region Auxiliary Methods

        private void GetSpecialRegisters(StringBuilder sb, MDFeXmlDataParameters convert, XElement infMdfe, bool isCentral)
        {
            // Nro da chave da MDFE
	        var infmdfeId = infMdfe.FindAttribute("Id").ValueOrDefault();

            // The Id value is written unchanged; the steps below work on it without its first four
            // characters.
            sb.Append("<register><attribute>IDE_ID</attribute><value>" + infmdfeId + "</value></register>");

			//Codigo de barras
			infmdfeId = infmdfeId.Substring(4, infmdfeId.Length - 4);
            // Code 128 set C encodes digits only, so any letter in the trimmed key switches the
            // barcode type to CB_128A.
            var codeCType = infmdfeId.ToCharArray().Any(Char.IsLetter) ? "CB_128A" : "CB_128C";
            sb.Append("<register><attribute>IDE_REFMDFECB</attribute><value>" + infmdfeId + "</value><datatype>" + codeCType + "</datatype></register>");

            //Texto preenchido
            var chNFe = infmdfeId.Substring(0, 4);
            // Together with the first block above, these lines split the key into eleven blocks of
            // four characters separated by spaces. The trimmed key therefore needs at least 44
            // characters, or Substring throws ArgumentOutOfRangeException.
            chNFe += ' ' + infmdfeId.Substring(4, 4);
            chNFe += ' ' + infmdfeId.Substring(8, 4);
            chNFe += ' ' + infmdfeId.Substring(12, 4);
            chNFe += ' ' + infmdfeId.Substring(16, 4);
            chNFe += ' ' + infmdfeId.Substring(20, 4);
            chNFe += ' ' + infmdfeId.Substring(24, 4);
            chNFe += ' ' + infmdfeId.Substring(28, 4);
            chNFe += ' ' + infmdfeId.Substring(32, 4);
            chNFe += ' ' + infmdfeId.Substring(36, 4);
            chNFe += ' ' + infmdfeId.Substring(40, 4);

            sb.Append("<register><attribute>IDE_REFMDFEMASK</attribute><value>" + chNFe + "</value></register>");

            // Nro de Autorizacao
            var nroAutenticacaoSEFAZ = string.Empty;
            var descricaoAmbienteEmissao = string.Empty;

            // With tpEmis "2", tpAmb "1" always gets the contingency text, and tpAmb "2" gets it
            // only when isCentral is false. Any other combination leaves the text empty and writes
            // no DESC_CAMPO2.
            if (MdfeInfMDFeData.ide.tpEmis.Equals("2"))
            {
                if (MdfeInfMDFeData.ide.tpAmb.Equals("1"))
                {
                    // The timestamp is the current time shifted by convert.TimeZone minutes, not a
                    // time taken from the document.
                    descricaoAmbienteEmissao = string.Format("Emissão em contingência. Obrigatória a autorização em 168 horas após esta emissão ({0}).", DateTime.Now.AddMinutes(convert.TimeZone).ToString("dd/MM/yyyy HH:mm:ss"));
                    sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do MDF-e</value></register>");
                }
                else if (MdfeInfMDFeData.ide.tpAmb.Equals("2") && !isCentral)
                {
                    descricaoAmbienteEmissao = string.Format("Emissão em contingência. Obrigatória a autorização em 168 horas após esta emissão ({0}).", DateTime.Now.AddMinutes(convert.TimeZone).ToString("dd/MM/yyyy HH:mm:ss"));
                    sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do MDF-e</value></register>");
                }
            }
            else if (MdfeInfMDFeData.ide.tpEmis.Equals("1"))
            {
                // Only normal emission (tpEmis "1") gets the authenticity query text and the
                // authorization protocol caption.
                sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do MDF-e, no site da Sefaz Autorizadora, ou em https://mdfe-portal.sefaz.rs.gov.br/ </value></register>");
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }

            // Always written; its value is empty outside the contingency branches.
            sb.Append("<register><attribute>IDE_LITTPEMIS</attribute><value>" + descricaoAmbienteEmissao + "</value></register>");

            sb.Append(Environment.NewLine);

            // Nro de Autorizacao Contingência
            nroAutenticacaoSEFAZ = infMdfe.FindChild("ide").FindChild("nProt").ValueOrDefault();

            // Always carries the nProt read from ide, whatever the emission type.
            sb.Append("<register><attribute>PROTMDFE_INFPROT_NPROTCOLD</attribute><value>" + nroAutenticacaoSEFAZ + "</value></register>" + Environment.NewLine);

            // The second protocol register is blanked for any emission type other than "1", so
            // only normal emission shows the protocol there.
            if (MdfeInfMDFeData.ide.tpEmis != "1")
            {
                nroAutenticacaoSEFAZ = string.Empty;
            }

            sb.Append("<register><attribute>PROTMDFE_INFPROT_NPROT</attribute><value>" + nroAutenticacaoSEFAZ + "</value></register>" + Environment.NewLine);

	        // MSG_REPRINT
	        var msgReprint = infMdfe.FindChild("ide").FindChild("msgRePrint").ValueOrDefault();
			// MSG_REPRINT is written only when ide has a non-empty msgRePrint.
			if (!string.IsNullOrEmpty(msgReprint))
			{
				GetRegisterValue(sb, "MSG_REPRINT", msgReprint, -1);
			}
        }

        /// <summary>
        /// Called for each emitted value along with the name of its parent element. When the parent
        /// and the attribute name match one of the road-modal fields below, the same value is
        /// written again, with the same index, under a shorter attribute name that drops the
        /// INFANTT segment. Any other attribute produces nothing here.
        /// </summary>
        public override void GetRegisterValueOnlyXMLData(StringBuilder sb, string attr, string value, int index, string parentName, int counter = 0)
        {
            //MDF-e 3.00
            // infCIOT do modal rodo
            if (parentName == "infCIOT" && attr == "INFMODAL_RODO_INFANTT_INFCIOT_CIOT")
            {
                GetRegisterValue(sb, "INFMODAL_RODO_CIOT", value, index);
            }

            //MDF-e 3.00
            // infANTT do modal rodo
            if (parentName == "infANTT" && attr == "INFMODAL_RODO_INFANTT_RNTRC")
            {
                GetRegisterValue(sb, "INFMODAL_RODO_RNTRC", value, index);
            }

            // Vale do modal rodo CNPJForn
            if (parentName == "disp" && attr == "INFMODAL_RODO_INFANTT_VALEPED_DISP_CNPJFORN")
            {
                GetRegisterValue(sb, "INFMODAL_RODO_VALEPED_DISP_CNPJFORN", value, index);
            }

            // Vale do modal rodo CNPJPg
            if (parentName == "disp" && attr == "INFMODAL_RODO_INFANTT_VALEPED_DISP_CNPJPG")
            {
                GetRegisterValue(sb, "INFMODAL_RODO_VALEPED_DISP_CNPJPG", value, index);
            }

            // disp do valePed do modal rodo
            if (parentName == "disp" && attr == "INFMODAL_RODO_INFANTT_VALEPED_DISP_NCOMPRA")
            {
                GetRegisterValue(sb, "INFMODAL_RODO_VALEPED_DISP_NCOMPRA", value, index);
            }
        }
        #endregion
    }
}
