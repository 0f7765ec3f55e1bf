/*
 * Turns a CT-e XML document into a flat text of <register> entries, each pairing an attribute name
 * with a value, and stores it in XmlData. Execute drives the work: the infCte element is read into
 * a CTeInfCTe400VO, address and identity fields are derived on that object, the base-class
 * generator writes it into a StringBuilder, and GetSpecialRegisters appends computed registers
 * such as the masked key, the contingency barcode, and the tomador and local blocks. The
 * supplementary element is then processed into a second object and appended to the same builder,
 * followed by the globalized, negotiable and CST-description passes. Every private helper reads
 * the shared CteInfCTeData, so the helpers are valid only inside an Execute call, after that
 * object has been loaded.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    /// <summary>
    /// ProcessType, ProcessGenerateType and GetRegisterValue are not defined here and are used from
    /// the AbstractXmlDataManager base; this class adds the CT-e 4.00 specifics around them.
    /// </summary>
    public class CTeXmlDataManager400 : AbstractXmlDataManager
    {
        /// <summary>
        /// Holds the finished register text. It is set only at the end of Execute, so it keeps the
        /// previous document's output until a new run completes.
        /// </summary>
        public string XmlData { get; set; }
        /// <summary>
        /// These mapping tables come from static members of CTe400Mapper, so every instance of this
        /// manager shares the same dictionaries.
        /// </summary>
        public override IDictionary<string, Hashtable> CodeFields => CTe400Mapper.GlobalCodeFields;
        public override IDictionary<string, Type> ArrayListTypes => CTe400Mapper.GlobalArrayListTypes;
        public override IDictionary<string, string> Attributes => CTe400Mapper.GlobalAttributes;

        /// <summary>
        /// A new object is created at the start of each Execute, and every helper below reads it,
        /// so the helpers depend on the order of calls in Execute.
        /// </summary>
        public CTeInfCTe400VO CteInfCTeData { get; set; }
        public CTeInfCTeSupl400VO CteInfCTeSuplData { get; set; }

        /// <summary>
        /// The engine is handed to the base class unchanged.
        /// </summary>
        public CTeXmlDataManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        /// <summary>
        /// isCentral changes the output in only two places: the tpEmis 4 layout and the blanking of
        /// the protocol number in GetSpecialRegisters.
        /// </summary>
        public void Execute(XDocument xDoc, bool isCentral = false)
        {
            CteInfCTeData = new CTeInfCTe400VO();
            var node = xDoc.FindElement("infCte", true);

            // ConcatenateFields and SetColdCpfCnpj run after this call and read ide, emit and the
            // party objects, so they depend on ProcessType having loaded those from node.
            ProcessType(CteInfCTeData.GetType(), "infCte", CteInfCTeData, node);
            // The derived fields have to be set before ProcessGenerateType runs, otherwise the
            // generated registers would not contain them.
            ConcatenateFields();
            SetColdCpfCnpj();

            StringBuilder sb = new StringBuilder();
            // The main block is generated first, so every register appended later lands after it
            // in the same builder.
            ProcessGenerateType(CteInfCTeData.GetType(), string.Empty, "infCte", CteInfCTeData, sb, counter: -1);
            // This call receives the raw infCte element as well, because some registers (the key,
            // msgRePrint, nProt) are read from the XML rather than from the value object.
            GetSpecialRegisters(sb, node, isCentral);

            CteInfCTeSuplData = new CTeInfCTeSupl400VO();
            node = xDoc.FindElement("infCTeSupl", true);
            ProcessType(CteInfCTeSuplData.GetType(), "infMDFeSupl", CteInfCTeSuplData, node);
            // The supplementary data is generated into the same builder, after the special
            // registers.
            ProcessGenerateType(CteInfCTeSuplData.GetType(), string.Empty, "infMDFeSupl", CteInfCTeSuplData, sb, counter: -1);
            SetIndGlobalizado(sb);
            SetIndNegociavel(sb);
            // This pass runs last because it rewrites text already in the builder. Registers
            // appended after it would not be touched.
            SetCSTDescription(sb);

            this.XmlData = sb.ToString();
        }

        /// <summary>
        /// Acts only when ConvertCodesToString is set. It replaces every "&lt;value&gt;ICMS
        /// outros&lt;/value&gt;" in the whole builder, not just one register, with a label chosen
        /// by which ICMS group is present. ICMSOutraUF is checked first, so if both groups were set
        /// the Outra UF text wins. If neither group is present the text stays as it is.
        /// </summary>
        private void SetCSTDescription(StringBuilder sb)
        {
            if (ConvertCodesToString)
            {
                //CST00-10-20-40-41-50-51 - Nao Existe CSTEstadual e CST90 - Outros Estados 
                if (CteInfCTeData.imp.ICMS.ICMSOutraUF != null)
                {
                    sb.Replace("<value>ICMS outros</value>", "<value>ICMS Outra UF</value>");
                }
                //CSOSNs – Simples Nacional
                else if (CteInfCTeData.imp.ICMS.ICMSSN != null)
                {
                    sb.Replace("<value>ICMS outros</value>", "<value>ICMS Simples Nacional</value>");
                }
            }
        }

        /// <summary>
        /// Copies CPF and CNPJ into the _COLD fields of each party that exists (dest, exped, receb,
        /// rem), so the generator emits both copies. Absent parties are skipped.
        /// </summary>
        private void SetColdCpfCnpj()
        {
            if (CteInfCTeData.dest != null)
            {
                CteInfCTeData.dest.CNPJ_COLD = CteInfCTeData.dest.CNPJ;
                CteInfCTeData.dest.CPF_COLD = CteInfCTeData.dest.CPF;
            }

            if (CteInfCTeData.exped != null)
            {
                CteInfCTeData.exped.CNPJ_COLD = CteInfCTeData.exped.CNPJ;
                CteInfCTeData.exped.CPF_COLD = CteInfCTeData.exped.CPF;
            }

            if (CteInfCTeData.receb != null)
            {
                CteInfCTeData.receb.CNPJ_COLD = CteInfCTeData.receb.CNPJ;
                CteInfCTeData.receb.CPF_COLD = CteInfCTeData.receb.CPF;
            }

            if (CteInfCTeData.rem != null)
            {
                CteInfCTeData.rem.CNPJ_COLD = CteInfCTeData.rem.CNPJ;
                CteInfCTeData.rem.CPF_COLD = CteInfCTeData.rem.CPF;
            }
        }

        /// <summary>
        /// Builds display strings on the value object before generation. Municipality names get the
        /// state appended after a space, e.g. xMunIni "Cidade" and UFIni "SP" give "Cidade SP". ide
        /// and emit.enderEmit are dereferenced without checks, so both must be present; the other
        /// parties are optional.
        /// </summary>
        private void ConcatenateFields()
        {
            // This must run once per loaded object, because a second call would append the state
            // again. Execute creates a fresh object each time, which keeps it to one call.
            CteInfCTeData.ide.xMunIni = CteInfCTeData.ide.xMunIni + " " + CteInfCTeData.ide.UFIni;
            CteInfCTeData.ide.xMunFim = CteInfCTeData.ide.xMunFim + " " + CteInfCTeData.ide.UFFim;

            if (CteInfCTeData.ide.toma4 != null)
            {
                // For the optional parties the complement is inserted only when it is not blank.
                // xLgr "L", nro "10", xCpl "C" and xBairro "B" give "L, 10, C, B"; with a blank
                // xCpl the result is "L, 10, B".
                string endereco = CteInfCTeData.ide.toma4.enderToma.xLgr + ", " + CteInfCTeData.ide.toma4.enderToma.nro + ", ";
                if (!string.IsNullOrWhiteSpace(CteInfCTeData.ide.toma4.enderToma.xCpl))
                {
                    endereco += CteInfCTeData.ide.toma4.enderToma.xCpl + ", ";
                }
                endereco += CteInfCTeData.ide.toma4.enderToma.xBairro;

                CteInfCTeData.ide.toma4.enderToma.endereco = endereco;
                // string.Join keeps empty parts, so a blank xCpl leaves a trailing space, e.g. "L
                // 10 ".
                CteInfCTeData.ide.toma4.enderToma.enderecoLogradouro = string.Join(" ", CteInfCTeData.ide.toma4.enderToma.xLgr, CteInfCTeData.ide.toma4.enderToma.nro, CteInfCTeData.ide.toma4.enderToma.xCpl);
            }

            // The emitter's address is a plain space join, with no commas and no blank check,
            // unlike the other parties.
            CteInfCTeData.emit.enderEmit.endereco = string.Join(" ", CteInfCTeData.emit.enderEmit.xLgr, CteInfCTeData.emit.enderEmit.nro, CteInfCTeData.emit.enderEmit.xCpl, CteInfCTeData.emit.enderEmit.xBairro);
            CteInfCTeData.emit.enderEmit.enderecoLogradouro = string.Join(" ", CteInfCTeData.emit.enderEmit.xLgr, CteInfCTeData.emit.enderEmit.nro, CteInfCTeData.emit.enderEmit.xCpl);

            if (CteInfCTeData.rem != null)
            {
                string endereco = CteInfCTeData.rem.enderReme.xLgr + ", " + CteInfCTeData.rem.enderReme.nro + ", ";
                if (!string.IsNullOrWhiteSpace(CteInfCTeData.rem.enderReme.xCpl))
                {
                    endereco += CteInfCTeData.rem.enderReme.xCpl + ", ";
                }
                endereco += CteInfCTeData.rem.enderReme.xBairro;

                CteInfCTeData.rem.enderReme.endereco = endereco;
                CteInfCTeData.rem.enderReme.enderecoLogradouro = string.Join(" ", CteInfCTeData.rem.enderReme.xLgr, CteInfCTeData.rem.enderReme.nro, CteInfCTeData.rem.enderReme.xCpl);
            }

            if (CteInfCTeData.exped != null)
            {
                string endereco = CteInfCTeData.exped.enderExped.xLgr + ", " + CteInfCTeData.exped.enderExped.nro + ", ";
                if (!string.IsNullOrWhiteSpace(CteInfCTeData.exped.enderExped.xCpl))
                {
                    endereco += CteInfCTeData.exped.enderExped.xCpl + ", ";
                }
                endereco += CteInfCTeData.exped.enderExped.xBairro;

                CteInfCTeData.exped.enderExped.endereco = endereco;
                CteInfCTeData.exped.enderExped.enderecoLogradouro = string.Join(" ", CteInfCTeData.exped.enderExped.xLgr, CteInfCTeData.exped.enderExped.nro, CteInfCTeData.exped.enderExped.xCpl);
            }

            if (CteInfCTeData.receb != null)
            {
                string endereco = CteInfCTeData.receb.enderReceb.xLgr + ", " + CteInfCTeData.receb.enderReceb.nro + ", ";
                if (!string.IsNullOrWhiteSpace(CteInfCTeData.receb.enderReceb.xCpl))
                {
                    endereco += CteInfCTeData.receb.enderReceb.xCpl + ", ";
                }
                endereco += CteInfCTeData.receb.enderReceb.xBairro;

                CteInfCTeData.receb.enderReceb.endereco = endereco;
                CteInfCTeData.receb.enderReceb.enderecoLogradouro = string.Join(" ", CteInfCTeData.receb.enderReceb.xLgr, CteInfCTeData.receb.enderReceb.nro, CteInfCTeData.receb.enderReceb.xCpl);
            }

            if (CteInfCTeData.dest != null)
            {
                string endereco = CteInfCTeData.dest.enderDest.xLgr + ", " + CteInfCTeData.dest.enderDest.nro + ", ";
                if (!string.IsNullOrWhiteSpace(CteInfCTeData.dest.enderDest.xCpl))
                {
                    endereco += CteInfCTeData.dest.enderDest.xCpl + ", ";
                }
                endereco += CteInfCTeData.dest.enderDest.xBairro;

                CteInfCTeData.dest.enderDest.endereco = endereco;
                CteInfCTeData.dest.enderDest.enderecoLogradouro = string.Join(" ", CteInfCTeData.dest.enderDest.xLgr, CteInfCTeData.dest.enderDest.nro, CteInfCTeData.dest.enderDest.xCpl);
            }
        }

        /// <summary>
        /// Appends registers that are computed from the document rather than mapped field by field.
        /// The infCte element must carry an Id, and ide must be loaded with tpEmis and modal set,
        /// since both are compared with Equals without null checks.
        /// </summary>
        private void GetSpecialRegisters(StringBuilder sb, XElement infCte, bool isCentral)
        {
            // IDE_ID is written with the full Id, before the first three characters are cut off
            // for the barcode.
            var chCte = infCte.FindAttribute("Id").ValueOrDefault();
            sb.Append("<register><attribute>IDE_ID</attribute><value>" + chCte + "</value></register>");

            // Código de Barras
            chCte = chCte.Substring(3, chCte.Length - 3);
            // The barcode symbology follows the content: any letter selects CB_128A, and an
            // all-digit key selects CB_128C.
            var datatype = Array.Exists(chCte.ToCharArray(), char.IsLetter) ? "CB_128A" : "CB_128C";

            sb.Append("<register><attribute>IDE_REFCTECB</attribute><value>" + chCte + "</value><datatype>" + datatype + "</datatype></register>");

            // Example: a 44-digit key is written as eleven four-digit groups separated by single
            // spaces, 54 characters in all. Any characters beyond 44 are left out of the mask but
            // kept in IDE_REFCTECB.
            var cteChaveMask = chCte.Substring(0, 4);
            cteChaveMask += " " + chCte.Substring(4, 4);
            cteChaveMask += " " + chCte.Substring(8, 4);
            cteChaveMask += " " + chCte.Substring(12, 4);
            cteChaveMask += " " + chCte.Substring(16, 4);
            cteChaveMask += " " + chCte.Substring(20, 4);
            cteChaveMask += " " + chCte.Substring(24, 4);
            cteChaveMask += " " + chCte.Substring(28, 4);
            cteChaveMask += " " + chCte.Substring(32, 4);
            cteChaveMask += " " + chCte.Substring(36, 4);
            cteChaveMask += " " + chCte.Substring(40, 4);
            sb.Append("<register><attribute>IDE_REFCTEMASK</attribute><value>" + cteChaveMask + "</value></register>");

            // litTpEmis stays empty for emission types that have no branch below, and those types
            // still get an IDE_LITTPEMIS register with an empty value.
            var litTpEmis = string.Empty;
            if (CteInfCTeData.ide.tpEmis.Equals("2"))
            {
                litTpEmis = "EMITIDO EM CONTINGÊNCIA OFF-LINE";
            }
            else if (CteInfCTeData.ide.tpEmis.Equals("5"))
            {
                string timestampTxt = string.Empty;

                try
                {
                    // dhCont is read by position and expects a layout like yyyy-MM-ddThh:mm:ss:
                    // day from offset 8, month from 5, year from 0, and everything from 11 on as
                    // the time, printed as dd/MM/yyyy. Any failure, such as a short or null
                    // dhCont, is caught and the suffix is simply left off.
                    timestampTxt = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}", CteInfCTeData.ide.xJust, CteInfCTeData.ide.dhCont.Substring(8, 2), CteInfCTeData.ide.dhCont.Substring(5, 2), CteInfCTeData.ide.dhCont.Substring(0, 4), CteInfCTeData.ide.dhCont.Substring(11));
                }
                catch { timestampTxt = string.Empty; }

                litTpEmis = "DACTE em contingencia. Impresso em decorrencia de problemas tecnicos";
                if (!string.IsNullOrEmpty(timestampTxt))
                    litTpEmis += timestampTxt;

                // Type 5 always gets the contingency barcode and the "Dados do CT-e" heading. No
                // DESC_CAMPO1 is written on this path.
                PutContingencyBarCode(sb, litTpEmis);
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
            }
            else if (CteInfCTeData.ide.tpEmis.Equals("1") || CteInfCTeData.ide.tpEmis.Equals("7") || CteInfCTeData.ide.tpEmis.Equals("8"))
            {
                // Types 1, 7 and 8 get the authenticity-check text and the authorization protocol
                // heading instead of a barcode.
                sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em https://dfe-portal.svrs.rs.gov.br/CTE/Consulta </value></register>");
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }
            else if (CteInfCTeData.ide.tpEmis.Equals("4"))
            {
                string timestampTxt = string.Empty;

                try
                {
                    // dhCont is parsed by position here in the same way as in the type 5 branch.
                    timestampTxt = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}", CteInfCTeData.ide.xJust, CteInfCTeData.ide.dhCont.Substring(8, 2), CteInfCTeData.ide.dhCont.Substring(5, 2), CteInfCTeData.ide.dhCont.Substring(0, 4), CteInfCTeData.ide.dhCont.Substring(11));
                }
                catch { timestampTxt = string.Empty; }

                litTpEmis = "DACTE impresso em contingencia - EPEC regularmente recebido pela SVC";
                if (!string.IsNullOrEmpty(timestampTxt))
                    litTpEmis += timestampTxt;

                // For type 4, isCentral decides between the authorized layout (check text and
                // protocol heading) and the contingency barcode layout.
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

            // tpAmb "2" adds the two no-fiscal-value banners; any other value adds nothing.
            if (CteInfCTeData.ide.tpAmb == "2")
            {
                sb.Append("<register><attribute>IDE_TPAMB_DESC1</attribute><value>SEM VALOR FISCAL</value></register>");
                sb.Append("<register><attribute>IDE_TPAMB_DESC2</attribute><value>DACTE gerado em ambiente de homologação</value></register>");
            }

            sb.Append("<register><attribute>IDE_LITTPEMIS</attribute><value>" + litTpEmis + "</value></register>");


            // MODAL_SUBTIPO is written only for a normal CT-e with modal "01" or "02". The flag is
            // "1" when a road CT-e lists new vehicles or an air CT-e lists dangerous goods, "0"
            // when that list is empty, and empty when neither rodo nor aereo is present.
            if (CteInfCTeData.infCTeNorm != null)
            {
                if (CteInfCTeData.ide.modal.Equals("01") || CteInfCTeData.ide.modal.Equals("02"))
                {
                    var subtipo = string.Empty;

                    if (CteInfCTeData.infCTeNorm.infModal.rodo != null)
                    {
                        subtipo = "0";
                        if (CteInfCTeData.infCTeNorm.veicNovos.Count != 0)
                        {
                            subtipo = "1";
                        }
                    }
                    else if (CteInfCTeData.infCTeNorm.infModal.aereo != null)
                    {
                        subtipo = "0";
                        if (CteInfCTeData.infCTeNorm.infModal.aereo.peri.Count != 0)
                        {
                            subtipo = "1";
                        }
                    }
                    sb.Append("<register><attribute>MODAL_SUBTIPO</attribute><value>" + subtipo + "</value></register>");
                    sb.Append(Environment.NewLine);
                }
            }

            // These three blocks are generated after the fixed registers and before the retira and
            // protocol registers, so their order in the output follows this call order.
            GetTomadorRegisters(sb);
            GetLocRetExpedRegisters(sb);
            GetLocEntRecebRegisters(sb);

            // retira "0" marks IDE_RETIRA_SIM and any other non-empty value marks IDE_RETIRA_NAO.
            // A missing or empty value writes neither.
            if (CteInfCTeData.ide != null && !string.IsNullOrEmpty(CteInfCTeData.ide.retira))
            {
                if (CteInfCTeData.ide.retira.Equals("0"))
                {
                    sb.Append("<register><attribute>IDE_RETIRA_SIM</attribute><value>X</value></register>");
                }
                else
                {
                    sb.Append("<register><attribute>IDE_RETIRA_NAO</attribute><value>X</value></register>");
                }
            }
            sb.Append(Environment.NewLine);

            // msgRePrint and nProt are read from the raw ide element, not from the value object.
            // MSG_REPRINT is added only when its text is not blank.
            var msgRePrint = infCte.FindChild("ide").FindChild("msgRePrint").ValueOrDefault();
            if (!string.IsNullOrWhiteSpace(msgRePrint))
            {
                GetRegisterValue(sb, "MSG_REPRINT", msgRePrint, -1);
            }

            var nProt = infCte.FindChild("ide").FindChild("nProt").ValueOrDefault();
            // The _COLD protocol register always carries the number from the XML, whatever the
            // emission type.
            sb.Append("<register><attribute>PROTCTE_INFPROT_NPROTCOLD</attribute><value>" + nProt + "</value></register>" + Environment.NewLine);
            // PROTCTE_INFPROT_NPROT keeps the number only for tpEmis 1, 6, 7 or 8, or for tpEmis 4
            // when isCentral is true; every other case writes it empty. Example: tpEmis "4" with
            // isCentral false gives an empty NPROT but a filled NPROTCOLD.
            if (CteInfCTeData.ide.tpEmis != "1" && CteInfCTeData.ide.tpEmis != "6" && CteInfCTeData.ide.tpEmis != "7" && CteInfCTeData.ide.tpEmis != "8")
            {
                if (!isCentral || (isCentral && CteInfCTeData.ide.tpEmis != "4"))
                {
                    nProt = string.Empty;
                }
            }
            sb.Append("<register><attribute>PROTCTE_INFPROT_NPROT</attribute><value>" + nProt + "</value></register>" + Environment.NewLine);
        }

        /// <summary>
        /// Exactly one of the two mark registers is written: SIM when indGlobalizado has any
        /// non-blank value, NAO otherwise.
        /// </summary>
        private void SetIndGlobalizado(StringBuilder sb)
        {
            if (!string.IsNullOrWhiteSpace(CteInfCTeData.ide.indGlobalizado))
            {
                sb.Append("<register><attribute>IDE_INDGLOBALIZADO_SIM</attribute><value>X</value></register>");
            }
            else
            {
                sb.Append("<register><attribute>IDE_INDGLOBALIZADO_NAO</attribute><value>X</value></register>");
            }
        }

        /// <summary>
        /// Writes nothing when there is no multimodal group. Otherwise it writes SIM only for
        /// indNegociavel "1" and NAO for anything else, including a missing value. The
        /// null-conditional chain also tolerates a missing infCTeNorm or infModal.
        /// </summary>
        private void SetIndNegociavel(StringBuilder sb)
        {
            if (CteInfCTeData?.infCTeNorm?.infModal?.multimodal != null)
            {
                if (CteInfCTeData.infCTeNorm.infModal.multimodal.indNegociavel == "1")
                {
                    sb.Append("<register><attribute>INDNEGOCIAVEL_SIM</attribute><value>X</value></register>");
                }
                else
                {
                    sb.Append("<register><attribute>INDNEGOCIAVEL_NAO</attribute><value>X</value></register>");
                }
            }
        }

        /// <summary>
        /// Builds the contingency barcode from the tomador's state code, tpEmis, the tomador's CPF
        /// or CNPJ, the total service value, two ICMS flags, the emission day and a check digit
        /// from CalcVerifyDigit, then writes the code both raw and masked. It is called only from
        /// the type 4 and type 5 paths of GetSpecialRegisters.
        /// </summary>
        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            if (string.IsNullOrEmpty(litTpEmis))
                return;

            var clrCode = string.Empty;

            var icmsCobrado = "2"; //2 = Nao | 1 = Sim
            // ClearValue strips separators before conversion, so only zero versus non-zero
            // matters. "150.00" becomes 15000 and sets the flag, while "0.00" becomes 0 and leaves
            // it at "2".
            if ((CteInfCTeData.imp.ICMS.ICMS00 != null && Convert.ToDouble(ClearValue(CteInfCTeData.imp.ICMS.ICMS00.vICMS)) > 0) ||
                (CteInfCTeData.imp.ICMS.ICMS20 != null && Convert.ToDouble(ClearValue(CteInfCTeData.imp.ICMS.ICMS20.vICMS)) > 0) ||
                (CteInfCTeData.imp.ICMS.ICMS90 != null && Convert.ToDouble(ClearValue(CteInfCTeData.imp.ICMS.ICMS90.vICMS)) > 0) ||
                (CteInfCTeData.imp.ICMS.ICMSOutraUF != null && Convert.ToDouble(ClearValue(CteInfCTeData.imp.ICMS.ICMSOutraUF.vICMSOutraUF)) > 0))
            {
                icmsCobrado = "1";
            }

            // The ST flag is "1" only when ICMS60 is present with a non-zero retained value; an
            // absent group counts as "2".
            var icmsCobradoST = CteInfCTeData.imp.ICMS.ICMS60 == null || Convert.ToDouble(ClearValue(CteInfCTeData.imp.ICMS.ICMS60.vICMSSTRet)) == 0 ? "2" : "1"; //2 = Nao | 1 = Sim

            var cpfCNPJ_CTG = "";
            // The tomador is chosen as in GetTomadorRegisters: toma3 codes 0 to 3 select rem,
            // exped, receb or dest, and a missing toma3 uses toma4. CPF is preferred when present,
            // otherwise CNPJ. A toma3 code outside 0 to 3 adds no state code and leaves the
            // document empty, so it is padded to fourteen zeros.
            if (CteInfCTeData.ide.toma3 != null)
            {
                switch (CteInfCTeData.ide.toma3.toma)
                {
                    case "0":
                        cpfCNPJ_CTG = string.IsNullOrEmpty(CteInfCTeData.rem.CPF) ? CteInfCTeData.rem.CNPJ : CteInfCTeData.rem.CPF;
                        clrCode += this.GetcUF(CteInfCTeData.rem.enderReme.UF).ToString();
                        break;
                    case "1":
                        cpfCNPJ_CTG = string.IsNullOrEmpty(CteInfCTeData.exped.CPF) ? CteInfCTeData.exped.CNPJ : CteInfCTeData.exped.CPF;
                        clrCode += this.GetcUF(CteInfCTeData.exped.enderExped.UF).ToString();
                        break;
                    case "2":
                        cpfCNPJ_CTG = string.IsNullOrEmpty(CteInfCTeData.receb.CPF) ? CteInfCTeData.receb.CNPJ : CteInfCTeData.receb.CPF;
                        clrCode += this.GetcUF(CteInfCTeData.receb.enderReceb.UF).ToString();
                        break;
                    case "3":
                        cpfCNPJ_CTG = string.IsNullOrEmpty(CteInfCTeData.dest.CPF) ? CteInfCTeData.dest.CNPJ : CteInfCTeData.dest.CPF;
                        clrCode += this.GetcUF(CteInfCTeData.dest.enderDest.UF).ToString();
                        break;
                }
            }
            else
            {
                cpfCNPJ_CTG = string.IsNullOrEmpty(CteInfCTeData.ide.toma4.CPF) ? CteInfCTeData.ide.toma4.CNPJ : CteInfCTeData.ide.toma4.CPF;
                clrCode += this.GetcUF(CteInfCTeData.ide.toma4.enderToma.UF).ToString();
            }
            clrCode += CteInfCTeData.ide.tpEmis;
            // Separators are stripped and each number is left-padded to 14 digits. For example,
            // "12.345.678/0001-90" becomes "12345678000190" and vTPrest "1234.56" becomes
            // "00000000123456".
            clrCode += ClearValue(cpfCNPJ_CTG).PadLeft(14, '0');
            clrCode += ClearValue(CteInfCTeData.vPrest.vTPrest).PadLeft(14, '0');
            clrCode += icmsCobrado;
            clrCode += icmsCobradoST;
            // dhEmi must already be in dd/MM/yyyy HH:mm:ss form at this point, because ParseExact
            // throws for any other layout. Only the two-digit day is appended.
            clrCode += DateTime.ParseExact(CteInfCTeData.ide.dhEmi, "dd/MM/yyyy HH:mm:ss", null).ToString("dd");
            // The check digit is computed over everything appended so far and is added at the end.
            clrCode += this.CalcVerifyDigit(clrCode);

            var datatype = Array.Exists(clrCode.ToCharArray(), char.IsLetter) ? "CB_128A" : "CB_128C";

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(clrCode);
            sb.Append("</value><datatype>");
            sb.Append(datatype);
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // The mask takes exactly nine groups of four, the first 36 characters. With a
            // two-character state code and a one-character check digit the code is
            // 2+1+14+14+1+1+2+1 = 36 characters, which the mask consumes in full; a shorter code
            // throws.
            var cteContingenciaChaveMask = clrCode.Substring(0, 4);
            cteContingenciaChaveMask += " " + clrCode.Substring(4, 4);
            cteContingenciaChaveMask += " " + clrCode.Substring(8, 4);
            cteContingenciaChaveMask += " " + clrCode.Substring(12, 4);
            cteContingenciaChaveMask += " " + clrCode.Substring(16, 4);
            cteContingenciaChaveMask += " " + clrCode.Substring(20, 4);
            cteContingenciaChaveMask += " " + clrCode.Substring(24, 4);
            cteContingenciaChaveMask += " " + clrCode.Substring(28, 4);
            cteContingenciaChaveMask += " " + clrCode.Substring(32, 4);
            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(cteContingenciaChaveMask);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Removes slashes, dots, hyphens and commas and leaves every other character, so
        /// "1.234,56" becomes "123456". The value must not be null.
        /// </summary>
        private string ClearValue(string value)
        {
            return value.Replace("/", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace(",", string.Empty);
        }

        /// <summary>
        /// Always writes a locRetExped block titled EXPEDIDOR. When there is no exped, only the
        /// title is set and the other fields stay at their defaults. The address strings come from
        /// ConcatenateFields, so that method must run first.
        /// </summary>
        private void GetLocRetExpedRegisters(StringBuilder sb)
        {
            var locais = new CTeLocRetExpedOrLocEntReceb400VO();
            locais.titulo = "EXPEDIDOR";

            if (CteInfCTeData.exped != null)
            {
                locais.CNPJ = CteInfCTeData.exped.CNPJ;
                locais.CPF = CteInfCTeData.exped.CPF;
                locais.IE = CteInfCTeData.exped.IE;
                locais.xNome = CteInfCTeData.exped.xNome;
                locais.fone = CteInfCTeData.exped.fone;
                locais.xLgr = CteInfCTeData.exped.enderExped.xLgr;
                locais.nro = CteInfCTeData.exped.enderExped.nro;
                locais.xCpl = CteInfCTeData.exped.enderExped.xCpl;
                locais.xBairro = CteInfCTeData.exped.enderExped.xBairro;
                locais.cMun = CteInfCTeData.exped.enderExped.cMun;
                locais.xMun = CteInfCTeData.exped.enderExped.xMun;
                locais.CEP = CteInfCTeData.exped.enderExped.CEP;
                locais.UF = CteInfCTeData.exped.enderExped.UF;
                locais.cPais = CteInfCTeData.exped.enderExped.cPais;
                locais.xPais = CteInfCTeData.exped.enderExped.xPais;
                locais.endereco = CteInfCTeData.exped.enderExped.endereco;
                locais.enderecoLogradouro = CteInfCTeData.exped.enderExped.enderecoLogradouro;
            }

            ProcessGenerateType(locais.GetType(), string.Empty, "locRetExped", locais, sb, counter: -1);
        }

        /// <summary>
        /// Works like the expedidor block, but is built from receb and titled RECEBEDOR.
        /// </summary>
        private void GetLocEntRecebRegisters(StringBuilder sb)
        {
            var locais = new CTeLocRetExpedOrLocEntReceb400VO();
            locais.titulo = "RECEBEDOR";

            if (CteInfCTeData.receb != null)
            {
                locais.CNPJ = CteInfCTeData.receb.CNPJ;
                locais.CPF = CteInfCTeData.receb.CPF;
                locais.IE = CteInfCTeData.receb.IE;
                locais.xNome = CteInfCTeData.receb.xNome;
                locais.fone = CteInfCTeData.receb.fone;
                locais.xLgr = CteInfCTeData.receb.enderReceb.xLgr;
                locais.nro = CteInfCTeData.receb.enderReceb.nro;
                locais.xCpl = CteInfCTeData.receb.enderReceb.xCpl;
                locais.xBairro = CteInfCTeData.receb.enderReceb.xBairro;
                locais.cMun = CteInfCTeData.receb.enderReceb.cMun;
                locais.xMun = CteInfCTeData.receb.enderReceb.xMun;
                locais.CEP = CteInfCTeData.receb.enderReceb.CEP;
                locais.UF = CteInfCTeData.receb.enderReceb.UF;
                locais.cPais = CteInfCTeData.receb.enderReceb.cPais;
                locais.xPais = CteInfCTeData.receb.enderReceb.xPais;
                locais.endereco = CteInfCTeData.receb.enderReceb.endereco;
                locais.enderecoLogradouro = CteInfCTeData.receb.enderReceb.enderecoLogradouro;
            }

            ProcessGenerateType(locais.GetType(), string.Empty, "locEntReceb", locais, sb, counter: -1);
        }

        /// <summary>
        /// Fills a CTeTomador400VO from whichever party the document names as tomador and generates
        /// it as the tomador block. toma4 takes precedence. Otherwise toma3 must be present, and
        /// its code 0, 1, 2 or 3 selects rem, exped, receb or dest, which must then exist. An
        /// unknown code leaves the object empty apart from the _COLD copies of null values.
        /// </summary>
        private void GetTomadorRegisters(StringBuilder xmlData)
        {
            var tomador = new CTeTomador400VO();

            if (CteInfCTeData.ide.toma4 != null)
            {
                tomador.CEP = CteInfCTeData.ide.toma4.enderToma.CEP;
                tomador.CNPJ = CteInfCTeData.ide.toma4.CNPJ;
                tomador.CPF = CteInfCTeData.ide.toma4.CPF;
                // Unlike the endereco set by ConcatenateFields, these addresses are plain space
                // joins without commas.
                tomador.endereco = string.Join(" ", CteInfCTeData.ide.toma4.enderToma.xLgr, CteInfCTeData.ide.toma4.enderToma.nro, CteInfCTeData.ide.toma4.enderToma.xCpl, CteInfCTeData.ide.toma4.enderToma.xBairro);
                tomador.enderecoLogradouro = string.Join(" ", CteInfCTeData.ide.toma4.enderToma.xLgr, CteInfCTeData.ide.toma4.enderToma.nro, CteInfCTeData.ide.toma4.enderToma.xCpl);
                tomador.fone = CteInfCTeData.ide.toma4.fone;
                tomador.IE = CteInfCTeData.ide.toma4.IE;
                tomador.UF = CteInfCTeData.ide.toma4.enderToma.UF;
                tomador.xFant = CteInfCTeData.ide.toma4.xFant;
                tomador.xMun = CteInfCTeData.ide.toma4.enderToma.xMun;
                tomador.xNome = CteInfCTeData.ide.toma4.xNome;
                tomador.xPais = CteInfCTeData.ide.toma4.enderToma.xPais;
                tomador.nro = CteInfCTeData.ide.toma4.enderToma.nro;
                // The "BAIRRO: " prefix is stripped only from xBairro itself; the endereco strings
                // above still contain the raw neighbourhood text. A null xBairro throws here.
                tomador.xBairro = CteInfCTeData.ide.toma4.enderToma.xBairro.Replace("BAIRRO: ", "");
                tomador.xLgr = CteInfCTeData.ide.toma4.enderToma.xLgr;
            }
            else
            {
                switch (CteInfCTeData.ide.toma3.toma)
                {
                    case "0":
                        tomador.CEP = CteInfCTeData.rem.enderReme.CEP;
                        tomador.CNPJ = CteInfCTeData.rem.CNPJ;
                        tomador.CPF = CteInfCTeData.rem.CPF;
                        tomador.endereco = string.Join(" ", CteInfCTeData.rem.enderReme.xLgr, CteInfCTeData.rem.enderReme.nro, CteInfCTeData.rem.enderReme.xCpl, CteInfCTeData.rem.enderReme.xBairro);
                        tomador.enderecoLogradouro = string.Join(" ", CteInfCTeData.rem.enderReme.xLgr, CteInfCTeData.rem.enderReme.nro, CteInfCTeData.rem.enderReme.xCpl);
                        tomador.fone = CteInfCTeData.rem.fone;
                        tomador.IE = CteInfCTeData.rem.IE;
                        tomador.UF = CteInfCTeData.rem.enderReme.UF;
                        // xFant is copied only for toma4 and rem. For exped, receb and dest it
                        // keeps its default value.
                        tomador.xFant = CteInfCTeData.rem.xFant;
                        tomador.xMun = CteInfCTeData.rem.enderReme.xMun;
                        tomador.xNome = CteInfCTeData.rem.xNome;
                        tomador.xPais = CteInfCTeData.rem.enderReme.xPais;
                        tomador.nro = CteInfCTeData.rem.enderReme.nro;
                        tomador.xBairro = CteInfCTeData.rem.enderReme.xBairro.Replace("BAIRRO: ", "");
                        tomador.xLgr = CteInfCTeData.rem.enderReme.xLgr;
                        break;
                    case "1":
                        tomador.CEP = CteInfCTeData.exped.enderExped.CEP;
                        tomador.CNPJ = CteInfCTeData.exped.CNPJ;
                        tomador.CPF = CteInfCTeData.exped.CPF;
                        tomador.endereco = string.Join(" ", CteInfCTeData.exped.enderExped.xLgr, CteInfCTeData.exped.enderExped.nro, CteInfCTeData.exped.enderExped.xCpl, CteInfCTeData.exped.enderExped.xBairro);
                        tomador.enderecoLogradouro = string.Join(" ", CteInfCTeData.exped.enderExped.xLgr, CteInfCTeData.exped.enderExped.nro, CteInfCTeData.exped.enderExped.xCpl);
                        tomador.fone = CteInfCTeData.exped.fone;
                        tomador.IE = CteInfCTeData.exped.IE;
                        tomador.UF = CteInfCTeData.exped.enderExped.UF;
                        tomador.xMun = CteInfCTeData.exped.enderExped.xMun;
                        tomador.xNome = CteInfCTeData.exped.xNome;
                        tomador.xPais = CteInfCTeData.exped.enderExped.xPais;
                        tomador.nro = CteInfCTeData.exped.enderExped.nro;
                        tomador.xBairro = CteInfCTeData.exped.enderExped.xBairro.Replace("BAIRRO: ", "");
                        tomador.xLgr = CteInfCTeData.exped.enderExped.xLgr;
                        break;
                    case "2":
                        tomador.CEP = CteInfCTeData.receb.enderReceb.CEP;
                        tomador.CNPJ = CteInfCTeData.receb.CNPJ;
                        tomador.CPF = CteInfCTeData.receb.CPF;
                        tomador.endereco = string.Join(" ", CteInfCTeData.receb.enderReceb.xLgr, CteInfCTeData.receb.enderReceb.nro, CteInfCTeData.receb.enderReceb.xCpl, CteInfCTeData.receb.enderReceb.xBairro);
                        tomador.enderecoLogradouro = string.Join(" ", CteInfCTeData.receb.enderReceb.xLgr, CteInfCTeData.receb.enderReceb.nro, CteInfCTeData.receb.enderReceb.xCpl);
                        tomador.fone = CteInfCTeData.receb.fone;
                        tomador.IE = CteInfCTeData.receb.IE;
                        tomador.UF = CteInfCTeData.receb.enderReceb.UF;
                        tomador.xMun = CteInfCTeData.receb.enderReceb.xMun;
                        tomador.xNome = CteInfCTeData.receb.xNome;
                        tomador.xPais = CteInfCTeData.receb.enderReceb.xPais;
                        tomador.nro = CteInfCTeData.receb.enderReceb.nro;
                        tomador.xBairro = CteInfCTeData.receb.enderReceb.xBairro.Replace("BAIRRO: ", "");
                        tomador.xLgr = CteInfCTeData.receb.enderReceb.xLgr;
                        break;
                    case "3":
                        tomador.CEP = CteInfCTeData.dest.enderDest.CEP;
                        tomador.CNPJ = CteInfCTeData.dest.CNPJ;
                        tomador.CPF = CteInfCTeData.dest.CPF;
                        tomador.endereco = string.Join(" ", CteInfCTeData.dest.enderDest.xLgr, CteInfCTeData.dest.enderDest.nro, CteInfCTeData.dest.enderDest.xCpl, CteInfCTeData.dest.enderDest.xBairro);
                        tomador.enderecoLogradouro = string.Join(" ", CteInfCTeData.dest.enderDest.xLgr, CteInfCTeData.dest.enderDest.nro, CteInfCTeData.dest.enderDest.xCpl);
                        tomador.fone = CteInfCTeData.dest.fone;
                        tomador.IE = CteInfCTeData.dest.IE;
                        tomador.UF = CteInfCTeData.dest.enderDest.UF;
                        tomador.xMun = CteInfCTeData.dest.enderDest.xMun;
                        tomador.xNome = CteInfCTeData.dest.xNome;
                        tomador.xPais = CteInfCTeData.dest.enderDest.xPais;
                        tomador.nro = CteInfCTeData.dest.enderDest.nro;
                        tomador.xBairro = CteInfCTeData.dest.enderDest.xBairro.Replace("BAIRRO: ", "");
                        tomador.xLgr = CteInfCTeData.dest.enderDest.xLgr;
                        break;
                }
            }

            // The _COLD copies are taken after the branch, so they reflect whichever party was
            // chosen.
            tomador.CNPJ_COLD = tomador.CNPJ;
            tomador.CPF_COLD = tomador.CPF;

            ProcessGenerateType(tomador.GetType(), string.Empty, "tomador", tomador, xmlData, counter: -1);
        }

        /// <summary>
        /// Hook for the base generator. Given an attribute, its value, the parent element name and
        /// the index, it appends derived registers with the same index for a few parent/attribute
        /// pairs; any pair not matched below writes nothing.
        /// </summary>
        public override void GetRegisterValueOnlyXMLData(StringBuilder sb, string attr, string value, int index, string parentName, int counter = 0)
        {
            if (parentName == "infNFe" && attr == "DOCORIGELE_CHAVE")
            {
                // The key is read by position: offset 25 for nine characters gives the number with
                // leading zeros removed, and offset 22 for three characters gives the series.
                // Example: "000001234" at offset 25 becomes "1234". A key shorter than 34
                // characters throws.
                GetRegisterValue(sb, "DOCORIGELE_NDOC", value.Substring(25, 9).TrimStart(new char[] { '0' }), index);
                GetRegisterValue(sb, "DOCORIGELE_SERIE", value.Substring(22, 3), index);
                GetRegisterValue(sb, "DOCORIG_TPDOC", "NFe", index);
            }

            if (parentName == "infDCe" && attr == "DOCORIGELE_CHAVE")
            {
                // Uses the same key layout as the infNFe case, tagged DCe.
                GetRegisterValue(sb, "DOCORIGELE_NDOC", value.Substring(25, 9).TrimStart(new char[] { '0' }), index);
                GetRegisterValue(sb, "DOCORIGELE_SERIE", value.Substring(22, 3), index);
                GetRegisterValue(sb, "DOCORIG_TPDOC", "DCe", index);
            }

            if (parentName == "infNF" && attr == "DOCORIG_NROMA")
            {
                // Reads from the register text built so far, so the REM_CPFCNPJ register must
                // already be in sb. The offset 30 is the length of
                // "REM_CPFCNPJ</attribute><value>", which places the start at the first character
                // of the value. The text up to the closing value tag is taken and then reduced to
                // letters and digits.
                var registerText = sb.ToString();
                var cpfCnpjStart = registerText.IndexOf("REM_CPFCNPJ") + 30;
                var cpfCnpj = registerText.Substring(cpfCnpjStart, registerText.IndexOf("</value>", cpfCnpjStart) - cpfCnpjStart).OnlyAlphanumerics();
                GetRegisterValue(sb, "DOCORIG_CPFCNPJ", cpfCnpj, index);
                GetRegisterValue(sb, "DOCORIG_TPDOC", "NF", index);
            }

            if (parentName == "idDocAntEle" && attr == "DOCORIGELE_CHAVE")
            {
                // For previous electronic documents only the document type is added; the number
                // and series are not split out here.
                GetRegisterValue(sb, "DOCORIG_TPDOC", "CTe", index);
            }

            if (parentName == "ide" && attr == "IDE_ORIGEM")
            {
                // Removes the last three characters. If the value is a city followed by a space
                // and a two-letter state, as ConcatenateFields builds xMunIni, then "Cidade SP"
                // becomes "Cidade". A value shorter than three characters throws.
                GetRegisterValue(sb, "IDE_XMUNINI", value.Substring(0, value.Length - 3), index);
            }

            if (parentName == "ide" && attr == "IDE_DESTINO")
            {
                // Applies the same trimming to the destination municipality.
                GetRegisterValue(sb, "IDE_XMUNFIM", value.Substring(0, value.Length - 3), index);
            }
        }
    }
}
