/*
 * Maps a CT-e OS 4.00 document into value objects and renders them as a string of register
 * elements, which is stored in XmlData. Execute runs in a fixed order: it parses infCte into
 * CteData, builds combined address and municipality fields, renders CteData, parses and renders
 * infCTeSupl, and then adds the route, key, barcode, emission-type and protocol registers. The
 * derived fields must be set before rendering so that they appear in the output. The ICMS
 * description replacement comes last because it rewrites text already in the buffer. The
 * GetRegisterValueOnlyXMLData override adds further registers during rendering.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeOS400
{
    public class CTeOSXmlDataManager400 : AbstractXmlDataManager
    {
        public CTeOS_400_infCTe_VO CteData { get; set; }

        public CTeOS_400_InfCTeSupl_VO CteInfCTeSuplData { get; set; }

        public string XmlData { get; set; }

        public override IDictionary<string, Hashtable> CodeFields
            => CTeOS400Mapper.GlobalCodeFields;

        public override IDictionary<string, Type> ArrayListTypes
            => CTeOS400Mapper.GlobalArrayListTypes;

        public override IDictionary<string, string> Attributes
            => CTeOS400Mapper.GlobalAttributes;

        public CTeOSXmlDataManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        public void Execute(XDocument xDoc, bool isCentral = false)
        {
            CteData = new CTeOS_400_infCTe_VO();

            var infCte = xDoc.FindElement("infCte");

            ProcessType(CteData.GetType(), "infCte", CteData, infCte);

            // Runs before ProcessGenerateType so that the appended UF suffixes and the joined
            // addresses are what gets rendered.
            ConcatenateFields();

            var sb = new StringBuilder();
            ProcessGenerateType(CteData.GetType(), string.Empty, "infCte", CteData, sb);

            CteInfCTeSuplData = new CTeOS_400_InfCTeSupl_VO();

            var infCTeSupl = xDoc.FindElement("infCTeSupl", true);

            ProcessType(CteInfCTeSuplData.GetType(), "infCTeSupl", CteInfCTeSuplData, infCTeSupl);

            // The supplement registers go into the same buffer, after the infCte ones.
            ProcessGenerateType(CteInfCTeSuplData.GetType(), string.Empty, "infCTeSupl", CteInfCTeSuplData, sb);

            SetInfPercurso(sb);

            GetSpecialRegisters(sb, infCte, isCentral);

            SetCSTDescription(sb);

            XmlData = sb.ToString();
        }

        /// <summary>
        /// Joins every UFPer of the route with a hyphen, so three stops give "A-B-C". Nothing is
        /// written when infPercurso is null, and an empty collection writes an empty value.
        /// </summary>
        private void SetInfPercurso(StringBuilder sb)
        {
            var listUFPer = new List<string>();
            if (CteData.ide.infPercurso != null)
            {
                foreach (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400.CTeOS_400_infCTe_ide_infPercurso_VO infPercurso in CteData.ide.infPercurso)
                {
                    listUFPer.Add(infPercurso.UFPer);
                }
                sb.Append($"<register><attribute>IDE_INFPERCURSO_UFPER</attribute><value>{string.Join("-", listUFPer)}</value></register>");
            }
        }

        /// <summary>
        /// Runs only when code conversion is on and relabels every "ICMS outros" value already in
        /// the buffer. ICMSOutraUF is checked first, so it wins when both groups are present.
        /// </summary>
        private void SetCSTDescription(StringBuilder sb)
        {
            if (ConvertCodesToString)
            {
                if (CteData.imp.ICMS.ICMSOutraUF != null)
                {
                    sb.Replace("<value>ICMS outros</value>", "<value>ICMS Outra UF</value>");
                }
                else if (CteData.imp.ICMS.ICMSSN != null)
                {
                    sb.Replace("<value>ICMS outros</value>", "<value>ICMS Simples Nacional</value>");
                }
            }
        }

        /// <summary>
        /// Changes CteData in place before rendering. xMunIni and xMunFim each get a space and
        /// their UF appended. string.Join treats a null part as empty, so a missing xCpl leaves two
        /// spaces between nro and xBairro in the issuer's address.
        /// </summary>
        private void ConcatenateFields()
        {
            CteData.ide.xMunIni += $" {CteData.ide.UFIni}";

            CteData.ide.xMunFim += $" {CteData.ide.UFFim}";

            CteData.emit.enderEmit.endereco = string.Join(" ", CteData.emit.enderEmit.xLgr, CteData.emit.enderEmit.nro, CteData.emit.enderEmit.xCpl, CteData.emit.enderEmit.xBairro);

            CteData.emit.enderEmit.enderecoLogradouro = string.Join(" ", CteData.emit.enderEmit.xLgr, CteData.emit.enderEmit.nro, CteData.emit.enderEmit.xCpl);

            // The tomador address uses commas and leaves out a blank complement: xLgr "Rua A", nro
            // "10" and xBairro "Centro" give "Rua A, 10, Centro". Nothing here runs when toma or
            // its address is absent.
            if ((CteData.toma != null) && (CteData.toma.enderToma != null))
            {
                var end = $"{CteData.toma.enderToma.xLgr}, {CteData.toma.enderToma.nro}, ";

                if (!string.IsNullOrWhiteSpace(CteData.toma.enderToma.xCpl))
                {
                    end += $"{CteData.toma.enderToma.xCpl}, ";
                }
                end += CteData.toma.enderToma.xBairro;

                CteData.toma.enderToma.endereco = end;

                CteData.toma.enderToma.enderecoLogradouro = string.Join(" ", CteData.toma.enderToma.xLgr, CteData.toma.enderToma.nro, CteData.toma.enderToma.xCpl);
            }
        }

        /// <summary>
        /// Writes the key, barcode, emission-text, environment and protocol registers. The chain of
        /// tpEmis checks chooses the literal and the DESC_CAMPO registers. A code that no branch
        /// matches leaves litTpEmis empty and adds no DESC_CAMPO register.
        /// </summary>
        private void GetSpecialRegisters(StringBuilder sb, XElement infCte, bool isCentral)
        {
            var refCTE = infCte.FindAttribute("Id").ValueOrDefault();
            sb.Append($"<register><attribute>IDE_ID</attribute><value>{refCTE}</value></register>");
            // IDE_ID keeps the full Id. From here on the first three characters are dropped, and
            // the rest feeds the barcode and the mask.
            refCTE = refCTE.Substring(3, refCTE.Length - 3);

            // Any letter in the trimmed key selects CB_128A; otherwise the type is CB_128C.
            var refCTEType = Array.Exists(refCTE.ToCharArray(), char.IsLetter) ? "CB_128A" : "CB_128C";
            sb.Append($"<register><attribute>IDE_REFCTECB</attribute><value>{refCTE}</value><datatype>{refCTEType}</datatype></register>");

            // Builds eleven groups of four separated by spaces. The trimmed key must be at least
            // 44 characters long or Substring throws, and any characters past 44 are left out.
            var refMask = refCTE.Substring(0, 4);
            refMask += $" {refCTE.Substring(4, 4)}";
            refMask += $" {refCTE.Substring(8, 4)}";
            refMask += $" {refCTE.Substring(12, 4)}";
            refMask += $" {refCTE.Substring(16, 4)}";
            refMask += $" {refCTE.Substring(20, 4)}";
            refMask += $" {refCTE.Substring(24, 4)}";
            refMask += $" {refCTE.Substring(28, 4)}";
            refMask += $" {refCTE.Substring(32, 4)}";
            refMask += $" {refCTE.Substring(36, 4)}";
            refMask += $" {refCTE.Substring(40, 4)}";
            sb.Append($"<register><attribute>IDE_REFCTEMASK</attribute><value>{refMask}</value></register>");

            var litTpEmis = string.Empty;

            if (CteData.ide.tpEmis.Equals("2"))
            {
                // Contingência OFF-LINE
                litTpEmis = "EMITIDO EM CONTINGÊNCIA OFF-LINE";
            }
            else if (CteData.ide.tpEmis.Equals("5"))
            {
                // Contingência FSDA

                var data = string.Empty;
                // dhCont is read by position. From "YYYY-MM-DDThh:mm:ss", characters 8-9, 5-6 and
                // 0-3 become DD/MM/YYYY, and everything from index 11 becomes the time. A null or
                // too-short dhCont throws, and the catch then leaves only the base text.
                try
                {
                    // Format: - Motivo: Problema de conexão de internet com a sefaz em 31/10/2019 às 17:50:00
                    data = $" - Motivo: {CteData.ide.xJust} em {CteData.ide.dhCont.Substring(8, 2)}/{CteData.ide.dhCont.Substring(5, 2)}/{CteData.ide.dhCont.Substring(0, 4)} às {CteData.ide.dhCont.Substring(11)}";
                }
                catch
                {
                    data = string.Empty;
                }

                litTpEmis = "DACTE em contingencia. Impresso em decorrencia de problemas tecnicos";
                if (!string.IsNullOrEmpty(data))
                    litTpEmis += data;

                // The contingency barcode is written only for this code, and for code 4 when not
                // running at the central.
                PutContingencyBarCode(sb, litTpEmis);

                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
            }
            else if (CteData.ide.tpEmis.Equals("1") || CteData.ide.tpEmis.Equals("7") || CteData.ide.tpEmis.Equals("8"))
            {
                // Normal
                sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em https://dfe-portal.svrs.rs.gov.br/CTE/Consulta </value></register>");
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }
            else if (CteData.ide.tpEmis.Equals("4"))
            {
                // SVC-RS e SVC-SP
                var data = string.Empty;
                try
                {
                    // Format: - Motivo: Problema de conexão de internet com a sefaz em 31/10/2019 às 17:50:00
                    data = $" - Motivo: {CteData.ide.xJust} em {CteData.ide.dhCont.Substring(8, 2)}/{CteData.ide.dhCont.Substring(5, 2)}/{CteData.ide.dhCont.Substring(0, 4)} às {CteData.ide.dhCont.Substring(11)}";
                }
                catch
                {
                    data = string.Empty;
                }

                litTpEmis = "DACTE impresso em contingencia - EPEC regularmente recebido pela SVC";
                if (!string.IsNullOrEmpty(data))
                    litTpEmis += data;

                // At the central, code 4 writes the same DESC_CAMPO texts as the normal codes
                // instead of a contingency barcode.
                if (isCentral)
                {
                    sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em https://dfe-portal.svrs.rs.gov.br/CTE/Consulta </value></register>");
                    sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
                }
                else
                {
                    PutContingencyBarCode(sb, litTpEmis);

                    sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
                }
            }

            // Only tpAmb "2" adds the two environment labels. Any other value adds none.
            if (CteData.ide.tpAmb == "2")
            {
                sb.Append("<register><attribute>IDE_TPAMB_DESC1</attribute><value>SEM VALOR FISCAL</value></register>");
                sb.Append("<register><attribute>IDE_TPAMB_DESC2</attribute><value>DACTE gerado em ambiente de homologação</value></register>");
            }

            // Written for every tpEmis. The value is empty when no branch set the literal.
            sb.Append($"<register><attribute>IDE_LITTPEMIS</attribute><value>{litTpEmis}</value></register>");

            if (CteData.infCTeNorm != null)
            {
                // MODAL_SUBTIPO is written only when infCTeNorm exists and modal is "01" or "02".
                // Its value is "0" when rodoOS is present and empty otherwise.
                if (CteData.ide.modal.Equals("01") || CteData.ide.modal.Equals("02"))
                {
                    var subtipo = string.Empty;
                    if (CteData.infCTeNorm.infModal?.rodoOS != null)
                    {
                        subtipo = "0";
                    }

                    sb.Append($"<register><attribute>MODAL_SUBTIPO</attribute><value>{subtipo}</value></register>");
                    sb.Append(Environment.NewLine);
                }
            }
            sb.Append(Environment.NewLine);

            // msgRePrint and nProt are read straight from the XML, not from CteData.
            var msgRePrint = infCte.FindChild("ide").FindChild("msgRePrint").ValueOrDefault();

            if (!string.IsNullOrWhiteSpace(msgRePrint))
            {
                GetRegisterValue(sb, "MSG_REPRINT", msgRePrint, -1);
            }

            var nProt = infCte.FindChild("ide").FindChild("nProt").ValueOrDefault();
            // This register always gets nProt exactly as read, while PROTCTE_INFPROT_NPROT below
            // may be blanked.
            sb.Append($"<register><attribute>PROTCTE_INFPROT_NPROTCOLD</attribute><value>{nProt}</value></register>" + Environment.NewLine);

            // nProt is kept for tpEmis 1, 6, 7 and 8. For any other code it is blanked outside the
            // central. At the central it is blanked unless tpEmis is 4, so code 5 at the central
            // gives an empty value and code 4 at the central keeps it.
            if ((CteData.ide.tpEmis != "1") && (CteData.ide.tpEmis != "6") && (CteData.ide.tpEmis != "7") && (CteData.ide.tpEmis != "8"))
            {
                // Mesmo se for a central (que para CTEOS so gera contingências) precisamos manter impressões da SEFAZ coerentes.
                if (!isCentral)
                {
                    // Só para CTe's normais ou retransmitidas
                    nProt = string.Empty;
                }
                else
                {
                    // A central só trata as contingências
                    if (isCentral && (CteData.ide.tpEmis != "4"))
                    {
                        // SVC é uma contingência! Tem que imprimir
                        nProt = string.Empty;
                    }
                }
            }

            sb.Append($"<register><attribute>PROTCTE_INFPROT_NPROT</attribute><value>{nProt}</value></register>" + Environment.NewLine);
        }

        /// <summary>
        /// Builds the contingency key and writes it both as a barcode register and as a masked
        /// register. Does nothing when the literal is empty or there is no tomador.
        /// </summary>
        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            if (string.IsNullOrEmpty(litTpEmis) || CteData.toma == null)
                return;

            // Montagem da chave da contingência
            var chCTE = string.Empty;
            var tpEmissao = "2";
            if (((CteData.imp.ICMS.ICMS00 != null) && (Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS00.vICMS)) > 0))
                || ((CteData.imp.ICMS.ICMS90 != null) && (Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS90.vICMS)) > 0))
                || ((CteData.imp.ICMS.ICMSOutraUF != null) && (Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMSOutraUF.vICMSOutraUF)) > 0)))
            {
                tpEmissao = "1";
            }
            var isCPF = "2";

            // Usa o tomador da CTEOS.
            var doc = (string.IsNullOrEmpty(CteData.toma.CPF)) ? CteData.toma.CNPJ : CteData.toma.CPF;

            // The key parts, in order, are: cUF from the tomador's UF; tpEmis; the CPF, or the
            // CNPJ when CPF is empty; vTPrest; tpEmissao; the constant isCPF; the two-digit day of
            // dhEmi; and a check digit computed over everything before it. The document and
            // vTPrest are each stripped and left-padded with zeros to 14 characters.
            chCTE += GetcUF(CteData.toma.enderToma.UF).ToString();

            chCTE += CteData.ide.tpEmis;
            chCTE += ClearValue(doc).PadLeft(14, '0');
            chCTE += ClearValue(CteData.vPrest.vTPrest).PadLeft(14, '0');
            chCTE += tpEmissao;
            chCTE += isCPF;
            // dhEmi must match dd/MM/yyyy HH:mm:ss exactly, or ParseExact throws. Only its day
            // goes into the key.
            chCTE += DateTime.ParseExact(CteData.ide.dhEmi, "dd/MM/yyyy HH:mm:ss", null).ToString("dd");
            chCTE += CalcVerifyDigit(chCTE);

            var cate = Array.Exists(chCTE.ToCharArray(), char.IsLetter) ? "CB_128A" : "CB_128C";
            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(chCTE);
            sb.Append("</value><datatype>");
            sb.Append(cate);
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // Builds nine groups of four, so the first 36 characters are masked and any beyond are
            // left out. A shorter key makes Substring throw.
            var dFEmi = chCTE.Substring(0, 4);
            dFEmi += $" {chCTE.Substring(4, 4)}";
            dFEmi += $" {chCTE.Substring(8, 4)}";
            dFEmi += $" {chCTE.Substring(12, 4)}";
            dFEmi += $" {chCTE.Substring(16, 4)}";
            dFEmi += $" {chCTE.Substring(20, 4)}";
            dFEmi += $" {chCTE.Substring(24, 4)}";
            dFEmi += $" {chCTE.Substring(28, 4)}";
            dFEmi += $" {chCTE.Substring(32, 4)}";
            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(dFEmi);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Removes slashes, dots, hyphens and commas, so "1.234,56" becomes "123456". A null value
        /// throws.
        /// </summary>
        private string ClearValue(string value)
        {
            return value.Replace("/", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace(",", string.Empty);
        }

        /// <summary>
        /// Runs during rendering for each register so that extra registers can be derived from it.
        /// Each check pairs one parentName with one attr.
        /// </summary>
        public override void GetRegisterValueOnlyXMLData(StringBuilder sb, string attr, string value, int index, string parentName, int counter = 0)
        {
            if (parentName == "infNFe" && attr == "DOCORIGELE_CHAVE")
            {
                // In an NF-e key, characters 25 to 33 give the number with leading zeros trimmed
                // ("000001234" becomes "1234"), and characters 22 to 24 give the series. The key
                // must be at least 34 characters long.
                GetRegisterValue(sb, "DOCORIGELE_NDOC", value.Substring(25, 9).TrimStart('0'), index);
                GetRegisterValue(sb, "DOCORIGELE_SERIE", value.Substring(22, 3), index);
                GetRegisterValue(sb, "DOCORIG_TPDOC", "NFe", index);
            }

            if (parentName == "infNF" && attr == "DOCORIG_NROMA")
            {
                var str = sb.ToString();
                // Takes the 40 characters starting 30 past the first "REM_CPFCNPJ" in the output
                // so far and keeps only the digits. The document is left empty if that register is
                // absent, and this throws if it is too near the end.
                var cpfStartIndex = str.IndexOf("REM_CPFCNPJ");
                var cpf = cpfStartIndex < 0 ? string.Empty : str.Substring(cpfStartIndex + 30, 40).OnlyNumerics();

                GetRegisterValue(sb, "DOCORIG_CPFCNPJ", cpf, index);
                GetRegisterValue(sb, "DOCORIG_TPDOC", "NF", index);
            }

            if (parentName == "idDocAntEle" && attr == "DOCORIGELE_CHAVE")
            {
                // A key found under idDocAntEle sets the document type to CTe.
                GetRegisterValue(sb, "DOCORIG_TPDOC", "CTe", index);
            }

            if (parentName == "ide" && attr == "IDE_ORIGEM" && !string.IsNullOrWhiteSpace(value))
            {
                // Drops the last three characters of a non-blank value, so "ABCDE XY" gives
                // "ABCDE". A value of one or two characters makes Substring throw.
                GetRegisterValue(sb, "IDE_XMUNINI", value.Substring(0, value.Length - 3), index);
            }

            if (parentName == "ide" && attr == "IDE_DESTINO" && !string.IsNullOrWhiteSpace(value))
            {
                GetRegisterValue(sb, "IDE_XMUNFIM", value.Substring(0, value.Length - 3), index);
            }
        }
    }
}
