/*
 * Turns a CT-e XML document into a flat text of <register> entries, each holding an attribute
 * name, a value and sometimes a datatype, and stores that text in XmlData. Execute drives the
 * work: the base ProcessType fills the infCte and infCTeSupl value objects from the XML, private
 * helpers derive extra fields on those objects, and ProcessGenerateType writes the objects out as
 * registers into one shared StringBuilder. Helpers then append registers that do not map directly
 * onto an XML element: the access key and its masked form, contingency text and barcode, the
 * service taker, pickup and delivery parties, and yes/no marks. The last step rewrites text
 * already in the builder, so the order of calls inside Execute matters.
 * GetRegisterValueOnlyXMLData is a base hook that adds companion registers while particular
 * attributes are written.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Managers;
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
    /// Manager for CT-e layout 300 documents; one instance keeps the parsed value objects of the
    /// last Execute run and the register text built from them.
    /// </summary>
    public class CTeXmlDataManager300 : AbstractXmlDataManager
    {
        /// <summary>
        /// Result of the last Execute call; until Execute has run it is null.
        /// </summary>
        public string XmlData { get; set; }

        /// <summary>
        /// These three maps come from static mapper dictionaries, so every instance shares the same
        /// code tables, list element types and attribute names.
        /// </summary>
        public override IDictionary<string, Hashtable> CodeFields => CTe300Mapper.GlobalCodeFields;
        public override IDictionary<string, Type> ArrayListTypes => CTe300Mapper.GlobalArrayListTypes;
        public override IDictionary<string, string> Attributes => CTe300Mapper.GlobalAttributes;

        /// <summary>
        /// Replaced with a new object on each Execute call, then changed in place by
        /// ConcatenateFields and SetColdCpfCnpj before any register is written.
        /// </summary>
        public CTeInfCTe300VO CteInfCTeData { get; set; }
        public CTeInfCTeSupl300VO CteInfCTeSuplData { get; set; }

        /// <summary>
        /// The engine is only handed on to the base class; this class never uses it directly.
        /// </summary>
        public CTeXmlDataManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        /// <summary>
        /// Runs the whole conversion and sets XmlData. When isCentral is true, an EPEC document
        /// (tpEmis "4") gets the consult texts rather than the contingency barcode, and keeps its
        /// protocol number. Later steps read the value objects and the builder filled by earlier
        /// steps, so the calls cannot be reordered freely.
        /// </summary>
        public void Execute(XDocument xDoc, bool isCentral = false)
        {
            CteInfCTeData = new CTeInfCTe300VO();

            // The second argument is passed to the base FindElement extension; the search result
            // may be null when the element is absent, and ProcessType receives it unchanged.
            var infCte = xDoc.FindElement("infCte", true);
            base.ProcessType(CteInfCTeData.GetType(), "infCte", CteInfCTeData, infCte);

            // Derived address fields and the _COLD copies have to be on the object before
            // ProcessGenerateType below, or they are missing from the generated registers.
            this.ConcatenateFields();
            this.SetColdCpfCnpj();

            var sb = new StringBuilder();
            // All registers for infCte go into the one builder that the later helpers append to,
            // so XmlData ends up as one continuous register list.
            this.ProcessGenerateType(CteInfCTeData.GetType(), string.Empty, "infCte", CteInfCTeData, sb);

            //  E L E M E N T O S   E S P E C I A I S
            this.GetSpecialRegisters(sb, infCte, isCentral);

            // The supplementary block is parsed into its own object and its registers are added
            // after the special registers of infCte.
            CteInfCTeSuplData = new CTeInfCTeSupl300VO();
            var infCteSupl = xDoc.FindElement("infCTeSupl", true);
            base.ProcessType(CteInfCTeSuplData.GetType(), "infMDFeSupl", CteInfCTeSuplData, infCteSupl);
            this.ProcessGenerateType(CteInfCTeSuplData.GetType(), string.Empty, "infMDFeSupl", CteInfCTeSuplData, sb);
            // Both indicator helpers only append, so their marks come after the supplementary
            // registers.
            this.SetIndGlobalizado(sb);
            this.SetIndNegociavel(sb);
            // Must stay the last write to the builder, because it swaps text that earlier steps
            // have already generated.
            this.SetCSTDescription(sb);

            // Set only once the whole run succeeds; an exception in an earlier step leaves XmlData
            // unchanged.
            this.XmlData = sb.ToString();
        }

        /// <summary>
        /// Swaps the generic "ICMS outros" value text for a more specific label, only when
        /// ConvertCodesToString is on. StringBuilder.Replace changes every match in the whole
        /// builder, not just one register. ICMSOutraUF is checked first, so if both groups were
        /// filled the Outra UF label wins. It reads imp.ICMS without a null check, so imp and ICMS
        /// must be present.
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
        /// Copies each party's CNPJ and CPF into its _COLD properties so the generator emits them
        /// under those names too. A party missing from the XML is skipped; null values are copied
        /// as null.
        /// </summary>
        private void SetColdCpfCnpj()
        {
            if (this.CteInfCTeData.dest != null)
            {
                this.CteInfCTeData.dest.CNPJ_COLD = this.CteInfCTeData.dest.CNPJ;
                this.CteInfCTeData.dest.CPF_COLD = this.CteInfCTeData.dest.CPF;
            }
            if (this.CteInfCTeData.exped != null)
            {
                this.CteInfCTeData.exped.CNPJ_COLD = this.CteInfCTeData.exped.CNPJ;
                this.CteInfCTeData.exped.CPF_COLD = this.CteInfCTeData.exped.CPF;
            }
            if (this.CteInfCTeData.receb != null)
            {
                this.CteInfCTeData.receb.CNPJ_COLD = this.CteInfCTeData.receb.CNPJ;
                this.CteInfCTeData.receb.CPF_COLD = this.CteInfCTeData.receb.CPF;
            }
            if (this.CteInfCTeData.rem != null)
            {
                this.CteInfCTeData.rem.CNPJ_COLD = this.CteInfCTeData.rem.CNPJ;
                this.CteInfCTeData.rem.CPF_COLD = this.CteInfCTeData.rem.CPF;
            }
        }

        /// <summary>
        /// Builds the display address strings of each party and appends the UF to the start and end
        /// municipalities, all on the value object. emit and ide.toma4.enderToma, once toma4
        /// exists, are used without null checks, while rem, exped, receb and dest are optional.
        /// </summary>
        private void ConcatenateFields()
        {
            // Changes the field in place, e.g. xMunIni "Campinas" and UFIni "SP" become "Campinas
            // SP"; GetRegisterValueOnlyXMLData strips three trailing characters from IDE_ORIGEM
            // and IDE_DESTINO values.
            this.CteInfCTeData.ide.xMunIni = this.CteInfCTeData.ide.xMunIni + " " + this.CteInfCTeData.ide.UFIni;
            this.CteInfCTeData.ide.xMunFim = this.CteInfCTeData.ide.xMunFim + " " + this.CteInfCTeData.ide.UFFim;

            if (this.CteInfCTeData.ide.toma4 != null)
            {
                // The comma form always has street and number, then xCpl only when it is not
                // blank, then the district: "Rua A", "10", blank xCpl, "Centro" gives "Rua A, 10,
                // Centro".
                var enderecotoma4 = this.CteInfCTeData.ide.toma4.enderToma.xLgr + ", " + this.CteInfCTeData.ide.toma4.enderToma.nro + ", ";
                if (!string.IsNullOrWhiteSpace(this.CteInfCTeData.ide.toma4.enderToma.xCpl))
                {
                    enderecotoma4 = enderecotoma4 + this.CteInfCTeData.ide.toma4.enderToma.xCpl + ", ";
                }

                enderecotoma4 += this.CteInfCTeData.ide.toma4.enderToma.xBairro;
                this.CteInfCTeData.ide.toma4.enderToma.endereco = enderecotoma4;
                // string.Join treats null items as empty strings, so a missing xCpl leaves a
                // trailing space, e.g. "Rua A 10 ".
                this.CteInfCTeData.ide.toma4.enderToma.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.ide.toma4.enderToma.xLgr,
                                                                                             this.CteInfCTeData.ide.toma4.enderToma.nro,
                                                                                             this.CteInfCTeData.ide.toma4.enderToma.xCpl);
            }

            // The issuer address uses the space-joined form and includes the district, unlike the
            // comma form used for the other parties.
            this.CteInfCTeData.emit.enderEmit.endereco = string.Join(" ", this.CteInfCTeData.emit.enderEmit.xLgr,
                                                                              this.CteInfCTeData.emit.enderEmit.nro,
                                                                              this.CteInfCTeData.emit.enderEmit.xCpl,
                                                                              this.CteInfCTeData.emit.enderEmit.xBairro);
            this.CteInfCTeData.emit.enderEmit.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.emit.enderEmit.xLgr,
                                                                                        this.CteInfCTeData.emit.enderEmit.nro,
                                                                                        this.CteInfCTeData.emit.enderEmit.xCpl);

            // The sender, shipper, receiver and recipient blocks below repeat the toma4 pattern on
            // their own address object. GetLocRetExpedRegisters and GetLocEntRecebRegisters later
            // copy endereco and enderecoLogradouro from here, so they rely on this method having
            // run first.
            if (this.CteInfCTeData.rem != null)
            {
                var enderecorem = this.CteInfCTeData.rem.enderReme.xLgr + ", " + this.CteInfCTeData.rem.enderReme.nro + ", ";
                if (!string.IsNullOrWhiteSpace(this.CteInfCTeData.rem.enderReme.xCpl))
                {
                    enderecorem = enderecorem + this.CteInfCTeData.rem.enderReme.xCpl + ", ";
                }

                enderecorem += this.CteInfCTeData.rem.enderReme.xBairro;
                this.CteInfCTeData.rem.enderReme.endereco = enderecorem;
                this.CteInfCTeData.rem.enderReme.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.rem.enderReme.xLgr,
                                                                                       this.CteInfCTeData.rem.enderReme.nro,
                                                                                       this.CteInfCTeData.rem.enderReme.xCpl);
            }

            if (this.CteInfCTeData.exped != null)
            {
                var enderecoexped = this.CteInfCTeData.exped.enderExped.xLgr + ", " + this.CteInfCTeData.exped.enderExped.nro + ", ";
                if (!string.IsNullOrWhiteSpace(this.CteInfCTeData.exped.enderExped.xCpl))
                {
                    enderecoexped = enderecoexped + this.CteInfCTeData.exped.enderExped.xCpl + ", ";
                }

                enderecoexped += this.CteInfCTeData.exped.enderExped.xBairro;
                this.CteInfCTeData.exped.enderExped.endereco = enderecoexped;
                this.CteInfCTeData.exped.enderExped.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.exped.enderExped.xLgr,
                                                                                          this.CteInfCTeData.exped.enderExped.nro,
                                                                                          this.CteInfCTeData.exped.enderExped.xCpl);
            }
            if (this.CteInfCTeData.receb != null)
            {
                var enderecoreceb = this.CteInfCTeData.receb.enderReceb.xLgr + ", " + this.CteInfCTeData.receb.enderReceb.nro + ", ";
                if (!string.IsNullOrWhiteSpace(this.CteInfCTeData.receb.enderReceb.xCpl))
                {
                    enderecoreceb = enderecoreceb + this.CteInfCTeData.receb.enderReceb.xCpl + ", ";
                }

                enderecoreceb += this.CteInfCTeData.receb.enderReceb.xBairro;
                this.CteInfCTeData.receb.enderReceb.endereco = enderecoreceb;
                this.CteInfCTeData.receb.enderReceb.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.receb.enderReceb.xLgr,
                                                                                          this.CteInfCTeData.receb.enderReceb.nro,
                                                                                          this.CteInfCTeData.receb.enderReceb.xCpl);
            }
            if (this.CteInfCTeData.dest != null)
            {
                var enderecodest = this.CteInfCTeData.dest.enderDest.xLgr + ", " + this.CteInfCTeData.dest.enderDest.nro + ", ";
                if (!string.IsNullOrWhiteSpace(this.CteInfCTeData.dest.enderDest.xCpl))
                {
                    enderecodest = enderecodest + this.CteInfCTeData.dest.enderDest.xCpl + ", ";
                }

                enderecodest += this.CteInfCTeData.dest.enderDest.xBairro;
                this.CteInfCTeData.dest.enderDest.endereco = enderecodest;
                this.CteInfCTeData.dest.enderDest.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.dest.enderDest.xLgr,
                                                                                        this.CteInfCTeData.dest.enderDest.nro,
                                                                                        this.CteInfCTeData.dest.enderDest.xCpl);
            }
        }

        /// <summary>
        /// Appends registers that no XML element gives directly: the access key in three forms,
        /// emission-type texts and barcode, the test-environment warning, the modal subtype, party
        /// blocks, the pickup mark, the reprint message and two protocol registers. Its reads of
        /// CteInfCTeData.ide rely on ProcessType having filled ide.
        /// </summary>
        private void GetSpecialRegisters(StringBuilder sb, XElement infCte, bool isCentral)
        {
            // The raw Id attribute goes out as IDE_ID unchanged; the next steps need it to be at
            // least 47 characters long, or Substring throws.
            var chaveCte = infCte.FindAttribute("Id").ValueOrDefault();
            sb.Append("<register><attribute>IDE_ID</attribute><value>" + chaveCte + "</value></register>");

            // The first three characters are cut off; the rest is written as a CB_128C barcode
            // value and then split into eleven groups of four separated by spaces, covering 44
            // characters.
            chaveCte = chaveCte.Substring(3, chaveCte.Length - 3);
            sb.Append("<register><attribute>IDE_REFCTECB</attribute><value>" + chaveCte + "</value><datatype>CB_128C</datatype></register>");
            string s = chaveCte.Substring(0, 4);
            s = s + " " + chaveCte.Substring(4, 4);
            s = s + " " + chaveCte.Substring(8, 4);
            s = s + " " + chaveCte.Substring(12, 4);
            s = s + " " + chaveCte.Substring(16, 4);
            s = s + " " + chaveCte.Substring(20, 4);
            s = s + " " + chaveCte.Substring(24, 4);
            s = s + " " + chaveCte.Substring(28, 4);
            s = s + " " + chaveCte.Substring(32, 4);
            s = s + " " + chaveCte.Substring(36, 4);
            s = s + " " + chaveCte.Substring(40, 4);
            sb.Append("<register><attribute>IDE_REFCTEMASK</attribute><value>" + s + "</value></register>");

            // Stays empty when tpEmis matches none of the branches below, so IDE_LITTPEMIS is then
            // written with an empty value.
            string litTpEmis = string.Empty;
            // Equals is called on tpEmis, so the value object must carry a non-null tpEmis here.
            if (this.CteInfCTeData.ide.tpEmis.Equals("5"))
            {
                string motivoContigencia;
                // dhCont is read by position: characters 8–9, 5–6 and 0–3 give day, month and
                // year, and everything from position 11 on is printed as the time. A null or
                // too-short dhCont throws, the catch clears the reason, and the text is printed
                // without it.
                try
                {
                    motivoContigencia = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}", 
                                                            this.CteInfCTeData.ide.xJust, 
                                                            this.CteInfCTeData.ide.dhCont.Substring(8, 2), //D  
                                                            this.CteInfCTeData.ide.dhCont.Substring(5, 2), //M  
                                                            this.CteInfCTeData.ide.dhCont.Substring(0, 4), //Y
                                                            this.CteInfCTeData.ide.dhCont.Substring(11));
                }
                catch
                {
                    motivoContigencia = string.Empty;
                }
                litTpEmis = "DACTE em contingencia. Impresso em decorrencia de problemas tecnicos";
                if (!string.IsNullOrEmpty(motivoContigencia))
                {
                    litTpEmis += motivoContigencia;
                }

                // In this branch the contingency barcode is written and DESC_CAMPO2 carries the
                // CT-e data caption; DESC_CAMPO1 is not written here.
                this.PutContingencyBarCode(sb, litTpEmis);
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
            }
            else if (this.CteInfCTeData.ide.tpEmis.Equals("1") ||
                     this.CteInfCTeData.ide.tpEmis.Equals("7") ||
                     this.CteInfCTeData.ide.tpEmis.Equals("8"))
            {
                // For tpEmis "1", "7" and "8" only the two caption registers are written;
                // litTpEmis stays empty and no barcode is built.
                sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em https://dfe-portal.svrs.rs.gov.br/CTE/Consulta </value></register>");
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }
            else if (this.CteInfCTeData.ide.tpEmis.Equals("4"))
            {
                // Same date slicing and fallback as the earlier contingency branch, with a
                // different leading text.
                string motivoContigencia;
                try
                {
                    motivoContigencia = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}",
                                                                this.CteInfCTeData.ide.xJust,
                                                                this.CteInfCTeData.ide.dhCont.Substring(8, 2), //D  
                                                                this.CteInfCTeData.ide.dhCont.Substring(5, 2), //M  
                                                                this.CteInfCTeData.ide.dhCont.Substring(0, 4), //Y
                                                                this.CteInfCTeData.ide.dhCont.Substring(11));
                }
                catch
                {
                    motivoContigencia = string.Empty;
                }
                litTpEmis = "DACTE impresso em contingencia - EPEC regularmente recebido pela SVC";
                if (!string.IsNullOrEmpty(motivoContigencia))
                {
                    litTpEmis += motivoContigencia;
                }

                // A central run gives EPEC the same captions as a normal emission; otherwise it
                // gets the contingency barcode like the earlier contingency branch.
                if (isCentral)
                {
                    sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em https://dfe-portal.svrs.rs.gov.br/CTE/Consulta </value></register>");
                    sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
                }
                else
                {
                    this.PutContingencyBarCode(sb, litTpEmis);
                    sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
                }
            }

            // tpAmb "2" adds the two warning registers; any other value, or null, adds nothing.
            if (this.CteInfCTeData.ide.tpAmb == "2")
            {
                sb.Append("<register><attribute>IDE_TPAMB_DESC1</attribute><value>SEM VALOR FISCAL</value></register>");
                sb.Append("<register><attribute>IDE_TPAMB_DESC2</attribute><value>DACTE gerado em ambiente de homologação</value></register>");
            }
            // Written whatever tpEmis is.
            sb.Append("<register><attribute>IDE_LITTPEMIS</attribute><value>" + litTpEmis + "</value></register>");

            // MODAL_SUBTIPO is written only when infCTeNorm exists and modal is "01" or "02"; if
            // neither rodo nor aereo is set, the register is still written with an empty value.
            string subTipo = string.Empty;
            if (this.CteInfCTeData.infCTeNorm != null)
            {
                if (this.CteInfCTeData.ide.modal.Equals("01") || this.CteInfCTeData.ide.modal.Equals("02"))
                {
                    // Road transport gives "1" when veicNovos has entries and "0" otherwise; air
                    // transport does the same with its peri list. Both lists must be non-null for
                    // Count to work.
                    if (this.CteInfCTeData.infCTeNorm.infModal.rodo != null)
                    {
                        subTipo = "0";
                        if (this.CteInfCTeData.infCTeNorm.veicNovos.Count > 0)
                        {
                            subTipo = "1";
                        }
                    }
                    else if (this.CteInfCTeData.infCTeNorm.infModal.aereo != null)
                    {
                        subTipo = "0";
                        if (this.CteInfCTeData.infCTeNorm.infModal.aereo.peri.Count > 0)
                        {
                            subTipo = "1";
                        }
                    }

                    sb.Append("<register><attribute>MODAL_SUBTIPO</attribute><value>" + subTipo + "</value></register>");
                    sb.Append(Environment.NewLine);
                }
            }

            // These three calls append the taker, pickup and delivery blocks in this order, after
            // the subtipo register.
            this.GetTomadorRegisters(sb);
            this.GetLocRetExpedRegisters(sb);
            this.GetLocEntRecebRegisters(sb);

            // retira "0" marks the SIM register with X; any other non-empty value marks NAO; an
            // empty or missing value writes neither.
            if (this.CteInfCTeData.ide != null &&
                !string.IsNullOrEmpty(this.CteInfCTeData.ide.retira))
            {
                sb.Append(this.CteInfCTeData.ide.retira.Equals("0") ? "<register><attribute>IDE_RETIRA_SIM</attribute><value>X</value></register>" : "<register><attribute>IDE_RETIRA_NAO</attribute><value>X</value></register>");
            }

            sb.Append(Environment.NewLine);

            // Read straight from the XML element rather than from the value object; a missing ide
            // or msgRePrint is left to the extension methods, and only a non-blank text writes
            // MSG_REPRINT.
            var obsCont = infCte.FindChild("ide").FindChild("msgRePrint").ValueOrDefault();
            if (!string.IsNullOrWhiteSpace(obsCont))
            {
                this.GetRegisterValue(sb, "MSG_REPRINT", obsCont, -1);
            }

            // The unchanged protocol number is always written as PROTCTE_INFPROT_NPROTCOLD, before
            // the blanking below is applied.
            var protocoloAut = infCte.FindChild("ide").FindChild("nProt").ValueOrDefault();
            sb.Append("<register><attribute>PROTCTE_INFPROT_NPROTCOLD</attribute><value>" + protocoloAut + "</value></register>" + Environment.NewLine);

            // Caso for contingencia, o campo deve ficar em branco 
            if (!this.CteInfCTeData.ide.tpEmis.Equals("1") &&
                !this.CteInfCTeData.ide.tpEmis.Equals("6") &&
                !this.CteInfCTeData.ide.tpEmis.Equals("7") &&
                !this.CteInfCTeData.ide.tpEmis.Equals("8"))
            {
                // For tpEmis other than "1", "6", "7" and "8" the protocol is cleared, except on a
                // central run with tpEmis "4". For example tpEmis "5" is cleared in both modes,
                // while "4" keeps its number only when isCentral is true.
                if (!isCentral)
                {
                    protocoloAut = string.Empty;
                }
                else if (isCentral && !this.CteInfCTeData.ide.tpEmis.Equals("4"))
                {
                    protocoloAut = string.Empty;
                }
            }

            sb.Append("<register><attribute>PROTCTE_INFPROT_NPROT</attribute><value>" + protocoloAut + "</value></register>" + Environment.NewLine);
        }

        /// <summary>
        /// Any non-blank indGlobalizado, whatever its text, marks SIM; a null, empty or whitespace
        /// value marks NAO, so exactly one of the two registers is written.
        /// </summary>
        private void SetIndGlobalizado(StringBuilder sb)
        {
            if (!string.IsNullOrWhiteSpace(this.CteInfCTeData.ide.indGlobalizado))
            {
                sb.Append("<register><attribute>IDE_INDGLOBALIZADO_SIM</attribute><value>X</value></register>");
            }
            else
            {
                sb.Append("<register><attribute>IDE_INDGLOBALIZADO_NAO</attribute><value>X</value></register>");
            }
        }

        /// <summary>
        /// The null-conditional chain means nothing is written unless a multimodal block exists;
        /// inside it only the exact string "1" marks SIM.
        /// </summary>
        private void SetIndNegociavel(StringBuilder sb)
        {
            if (this.CteInfCTeData?.infCTeNorm?.infModal?.multimodal != null)
            {
                if (this.CteInfCTeData.infCTeNorm.infModal.multimodal.indNegociavel == "1")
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
        /// Builds the contingency barcode and its masked form. An empty litTpEmis returns at once
        /// and writes neither register.
        /// </summary>
        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            if (string.IsNullOrEmpty(litTpEmis))
            {
                return;
            }

            string ctgCodeBar = string.Empty;

            // indIpi turns to "1" when any of the listed ICMS groups has a value above zero.
            // ClearValue strips separators before conversion, so "12,50" is read as 1250; only the
            // sign of the result matters here.
            var indIpi = "2";
            if ((this.CteInfCTeData.imp.ICMS.ICMS00 != null && Convert.ToDouble(this.ClearValue(this.CteInfCTeData.imp.ICMS.ICMS00.vICMS)) > 0.0) ||
               (this.CteInfCTeData.imp.ICMS.ICMS20 != null && Convert.ToDouble(this.ClearValue(this.CteInfCTeData.imp.ICMS.ICMS20.vICMS)) > 0.0) ||
               (this.CteInfCTeData.imp.ICMS.ICMS90 != null && Convert.ToDouble(this.ClearValue(this.CteInfCTeData.imp.ICMS.ICMS90.vICMS)) > 0.0) ||
               (this.CteInfCTeData.imp.ICMS.ICMSOutraUF != null && Convert.ToDouble(this.ClearValue(this.CteInfCTeData.imp.ICMS.ICMSOutraUF.vICMSOutraUF)) > 0.0))
            {
                indIpi = "1";
            }

            // indContribIcms depends only on vICMSSTRet of the ICMS60 group being above zero.
            var indContribIcms = "2";
            if (this.CteInfCTeData.imp.ICMS.ICMS60 != null && Convert.ToDouble(this.ClearValue(this.CteInfCTeData.imp.ICMS.ICMS60.vICMSSTRet)) > 0.0)
            {
                indContribIcms = "1";
            }

            var cpfCnpjEmit = string.Empty;
            // With toma3 the toma code picks the party that supplies both the document number and
            // the state code: "0" sender, "1" shipper, "2" receiver, "3" recipient. Any other code
            // adds no state code and leaves the document empty, which the padding below turns into
            // 14 zeros. Without toma3 the data come from toma4.
            if (this.CteInfCTeData.ide.toma3 != null)
            {
                switch (this.CteInfCTeData.ide.toma3.toma)
                {
                    case "0":
                        // An empty CPF falls back to CNPJ, so a party holding both is written with
                        // its CPF.
                        cpfCnpjEmit = string.IsNullOrEmpty(this.CteInfCTeData.rem.CPF) ? this.CteInfCTeData.rem.CNPJ : this.CteInfCTeData.rem.CPF;
                        ctgCodeBar += this.GetcUF(this.CteInfCTeData.rem.enderReme.UF).ToString();
                        break;

                    case "1":
                        cpfCnpjEmit = string.IsNullOrEmpty(this.CteInfCTeData.exped.CPF) ? this.CteInfCTeData.exped.CNPJ : this.CteInfCTeData.exped.CPF;
                        ctgCodeBar += this.GetcUF(this.CteInfCTeData.exped.enderExped.UF).ToString();
                        break;

                    case "2":
                        cpfCnpjEmit = string.IsNullOrEmpty(this.CteInfCTeData.receb.CPF) ? this.CteInfCTeData.receb.CNPJ : this.CteInfCTeData.receb.CPF;
                        ctgCodeBar += this.GetcUF(this.CteInfCTeData.receb.enderReceb.UF).ToString();
                        break;

                    case "3":
                        cpfCnpjEmit = string.IsNullOrEmpty(this.CteInfCTeData.dest.CPF) ? this.CteInfCTeData.dest.CNPJ : this.CteInfCTeData.dest.CPF;
                        ctgCodeBar += this.GetcUF(this.CteInfCTeData.dest.enderDest.UF).ToString();
                        break;
                }
            }
            else
            {
                cpfCnpjEmit = string.IsNullOrEmpty(this.CteInfCTeData.ide.toma4.CPF) ? this.CteInfCTeData.ide.toma4.CNPJ : this.CteInfCTeData.ide.toma4.CPF;
                ctgCodeBar += this.GetcUF(this.CteInfCTeData.ide.toma4.enderToma.UF).ToString();
            }

            // Field order in the barcode: state code, tpEmis, document padded to 14 digits, total
            // value padded to 14 digits, the two indicators and the day of dhEmi. For example
            // vTPrest "1.234,56" becomes "00000000123456".
            ctgCodeBar += this.CteInfCTeData.ide.tpEmis;
            ctgCodeBar += this.ClearValue(cpfCnpjEmit).PadLeft(14, '0');
            ctgCodeBar += this.ClearValue(this.CteInfCTeData.vPrest.vTPrest).PadLeft(14, '0');
            ctgCodeBar += indIpi;
            ctgCodeBar += indContribIcms;
            // dhEmi must match "dd/MM/yyyy HH:mm:ss" exactly, or ParseExact throws; only the day
            // part is used.
            ctgCodeBar += DateTime.ParseExact(this.CteInfCTeData.ide.dhEmi, "dd/MM/yyyy HH:mm:ss", null).ToString("dd");
            // The check digit is computed over everything built so far and appended as the last
            // character.
            ctgCodeBar += this.CalcVerifyDigit(ctgCodeBar);
            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(ctgCodeBar);
            sb.Append("</value><datatype>CB_128C");
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // The mask takes nine groups of four, so the barcode must be at least 36 characters
            // long or Substring throws.
            var ctgCodeBarMasc = ctgCodeBar.Substring(0, 4);
            ctgCodeBarMasc = ctgCodeBarMasc + " " + ctgCodeBar.Substring(4, 4);
            ctgCodeBarMasc = ctgCodeBarMasc + " " + ctgCodeBar.Substring(8, 4);
            ctgCodeBarMasc = ctgCodeBarMasc + " " + ctgCodeBar.Substring(12, 4);
            ctgCodeBarMasc = ctgCodeBarMasc + " " + ctgCodeBar.Substring(16, 4);
            ctgCodeBarMasc = ctgCodeBarMasc + " " + ctgCodeBar.Substring(20, 4);
            ctgCodeBarMasc = ctgCodeBarMasc + " " + ctgCodeBar.Substring(24, 4);
            ctgCodeBarMasc = ctgCodeBarMasc + " " + ctgCodeBar.Substring(28, 4);
            ctgCodeBarMasc = ctgCodeBarMasc + " " + ctgCodeBar.Substring(32, 4);

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(ctgCodeBarMasc);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Removes "/", ".", "-" and "," and keeps every other character, e.g. "12.345.678/0001-90"
        /// becomes "12345678000190". A null value throws.
        /// </summary>
        private string ClearValue(string value)
        {
            return value.Replace("/", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace(",", string.Empty);
        }

        /// <summary>
        /// Modulo-11 check digit: each character is multiplied by the weight at the same position
        /// and the products are summed; a remainder above 1 gives 11 minus the remainder, a
        /// remainder of 0 or 1 gives "0". For example a sum of 150 leaves 150 % 11 = 7, so the
        /// digit is "4".
        /// </summary>
        private string CalcVerifyDigit(string codeBar)
        {
            var auxDigit = string.Empty;
            // The weights repeat 2 through 9 counting back from the last position; with 35
            // entries, a longer input runs past the array and any non-digit character makes
            // Convert.ToInt32 throw.
            var multiplicador = new int[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int digit = 0;
            int digitsNum = 0;
            int restDigits = 0;

            for (int index = 0; index < codeBar.Length; index++)
            {
                digitsNum = Convert.ToInt32(codeBar[index].ToString()) * multiplicador[index];
                digit += digitsNum;
            }

            restDigits = digit % 11;
            if (restDigits > 1)
            {
                auxDigit = Convert.ToString(11 - restDigits);
            }
            else
            {
                auxDigit = Convert.ToString(0);
            }

            return auxDigit;
        }

        /// <summary>
        /// Always writes a locRetExped block: with no shipper only titulo is filled and the other
        /// fields stay at their defaults.
        /// </summary>
        private void GetLocRetExpedRegisters(StringBuilder sb)
        {
            var locRetExped = new CTeLocRetExpedOrLocEntReceb300VO();

            // EXPEDIDOR NA TAG LOCRET
            locRetExped.titulo = "EXPEDIDOR";

            if (this.CteInfCTeData.exped != null)
            {
                locRetExped.CNPJ = this.CteInfCTeData.exped.CNPJ;
                locRetExped.CPF = this.CteInfCTeData.exped.CPF;
                locRetExped.IE = this.CteInfCTeData.exped.IE;
                locRetExped.xNome = this.CteInfCTeData.exped.xNome;
                locRetExped.fone = this.CteInfCTeData.exped.fone;

                locRetExped.xLgr = this.CteInfCTeData.exped.enderExped.xLgr;
                locRetExped.nro = this.CteInfCTeData.exped.enderExped.nro;
                locRetExped.xCpl = this.CteInfCTeData.exped.enderExped.xCpl;
                locRetExped.xBairro = this.CteInfCTeData.exped.enderExped.xBairro;
                locRetExped.cMun = this.CteInfCTeData.exped.enderExped.cMun;
                locRetExped.xMun = this.CteInfCTeData.exped.enderExped.xMun;
                locRetExped.CEP = this.CteInfCTeData.exped.enderExped.CEP;
                locRetExped.UF = this.CteInfCTeData.exped.enderExped.UF;
                locRetExped.cPais = this.CteInfCTeData.exped.enderExped.cPais;
                locRetExped.xPais = this.CteInfCTeData.exped.enderExped.xPais;
                // These two fields are the strings ConcatenateFields built for the shipper; here
                // they are copied, not rebuilt.
                locRetExped.endereco = this.CteInfCTeData.exped.enderExped.endereco;
                locRetExped.enderecoLogradouro = this.CteInfCTeData.exped.enderExped.enderecoLogradouro;
            }

            this.ProcessGenerateType(locRetExped.GetType(), string.Empty, "locRetExped", locRetExped, sb);
        }

        /// <summary>
        /// Same as the pickup block, filled from the receiver and written under the name
        /// locEntReceb.
        /// </summary>
        private void GetLocEntRecebRegisters(StringBuilder sb)
        {
            var locEntReceb = new CTeLocRetExpedOrLocEntReceb300VO();

            // RECEBEDOR NA TAG LOCENT
            locEntReceb.titulo = "RECEBEDOR";

            if (this.CteInfCTeData.receb != null)
            {
                locEntReceb.CNPJ = this.CteInfCTeData.receb.CNPJ;
                locEntReceb.CPF = this.CteInfCTeData.receb.CPF;
                locEntReceb.IE = this.CteInfCTeData.receb.IE;
                locEntReceb.xNome = this.CteInfCTeData.receb.xNome;
                locEntReceb.fone = this.CteInfCTeData.receb.fone;

                locEntReceb.xLgr = this.CteInfCTeData.receb.enderReceb.xLgr;
                locEntReceb.nro = this.CteInfCTeData.receb.enderReceb.nro;
                locEntReceb.xCpl = this.CteInfCTeData.receb.enderReceb.xCpl;
                locEntReceb.xBairro = this.CteInfCTeData.receb.enderReceb.xBairro;
                locEntReceb.cMun = this.CteInfCTeData.receb.enderReceb.cMun;
                locEntReceb.xMun = this.CteInfCTeData.receb.enderReceb.xMun;
                locEntReceb.CEP = this.CteInfCTeData.receb.enderReceb.CEP;
                locEntReceb.UF = this.CteInfCTeData.receb.enderReceb.UF;
                locEntReceb.cPais = this.CteInfCTeData.receb.enderReceb.cPais;
                locEntReceb.xPais = this.CteInfCTeData.receb.enderReceb.xPais;
                locEntReceb.endereco = this.CteInfCTeData.receb.enderReceb.endereco;
                locEntReceb.enderecoLogradouro = this.CteInfCTeData.receb.enderReceb.enderecoLogradouro;
            }

            this.ProcessGenerateType(locEntReceb.GetType(), string.Empty, "locEntReceb", locEntReceb, sb);
        }

        /// <summary>
        /// Builds the taker block either from toma4 or from the party picked by toma3.toma, and
        /// writes it under the name tomador. An unknown toma code leaves every field except the
        /// _COLD copies empty.
        /// </summary>
        private void GetTomadorRegisters(StringBuilder sb)
        {
            var tomador = new CTeTomador300VO();

            if (this.CteInfCTeData.ide.toma4 != null)
            {
                tomador.CEP = this.CteInfCTeData.ide.toma4.enderToma.CEP;
                tomador.CNPJ = this.CteInfCTeData.ide.toma4.CNPJ;
                tomador.CPF = this.CteInfCTeData.ide.toma4.CPF;
                // The address here is rebuilt as a space-joined string and does not reuse the
                // comma form from ConcatenateFields.
                tomador.endereco = string.Join(" ", this.CteInfCTeData.ide.toma4.enderToma.xLgr, this.CteInfCTeData.ide.toma4.enderToma.nro, this.CteInfCTeData.ide.toma4.enderToma.xCpl, this.CteInfCTeData.ide.toma4.enderToma.xBairro);
                tomador.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.ide.toma4.enderToma.xLgr, this.CteInfCTeData.ide.toma4.enderToma.nro, this.CteInfCTeData.ide.toma4.enderToma.xCpl);
                tomador.fone = this.CteInfCTeData.ide.toma4.fone;
                tomador.IE = this.CteInfCTeData.ide.toma4.IE;
                tomador.UF = this.CteInfCTeData.ide.toma4.enderToma.UF;
                tomador.xFant = this.CteInfCTeData.ide.toma4.xFant;
                tomador.xMun = this.CteInfCTeData.ide.toma4.enderToma.xMun;
                tomador.xNome = this.CteInfCTeData.ide.toma4.xNome;
                tomador.xPais = this.CteInfCTeData.ide.toma4.enderToma.xPais;
                tomador.nro = this.CteInfCTeData.ide.toma4.enderToma.nro;
                // A leading "BAIRRO: " is removed wherever it occurs in the district text; a null
                // district throws.
                tomador.xBairro = this.CteInfCTeData.ide.toma4.enderToma.xBairro.Replace("BAIRRO: ", "");
                tomador.xLgr = this.CteInfCTeData.ide.toma4.enderToma.xLgr;
            }
            else
            {
                // This branch needs toma3 and the chosen party with its address to be present when
                // toma4 is absent.
                switch (this.CteInfCTeData.ide.toma3.toma)
                {
                    case "0":
                        tomador.CEP = this.CteInfCTeData.rem.enderReme.CEP;
                        tomador.CNPJ = this.CteInfCTeData.rem.CNPJ;
                        tomador.CPF = this.CteInfCTeData.rem.CPF;
                        tomador.endereco = string.Join(" ", this.CteInfCTeData.rem.enderReme.xLgr, this.CteInfCTeData.rem.enderReme.nro, this.CteInfCTeData.rem.enderReme.xCpl, this.CteInfCTeData.rem.enderReme.xBairro);
                        tomador.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.rem.enderReme.xLgr, this.CteInfCTeData.rem.enderReme.nro, this.CteInfCTeData.rem.enderReme.xCpl);
                        tomador.fone = this.CteInfCTeData.rem.fone;
                        tomador.IE = this.CteInfCTeData.rem.IE;
                        tomador.UF = this.CteInfCTeData.rem.enderReme.UF;
                        // xFant is copied only in the toma4 path and for the sender; the shipper,
                        // receiver and recipient cases leave it unset.
                        tomador.xFant = this.CteInfCTeData.rem.xFant;
                        tomador.xMun = this.CteInfCTeData.rem.enderReme.xMun;
                        tomador.xNome = this.CteInfCTeData.rem.xNome;
                        tomador.xPais = this.CteInfCTeData.rem.enderReme.xPais;
                        tomador.nro = this.CteInfCTeData.rem.enderReme.nro;
                        tomador.xBairro = this.CteInfCTeData.rem.enderReme.xBairro.Replace("BAIRRO: ", "");
                        tomador.xLgr = this.CteInfCTeData.rem.enderReme.xLgr;
                        break;

                    case "1":
                        tomador.CEP = this.CteInfCTeData.exped.enderExped.CEP;
                        tomador.CNPJ = this.CteInfCTeData.exped.CNPJ;
                        tomador.CPF = this.CteInfCTeData.exped.CPF;
                        tomador.endereco = string.Join(" ", this.CteInfCTeData.exped.enderExped.xLgr, this.CteInfCTeData.exped.enderExped.nro, this.CteInfCTeData.exped.enderExped.xCpl, this.CteInfCTeData.exped.enderExped.xBairro);
                        tomador.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.exped.enderExped.xLgr, this.CteInfCTeData.exped.enderExped.nro, this.CteInfCTeData.exped.enderExped.xCpl);
                        tomador.fone = this.CteInfCTeData.exped.fone;
                        tomador.IE = this.CteInfCTeData.exped.IE;
                        tomador.UF = this.CteInfCTeData.exped.enderExped.UF;
                        tomador.xMun = this.CteInfCTeData.exped.enderExped.xMun;
                        tomador.xNome = this.CteInfCTeData.exped.xNome;
                        tomador.xPais = this.CteInfCTeData.exped.enderExped.xPais;
                        tomador.nro = this.CteInfCTeData.exped.enderExped.nro;
                        tomador.xBairro = this.CteInfCTeData.exped.enderExped.xBairro.Replace("BAIRRO: ", "");
                        tomador.xLgr = this.CteInfCTeData.exped.enderExped.xLgr;
                        break;

                    case "2":
                        tomador.CEP = this.CteInfCTeData.receb.enderReceb.CEP;
                        tomador.CNPJ = this.CteInfCTeData.receb.CNPJ;
                        tomador.CPF = this.CteInfCTeData.receb.CPF;
                        tomador.endereco = string.Join(" ", this.CteInfCTeData.receb.enderReceb.xLgr, this.CteInfCTeData.receb.enderReceb.nro, this.CteInfCTeData.receb.enderReceb.xCpl, this.CteInfCTeData.receb.enderReceb.xBairro);
                        tomador.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.receb.enderReceb.xLgr, this.CteInfCTeData.receb.enderReceb.nro, this.CteInfCTeData.receb.enderReceb.xCpl);
                        tomador.fone = this.CteInfCTeData.receb.fone;
                        tomador.IE = this.CteInfCTeData.receb.IE;
                        tomador.UF = this.CteInfCTeData.receb.enderReceb.UF;
                        tomador.xMun = this.CteInfCTeData.receb.enderReceb.xMun;
                        tomador.xNome = this.CteInfCTeData.receb.xNome;
                        tomador.xPais = this.CteInfCTeData.receb.enderReceb.xPais;
                        tomador.nro = this.CteInfCTeData.receb.enderReceb.nro;
                        tomador.xBairro = this.CteInfCTeData.receb.enderReceb.xBairro.Replace("BAIRRO: ", "");
                        tomador.xLgr = this.CteInfCTeData.receb.enderReceb.xLgr;
                        break;

                    case "3":
                        tomador.CEP = this.CteInfCTeData.dest.enderDest.CEP;
                        tomador.CNPJ = this.CteInfCTeData.dest.CNPJ;
                        tomador.CPF = this.CteInfCTeData.dest.CPF;
                        tomador.endereco = string.Join(" ", this.CteInfCTeData.dest.enderDest.xLgr, this.CteInfCTeData.dest.enderDest.nro, this.CteInfCTeData.dest.enderDest.xCpl, this.CteInfCTeData.dest.enderDest.xBairro);
                        tomador.enderecoLogradouro = string.Join(" ", this.CteInfCTeData.dest.enderDest.xLgr, this.CteInfCTeData.dest.enderDest.nro, this.CteInfCTeData.dest.enderDest.xCpl);
                        tomador.fone = this.CteInfCTeData.dest.fone;
                        tomador.IE = this.CteInfCTeData.dest.IE;
                        tomador.UF = this.CteInfCTeData.dest.enderDest.UF;
                        tomador.xMun = this.CteInfCTeData.dest.enderDest.xMun;
                        tomador.xNome = this.CteInfCTeData.dest.xNome;
                        tomador.xPais = this.CteInfCTeData.dest.enderDest.xPais;
                        tomador.nro = this.CteInfCTeData.dest.enderDest.nro;
                        tomador.xBairro = this.CteInfCTeData.dest.enderDest.xBairro.Replace("BAIRRO: ", "");
                        tomador.xLgr = this.CteInfCTeData.dest.enderDest.xLgr;
                        break;
                }
            }

            // Done after the branches so the _COLD copies match whichever party was chosen.
            tomador.CNPJ_COLD = tomador.CNPJ;
            tomador.CPF_COLD = tomador.CPF;

            this.ProcessGenerateType(tomador.GetType(), string.Empty, "tomador", tomador, sb);
        }

        /// <summary>
        /// Base hook called as attributes are written; it adds companion registers for certain
        /// attribute and parent pairs and passes the same index on.
        /// </summary>
        public override void GetRegisterValueOnlyXMLData(StringBuilder sb, string attr, string value, int index, string parentName, int counter = 0)
        {
            if (parentName == "infNFe")
            {
                if (attr == "DOCORIGELE_CHAVE")
                {
                    // Expects at least 34 characters in the key. The nine characters from position
                    // 25, without leading zeros, become the document number, e.g. "000001234"
                    // gives "1234"; the three from position 22 become the series.
                    this.GetRegisterValue(sb, "DOCORIGELE_NDOC", value.Substring(25, 9).TrimStart('0'), index);
                    this.GetRegisterValue(sb, "DOCORIGELE_SERIE", value.Substring(22, 3), index);
                    this.GetRegisterValue(sb, "DOCORIG_TPDOC", "NFe", index);
                }
            }
            if (parentName == "infNF")
            {
                if (attr == "DOCORIG_NROMA")
                {
                    // Looks back into the text already generated: it finds the first "REM_CPFCNPJ"
                    // in the builder, skips 30 characters, takes the next 40 and keeps only the
                    // digits. It relies on that sender register having been written earlier, and
                    // ToString is called twice on a builder that may be large.
                    var cpfCnpj = sb.ToString().Substring(sb.ToString().IndexOf("REM_CPFCNPJ") + 30, 40).OnlyNumerics();
                    this.GetRegisterValue(sb, "DOCORIG_CPFCNPJ", cpfCnpj, index);
                    this.GetRegisterValue(sb, "DOCORIG_TPDOC", "NF", index);
                }
            }
            if (parentName == "idDocAntEle")
            {
                if (attr == "DOCORIGELE_CHAVE")
                {
                    this.GetRegisterValue(sb, "DOCORIG_TPDOC", "CTe", index);
                }
            }
            if (parentName == "ide")
            {
                if (attr == "IDE_ORIGEM")
                {
                    // Drops the last three characters; for a value built as in ConcatenateFields,
                    // "Campinas SP" becomes "Campinas". A value shorter than three characters
                    // throws.
                    this.GetRegisterValue(sb, "IDE_XMUNINI", value.Substring(0, value.Length - 3), index);
                }
                if (attr == "IDE_DESTINO")
                {
                    this.GetRegisterValue(sb, "IDE_XMUNFIM", value.Substring(0, value.Length - 3), index);
                }
            }
        }
    }
}
