/*
 * Turns an MDF-e document into register text. Execute maps infMDFe onto MdfeData, then fills
 * derived fields. It then serialises the whole object and appends registers built directly from
 * the XML: the key, barcode and masked key, the emission texts, the protocol and a reprint
 * message. The result is left in XmlData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.MDFe
{
    public class MDFeXmlDataManager100 : AbstractXmlDataManager
    {
        #region Properties

        public override IDictionary<string, Hashtable> CodeFields => MDFe100Mapper.GlobalCodeFields;

        public override IDictionary<string, Type> ArrayListTypes => MDFe100Mapper.GlobalArrayListTypes;

        public override IDictionary<string, string> Attributes => MDFe100Mapper.GlobalAttributes;

        public string XmlData { get; set; }

        public MDFeInfMDFe100VO MdfeData { get; set; }

        #endregion Properties

        #region Constructor

        public MDFeXmlDataManager100(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        #endregion Constructor

        #region Methods

        public void Execute(MDFeXmlDataParameters convert)
        {
            MdfeData = new MDFeInfMDFe100VO();
            // The steps must run in this order. ConcatenateFields must finish before
            // ProcessGenerateType, or the derived address and CIOT fields are written empty.
            XElement infMdfe = convert.XmlDocument.FindElement("infMDFe", true);

            ProcessType(MdfeData.GetType(), "infMdfe", MdfeData, infMdfe);

            ConcatenateFields();

            StringBuilder sb = new StringBuilder();
            ProcessGenerateType(MdfeData.GetType(), string.Empty, "infMdfe", MdfeData, sb, -1, -1);

            GetSpecialRegisters(sb, convert, infMdfe);

            XmlData = sb.ToString();
        }

        private void ConcatenateFields()
        {
            // Joins street, number, complement and district with single spaces. A missing part
            // still leaves its separating space.
            MdfeData.emit.enderEmit.endereco = MdfeData.emit.enderEmit.xLgr + " " + MdfeData.emit.enderEmit.nro + " "
                + MdfeData.emit.enderEmit.xCpl + " " + MdfeData.emit.enderEmit.xBairro;

            // CIOTComplete is set only when a road modal exists and lists at least one CIOT.
            // Values "A" and "B" give "A, B".
            if( MdfeData.infModal.rodo != null && MdfeData.infModal.rodo.CIOT.Count > 0 )
            {
                MdfeData.infModal.rodo.CIOTComplete = string.Join(", ", MdfeData.infModal.rodo.CIOT.Cast<string>());
            }
        }

        private void GetSpecialRegisters(StringBuilder sb, MDFeXmlDataParameters convert, XElement infMdfe)
        {
            string key = infMdfe.FindAttribute("Id").ValueOrDefault();
            sb.Append("<register><attribute>IDE_ID</attribute><value>" + key + "</value></register>");

            // The first four characters of the Id are dropped. The remainder is used as both the
            // barcode value and the base of the masked key.
            key = key.Substring(4, key.Length - 4);
            sb.Append("<register><attribute>IDE_REFMDFECB</attribute><value>" + key + "</value><datatype>CB_128C</datatype></register>");

            string maskedKey = key.Substring(0, 4);
            // Adds ten more groups at offsets 4 to 40, giving eleven space-separated groups of
            // four. A remainder shorter than 44 characters makes Substring throw.
            for (int position = 4; position <= 40; position += 4)
            {
                maskedKey += " " + key.Substring(position, 4);
            }
            sb.Append("<register><attribute>IDE_REFMDFEMASK</attribute><value>" + maskedKey + "</value></register>");

            string emissionText = string.Empty;

            // tpEmis "2" builds the contingency text from the current time shifted by
            // convert.TimeZone minutes. tpEmis "1" writes the authenticity and protocol captions.
            // Any other value writes neither caption and leaves the emission text empty.
            if (MdfeData.ide.tpEmis.Equals("2"))
            {
                string contingencyMessage = "Emissão em contingência. Obrigatória a autorização em 168 horas após esta emissão ({0}).";
                DateTime emissionDate = DateTime.Now.AddMinutes((double)convert.TimeZone);
                emissionText = string.Format(contingencyMessage, emissionDate.ToString("dd/MM/yyyy HH:mm:ss"));

                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do MDF-e</value></register>");
            }
            else if (MdfeData.ide.tpEmis.Equals("1"))
            {
                sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do MDF-e, no site da Sefaz Autorizadora, ou em https://mdfe-portal.sefaz.rs.gov.br/ </value></register>");
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }

            // Always written, so the field is present and empty outside contingency.
            sb.Append("<register><attribute>IDE_LITTPEMIS</attribute><value>" + emissionText + "</value></register>");
            sb.Append(Environment.NewLine);

            string protocol = infMdfe.FindChild("ide").FindChild("nProt").ValueOrDefault();
            // The protocol is always written here; the next register carries it only for tpEmis
            // "1".
            sb.Append("<register><attribute>PROTMDFE_INFPROT_NPROTCOLD</attribute><value>" + protocol + "</value></register>" + Environment.NewLine);

            if (MdfeData.ide.tpEmis != "1")
            {
                protocol = string.Empty;
            }

            sb.Append("<register><attribute>PROTMDFE_INFPROT_NPROT</attribute><value>" + protocol + "</value></register>" + Environment.NewLine);

            string rePrintMessage = infMdfe.FindChild("ide").FindChild("msgRePrint").ValueOrDefault();
            // MSG_REPRINT is added only when ide has a non-empty msgRePrint.
            if (!string.IsNullOrEmpty(rePrintMessage))
            {
                GetRegisterValue(sb, "MSG_REPRINT", rePrintMessage, -1);
            }
        }

        #endregion Methods
    }
}
