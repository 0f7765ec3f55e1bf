/*
 * Builds the flat register text for a simplified CT-e from an XML document and stores it in
 * XmlData. Execute maps the infCte element onto CteInfCTeData, fills derived address fields and
 * serializes that object. It then appends hand-built registers for the access key, barcodes,
 * emission-type texts, modal, tomador and protocol number. Next it maps and serializes the
 * infCTeSupl element, and only after all the text exists does it rewrite the ICMS description,
 * since that step edits the finished buffer. Most private methods read CteInfCTeData, so they
 * assume Execute has already set it.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeSimp
{
    public class CTeSimpXmlDataManager400 : AbstractXmlDataManager
    {
        #region Properties

        /// <summary>
        /// Final register text produced by Execute; it stays unset until Execute completes.
        /// </summary>
        public String XmlData { get; set; }

        public override IDictionary<string, Hashtable> CodeFields => CTeSimp400Mapper.GlobalCodeFields;

        public override IDictionary<string, Type> ArrayListTypes => CTeSimp400Mapper.GlobalArrayListTypes;

        public override IDictionary<string, string> Attributes => CTeSimp400Mapper.GlobalAttributes;

        public CTeSimpInfCTe400VO CteInfCTeData { get; set; }

        public CTeSimpInfCTeSupl400VO CteInfCTeSuplData { get; set; }

        public CTeSimpXmlDataManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }
        #endregion

        #region Public Methods

        public void Execute(System.Xml.Linq.XDocument xDoc, bool isCentral = false)
        {
            CteInfCTeData = new CTeSimpInfCTe400VO();

            var infCTe = xDoc.FindElement("infCte", true);
            ProcessType(CteInfCTeData.GetType(), "infCte", CteInfCTeData, infCTe);

            //Concatenando Campos
            ConcatenateFields();

            // Montagem do XmlData completo
            StringBuilder str = new StringBuilder();
            // The derived address fields are filled just above, before this call serializes
            // CteInfCTeData, so their values are in place when it reads the object.
            ProcessGenerateType(CteInfCTeData.GetType(), string.Empty, "infCte", CteInfCTeData, str, -1, -1);

            // The special registers follow the main object's registers in the same buffer. They
            // need the raw infCte element for its Id attribute and its ide children.
            GetSpecialRegisters(str, infCTe, isCentral);
            
            CteInfCTeSuplData = new CTeSimpInfCTeSupl400VO();

            var infMDFeSupl = xDoc.FindElement("infCTeSupl", true);
            // The supplement is read from the infCTeSupl element, but the name passed to
            // ProcessType and ProcessGenerateType is "infMDFeSupl".
            ProcessType(CteInfCTeSuplData.GetType(), "infMDFeSupl", CteInfCTeSuplData, infMDFeSupl);
            ProcessGenerateType(CteInfCTeSuplData.GetType(), string.Empty, "infMDFeSupl", CteInfCTeSuplData, str, -1, -1);

            // Runs last because it edits text that is already in the buffer.
            SetCSTDescription(str);

            XmlData = str.ToString();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Acts only when codes are converted to text. Every "ICMS outros" value in the finished
        /// buffer is renamed after the ICMS group present: ICMSOutraUF takes precedence over
        /// ICMSSN, and with neither group the text is left unchanged. imp and ICMS must be non-null
        /// here.
        /// </summary>
        private void SetCSTDescription(StringBuilder sb)
        {
            if (ConvertCodesToString)
            {
                if (this.CteInfCTeData.imp.ICMS.ICMSOutraUF != null)
                {
                    sb.Replace("<value>ICMS outros</value>", "<value>ICMS Outra UF</value>");
                }
                else if (this.CteInfCTeData.imp.ICMS.ICMSSN != null)
                {
                    sb.Replace("<value>ICMS outros</value>", "<value>ICMS Simples Nacional</value>");
                }
            }
        }

        /// <summary>
        /// Builds two address strings for the tomador. endereco joins street, number, optional
        /// complement and district with commas, so "Rua A", "10", an empty complement and "Centro"
        /// give "Rua A, 10, Centro". enderecoLogradouro joins street, number and complement with
        /// spaces without skipping blanks, so the same input gives "Rua A 10 " with a trailing
        /// space. toma and enderToma must be non-null.
        /// </summary>
        private void ConcatenateFields()
        {
            string enderecoTomador = this.CteInfCTeData.toma.enderToma.xLgr + ", " + this.CteInfCTeData.toma.enderToma.nro + ", ";

            if(!string.IsNullOrWhiteSpace(this.CteInfCTeData.toma.enderToma.xCpl))
            {
                enderecoTomador += this.CteInfCTeData.toma.enderToma.xCpl + ", ";
            }

            enderecoTomador += this.CteInfCTeData.toma.enderToma.xBairro;

            this.CteInfCTeData.toma.enderToma.endereco = enderecoTomador;

            this.CteInfCTeData.toma.enderToma.enderecoLogradouro = String.Join(" ", this.CteInfCTeData.toma.enderToma.xLgr,
                                                                this.CteInfCTeData.toma.enderToma.nro,
                                                                this.CteInfCTeData.toma.enderToma.xCpl);
        }

        /// <summary>
        /// Appends registers built from the raw infCte element and from CteInfCTeData in a fixed
        /// order: the Id with its barcode and mask, emission-type texts, the environment warning,
        /// modal subtype, tomador, retira flag, reprint message and the two protocol registers. The
        /// Id attribute and the ide data must be present.
        /// </summary>
        private void GetSpecialRegisters(StringBuilder sb, System.Xml.Linq.XElement infCte, bool isCentral)
        {
            // BARCODE
            var idtext = infCte.FindAttribute("Id").ValueOrDefault();
            sb.Append("<register><attribute>IDE_ID</attribute><value>" + idtext + "</value></register>");

            //Barcode CTE
            idtext = idtext.Substring(3, idtext.Length - 3);
            string datatype = Array.Exists(idtext.ToCharArray(), c => char.IsLetter(c)) ? "CB_128A" : "CB_128C";
            sb.Append("<register><attribute>IDE_REFCTECB</attribute><value>" + idtext + "</value><datatype>" + datatype + "</datatype></register>");

            //Mask CTE
            string idtextMask = idtext.Substring(0, 4);
            idtextMask += " " + idtext.Substring(4, 4);
            idtextMask += " " + idtext.Substring(8, 4);
            idtextMask += " " + idtext.Substring(12, 4);
            idtextMask += " " + idtext.Substring(16, 4);
            idtextMask += " " + idtext.Substring(20, 4);
            idtextMask += " " + idtext.Substring(24, 4);
            idtextMask += " " + idtext.Substring(28, 4);
            idtextMask += " " + idtext.Substring(32, 4);
            idtextMask += " " + idtext.Substring(36, 4);
            idtextMask += " " + idtext.Substring(40, 4);
            sb.Append("<register><attribute>IDE_REFCTEMASK</attribute><value>" + idtextMask + "</value></register>");

            string litTpEmis = String.Empty;
            // tpEmis decides which literal and description registers are written. Values other
            // than 5, 1, 7, 8 and 4 add none of them, and litTpEmis stays empty.
            if (this.CteInfCTeData.ide.tpEmis.Equals("5"))
            {
                //********* DACTE EM CONTINGENCIA *********
                string motivo = string.Empty;
                try
                {
                    // dhCont is cut at fixed positions: characters 8–9, 5–6 and 0–3 fill the day,
                    // month and year slots, and everything from position 11 on is the time. A null
                    // or too-short value throws, and the catch then drops the reason so only the
                    // fixed literal is shown.
                    motivo = $" - Motivo: {this.CteInfCTeData.ide.xJust} em {this.CteInfCTeData.ide.dhCont.Substring(8, 2)}/{this.CteInfCTeData.ide.dhCont.Substring(5, 2)}/{this.CteInfCTeData.ide.dhCont.Substring(0, 4)} às {this.CteInfCTeData.ide.dhCont.Substring(11)}";
                }
                catch
                {
                    motivo = string.Empty;
                }

                litTpEmis = "DACTE em contingencia. Impresso em decorrencia de problemas tecnicos";
                if(!string.IsNullOrEmpty(motivo))
                {
                    litTpEmis += motivo;
                }

                // The contingency barcode is built from the finished literal, which is never empty
                // at this point.
                PutContingencyBarCode(sb, litTpEmis);

                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
            }
            else if (this.CteInfCTeData.ide.tpEmis.Equals("1") || this.CteInfCTeData.ide.tpEmis.Equals("7") || this.CteInfCTeData.ide.tpEmis.Equals("8"))
            {
                //********* DACTE NORMAL OU SVC OU SVCRS *********
                sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em https://dfe-portal.svrs.rs.gov.br/CTE/Consulta </value></register>");
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }
            else if (this.CteInfCTeData.ide.tpEmis.Equals("4"))
            {
                //********* DACTE EPEC *********
                string motivo = string.Empty;
                try
                {
                    motivo = $" - Motivo: {this.CteInfCTeData.ide.xJust} em {this.CteInfCTeData.ide.dhCont.Substring(8, 2)}/{this.CteInfCTeData.ide.dhCont.Substring(5, 2)}/{this.CteInfCTeData.ide.dhCont.Substring(0, 4)} às {this.CteInfCTeData.ide.dhCont.Substring(11)}";
                }
                catch
                {
                    motivo = string.Empty;
                }

                litTpEmis = "DACTE impresso em contingencia - EPEC regularmente recebido pela SVC";
                if (!string.IsNullOrEmpty(motivo))
                {
                    litTpEmis += motivo;
                }

                // For EPEC, a central print gets the same consultation and protocol descriptions
                // as a normal emission. Any other print gets the contingency barcode instead.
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

            // Only tpAmb "2" adds the two homologation warning registers.
            if(this.CteInfCTeData.ide.tpAmb == "2")
            {
                sb.Append("<register><attribute>IDE_TPAMB_DESC1</attribute><value>SEM VALOR FISCAL</value></register>");
                sb.Append("<register><attribute>IDE_TPAMB_DESC2</attribute><value>DACTE gerado em ambiente de homologação</value></register>");
            }

            // Written for every emission type; it is empty when no branch above set a literal.
            sb.Append("<register><attribute>IDE_LITTPEMIS</attribute><value>" + litTpEmis + "</value></register>");

            #region MODAL
            // For modal "02", MODAL_SUBTIPO is "1" when aereo lists any peri entries, "0" when
            // aereo exists with none, and empty when aereo is absent.
            if (this.CteInfCTeData.ide.modal.Equals("02"))
            {
                string modalSubtipo = String.Empty;
                if (this.CteInfCTeData.infModal.aereo != null)
                {
                    modalSubtipo = "0";
                    if (this.CteInfCTeData.infModal.aereo.peri.Count != 0)
                    {
                        modalSubtipo = "1";
                    }
                }

                sb.Append("<register><attribute>MODAL_SUBTIPO</attribute><value>" + modalSubtipo + "</value></register>");
                sb.Append(Environment.NewLine);
            }
            #endregion

            GetTomadorRegisters(sb);

            if(this.CteInfCTeData.ide != null && !String.IsNullOrEmpty(this.CteInfCTeData.ide.retira))
            {
                // Exactly one of the two retira registers gets an "X": "0" selects IDE_RETIRA_SIM,
                // and any other non-empty value selects IDE_RETIRA_NAO.
                sb.Append(this.CteInfCTeData.ide.retira.Equals("0") ? "<register><attribute>IDE_RETIRA_SIM</attribute><value>X</value></register>" : "<register><attribute>IDE_RETIRA_NAO</attribute><value>X</value></register>" );
            }

            sb.Append(Environment.NewLine);

            string msgReprint = infCte.FindChild("ide").FindChild("msgRePrint").ValueOrDefault();
            if (!string.IsNullOrWhiteSpace(msgReprint))
            {
                GetRegisterValue(sb, "MSG_REPRINT", msgReprint, -1);
            }

            // nProt is read from the raw ide element and written unchanged as the COLD register.
            // The NPROT register below may carry an empty value instead.
            string realProt = infCte.FindChild("ide").FindChild("nProt").ValueOrDefault();
            sb.Append("<register><attribute>PROTCTE_INFPROT_NPROTCOLD</attribute><value>" + realProt + "</value></register>" + Environment.NewLine);

            //Zero o campo caso a nota não seja SVC ou EPEC central
            if (this.CteInfCTeData.ide.tpEmis != "1" && this.CteInfCTeData.ide.tpEmis != "6" && this.CteInfCTeData.ide.tpEmis != "7" && this.CteInfCTeData.ide.tpEmis != "8")
            {
                if (!isCentral)
                    realProt = String.Empty;
                else
                    if (isCentral && this.CteInfCTeData.ide.tpEmis != "4")
                    realProt = String.Empty;
            }

            sb.Append("<register><attribute>PROTCTE_INFPROT_NPROT</attribute><value>" + realProt + "</value></register>" + Environment.NewLine);
        }

        /// <summary>
        /// Composes the contingency barcode from the tomador's UF code, tpEmis, the tomador
        /// document, the total service value, two ICMS flags and the emission day. It appends a
        /// check digit from CalcVerifyDigit and writes both the code and a spaced mask as
        /// registers.
        /// </summary>
        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            if(String.IsNullOrEmpty(litTpEmis))
            {
                return;
            }

            string barCodeContingency = string.Empty;

            // ---------------------------------------------------------------------
            string btype = "2"; // -- default
            if (
                (this.CteInfCTeData.imp.ICMS.ICMS00 != null && Convert.ToDouble(ClearValue(this.CteInfCTeData.imp.ICMS.ICMS00.vICMS)) > 0) ||
                (this.CteInfCTeData.imp.ICMS.ICMS20 != null && Convert.ToDouble(ClearValue(this.CteInfCTeData.imp.ICMS.ICMS20.vICMS)) > 0) ||
                (this.CteInfCTeData.imp.ICMS.ICMS90 != null && Convert.ToDouble(ClearValue(this.CteInfCTeData.imp.ICMS.ICMS90.vICMS)) > 0) ||
                (this.CteInfCTeData.imp.ICMS.ICMSOutraUF != null && Convert.ToDouble(ClearValue(this.CteInfCTeData.imp.ICMS.ICMSOutraUF.vICMSOutraUF)) > 0)
               )
                btype = "1";

            // ---------------------------------------------------------------------
            string bst = "2"; // -- default "2"
            // bst becomes "1" for any non-zero ICMS60 vICMSSTRet, positive or negative.
            if (this.CteInfCTeData.imp.ICMS.ICMS60 != null && Convert.ToDouble(ClearValue(this.CteInfCTeData.imp.ICMS.ICMS60.vICMSSTRet)) != 0)
                bst = "1";

            // ---------------------------------------------------------------------
            string rBarCodeDocument = "";
            // CPF takes precedence; CNPJ is used only when CPF is null or empty.
            if (String.IsNullOrEmpty(this.CteInfCTeData.toma.CPF))
                rBarCodeDocument = this.CteInfCTeData.toma.CNPJ;
            else
                rBarCodeDocument = this.CteInfCTeData.toma.CPF;

            // ---------------------------------------------------------------------
            barCodeContingency += GetcUF(this.CteInfCTeData.toma.enderToma.UF).ToString(); // 1-2
            barCodeContingency += this.CteInfCTeData.ide.tpEmis; // 2-3
            // The document and the total value are stripped of separators and left-padded with
            // zeros to 14 digits each, so a total of "150,00" becomes "00000000015000". PadLeft
            // never shortens a longer value.
            barCodeContingency += ClearValue(rBarCodeDocument).PadLeft(14, '0'); // 3-17
            barCodeContingency += ClearValue(this.CteInfCTeData.total.vTPrest).PadLeft(14, '0'); // 17-31
            barCodeContingency += btype; // 31-32
            barCodeContingency += bst; // 32-33
            // dhEmi must match "dd/MM/yyyy HH:mm:ss" exactly or ParseExact throws. Only the
            // two-digit day is kept.
            barCodeContingency += DateTime.ParseExact(this.CteInfCTeData.ide.dhEmi, "dd/MM/yyyy HH:mm:ss", null).ToString("dd"); // 33-35
            barCodeContingency += CalcVerifyDigit(barCodeContingency); // Dígito verificador

            string datatypebc = Array.Exists(barCodeContingency.ToCharArray(), c => Char.IsLetter(c)) ? "CB_128A" : "CB_128C";
            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(barCodeContingency);
            sb.Append("</value><datatype>");
            sb.Append(datatypebc);
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // The mask reads nine groups of four characters, the first 36 of the code, so the
            // composed code must reach that length or Substring throws.
            string ctgmask = barCodeContingency.Substring(0, 4);
            ctgmask += " " + barCodeContingency.Substring(4, 4);
            ctgmask += " " + barCodeContingency.Substring(8, 4);
            ctgmask += " " + barCodeContingency.Substring(12, 4);
            ctgmask += " " + barCodeContingency.Substring(16, 4);
            ctgmask += " " + barCodeContingency.Substring(20, 4);
            ctgmask += " " + barCodeContingency.Substring(24, 4);
            ctgmask += " " + barCodeContingency.Substring(28, 4);
            ctgmask += " " + barCodeContingency.Substring(32, 4);
            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(ctgmask);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Removes slashes, dots, hyphens and commas, leaving only the digits of formatted numbers
        /// and documents. A null value throws.
        /// </summary>
        private string ClearValue(string value)
        {
            return value.Replace("/", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace(",", string.Empty);
        }

        /// <summary>
        /// Copies tomador data into a flat object and replaces every missing part with an empty
        /// string. Unlike ConcatenateFields, it therefore tolerates a null toma or enderToma. Both
        /// address strings are space-joined with blanks kept.
        /// </summary>
        private void GetTomadorRegisters(StringBuilder sb)
        {
            var tomadorData = new CTeSimpTomador400VO();

            tomadorData.toma = this.CteInfCTeData.toma?.toma ?? string.Empty;
            tomadorData.CEP = this.CteInfCTeData.toma?.enderToma?.CEP ?? string.Empty;
            tomadorData.CNPJ = this.CteInfCTeData.toma?.CNPJ ?? string.Empty;
            tomadorData.CPF = this.CteInfCTeData.toma?.CPF ?? string.Empty;
            tomadorData.endereco = String.Join(" ",
                                               this.CteInfCTeData.toma?.enderToma?.xLgr ?? string.Empty,
                                               this.CteInfCTeData.toma?.enderToma?.nro ?? string.Empty,
                                               this.CteInfCTeData.toma?.enderToma?.xCpl ?? string.Empty,
                                               this.CteInfCTeData.toma?.enderToma?.xBairro ?? string.Empty);
            tomadorData.enderecoLogradouro = String.Join(" ",
                                                     this.CteInfCTeData.toma?.enderToma?.xLgr ?? string.Empty,
                                                     this.CteInfCTeData.toma?.enderToma?.nro ?? string.Empty,
                                                     this.CteInfCTeData.toma?.enderToma?.xCpl ?? string.Empty);
            tomadorData.fone = this.CteInfCTeData.toma?.fone ?? string.Empty;
            tomadorData.IE = this.CteInfCTeData.toma?.IE ?? string.Empty;
            tomadorData.UF = this.CteInfCTeData.toma?.enderToma?.UF ?? string.Empty;
            tomadorData.xMun = this.CteInfCTeData.toma?.enderToma?.xMun ?? string.Empty;
            tomadorData.xNome = this.CteInfCTeData.toma?.xNome ?? string.Empty;
            tomadorData.xPais = this.CteInfCTeData.toma?.enderToma?.xPais ?? string.Empty;
            tomadorData.nro = this.CteInfCTeData.toma?.enderToma?.nro ?? string.Empty;
            // Removes every "BAIRRO: " occurrence from the district, not only a leading one.
            tomadorData.xBairro = (this.CteInfCTeData.toma?.enderToma?.xBairro ?? string.Empty).Replace("BAIRRO: ", "");
            tomadorData.xLgr = this.CteInfCTeData.toma?.enderToma?.xLgr ?? string.Empty;
            tomadorData.xCpl = this.CteInfCTeData.toma?.enderToma?.xCpl ?? string.Empty;

            tomadorData.cPais = this.CteInfCTeData.toma?.enderToma?.cPais ?? string.Empty;
            tomadorData.cMun = this.CteInfCTeData.toma?.enderToma?.cMun ?? string.Empty;
            tomadorData.email = this.CteInfCTeData.toma?.email ?? string.Empty;

            // The COLD fields repeat CNPJ and CPF unchanged.
            tomadorData.CNPJ_COLD = tomadorData.CNPJ;
            tomadorData.CPF_COLD = tomadorData.CPF;

            ProcessGenerateType(tomadorData.GetType(), string.Empty, "tomador", tomadorData, sb, -1, -1);
        }

        /// <summary>
        /// For an original-document key under infNFe or infDCe, adds number, series and
        /// document-type registers cut from fixed key positions. Characters 22–24 are the series
        /// and 25–33 the number with leading zeros removed, so "000001234" there gives "1234"; the
        /// key must be at least 34 characters long. Under infDocAnt only the type "CTe" is added,
        /// and other parents or attributes add nothing.
        /// </summary>
        public override void GetRegisterValueOnlyXMLData(StringBuilder sb, string attr, string value, int index, string parentName, int counter = 0)
        {
            if (parentName == "infNFe" && attr == "DOCORIGELE_CHAVE")
            {
                GetRegisterValue(sb, "DOCORIGELE_NDOC", value.Substring(25, 9).TrimStart('0'), index);
                GetRegisterValue(sb, "DOCORIGELE_SERIE", value.Substring(22, 3), index);
                GetRegisterValue(sb, "DOCORIG_TPDOC", "NFe", index);
            }

            if (parentName == "infDCe" && attr == "DOCORIGELE_CHAVE")
            {
                GetRegisterValue(sb, "DOCORIGELE_NDOC", value.Substring(25, 9).TrimStart('0'), index);
                GetRegisterValue(sb, "DOCORIGELE_SERIE", value.Substring(22, 3), index);
                GetRegisterValue(sb, "DOCORIG_TPDOC", "DCe", index);
            }

            if (parentName == "infDocAnt" && attr == "DOCORIGELE_CHAVE")
            {
                GetRegisterValue(sb, "DOCORIG_TPDOC", "CTe", index);
            }
        }

        #endregion



    }
}
