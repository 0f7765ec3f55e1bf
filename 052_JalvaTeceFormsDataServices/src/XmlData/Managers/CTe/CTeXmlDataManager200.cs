/*
 * Turns a CT-e 2.00 XML document into a flat text of `<register>` entries, each pairing an
 * attribute name with a value for the printed DACTE layout. Execute first fills a CTeInfCTe200VO
 * from the infCte element through the base class's ProcessType, then edits that object in place by
 * joining city with state and street parts into address lines and copying CNPJ/CPF into their
 * _COLD twins. ProcessGenerateType then writes the object's registers into a shared StringBuilder.
 * GetSpecialRegisters appends registers the object alone can't give: the masked access key,
 * contingency text and barcode, load condition, seals, and the tomador, expedidor and recebedor
 * blocks. The finished text is stored in XmlData.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    #region CTe 2.00

    /// <summary>
    /// Keeps per-run state in CteData and XmlData, so one instance handles one document at a time,
    /// and each Execute call replaces both.
    /// </summary>
    public class CTeXmlDataManager200 : AbstractXmlDataManager
    {
        #region Propiedades

        /// <summary>
        /// Filled by Execute from the infCte element and then changed in place by ConcatenateFields
        /// and SetColdCpfCnpj before any register is written.
        /// </summary>
        public CTeInfCTe200VO CteData { get; set; }

        /// <summary>
        /// Holds the register text from the last Execute call, or null before the first call.
        /// </summary>
        public string XmlData { get; set; }

        /// <summary>
        /// CodeFields, ArrayListTypes and Attributes all return static dictionaries from
        /// CTe200Mapper, so every instance shares the same mapping tables.
        /// </summary>
        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return CTe200Mapper.GlobalCodeFields; }
        }

        public override IDictionary<string, Type> ArrayListTypes
        {
            get { return CTe200Mapper.GlobalArrayListTypes; }
        }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe200Mapper.GlobalAttributes; }
        }

        #endregion Propiedades

        #region Constructor

        /// <summary>
        /// Hands the conversion engine to the base class and does nothing else.
        /// </summary>
        public CTeXmlDataManager200(AbstractConvertXmlToXmlDataEngine engine) :
                                    base(engine)
        {
        }

        #endregion Constructor

        #region Execute

        /// <summary>
        /// The call order matters: the in-place edits must come before ProcessGenerateType so the
        /// generated registers carry the joined addresses and _COLD values, and GetSpecialRegisters
        /// must come last because it reads those same fields and appends to the same builder.
        /// </summary>
        public void Execute(XDocument xDoc)
        {
            // A fresh object on each call keeps ConcatenateFields from appending the state a
            // second time to a city name left over from an earlier run.
            CteData = new CTeInfCTe200VO();

            // The raw infCte element is kept because GetSpecialRegisters reads the Id attribute
            // and the ide/msgRePrint and ide/nProt children straight from the XML.
            var infCte = xDoc.FindElement("infCte", true);

            // ProcessType is the base-class routine that copies the element's values into
            // CteData's properties.
            ProcessType(CteData.GetType(), "infCte", CteData, infCte);

            // Runs before SetColdCpfCnpj and before generation; it reads ide and emit with no null
            // check, so those two must be present in the document.
            ConcatenateFields();

            SetColdCpfCnpj();

            var sb = new StringBuilder();

            // The -1 arguments are passed the same way to every top-level ProcessGenerateType call
            // in this class, and the registers are written into sb.
            ProcessGenerateType(CteData.GetType(), string.Empty, "infCte", CteData, sb, -1, -1);

            // Appends after the generated registers, so the special registers come at the end of
            // the text.
            GetSpecialRegisters(sb, infCte);

            XmlData = sb.ToString();
        }

        #endregion Execute

        /// <summary>
        /// Copies CNPJ and CPF into the _COLD properties of each party that is present, so the
        /// generated registers carry those values under the _COLD names as well; parties that are
        /// null are skipped.
        /// </summary>
        private void SetColdCpfCnpj()
        {
            if (CteData.dest != null)
            {
                CteData.dest.CNPJ_COLD = CteData.dest.CNPJ;
                CteData.dest.CPF_COLD = CteData.dest.CPF;
            }
            if (CteData.exped != null)
            {
                CteData.exped.CNPJ_COLD = CteData.exped.CNPJ;
                CteData.exped.CPF_COLD = CteData.exped.CPF;
            }
            if (CteData.receb != null)
            {
                CteData.receb.CNPJ_COLD = CteData.receb.CNPJ;
                CteData.receb.CPF_COLD = CteData.receb.CPF;
            }
            if (CteData.rem != null)
            {
                CteData.rem.CNPJ_COLD = CteData.rem.CNPJ;
                CteData.rem.CPF_COLD = CteData.rem.CPF;
            }
        }

        /// <summary>
        /// M406 - Município de início do TConcatena as propriedades do CT-e para exibição no DACTE
        /// M402 - Município de origem
        /// M415 - Município de término da prestação
        /// M409 - Município de destino
        /// </summary>
        private void ConcatenateFields()
        {
            // Joins city and state with one space, so a null city gives " UF" and a null state
            // leaves a trailing space. Running it twice on the same object would add the state
            // again.
            CteData.ide.xMunIni = CteData.ide.xMunIni + " " + CteData.ide.UFIni;

            CteData.ide.xMunFim = CteData.ide.xMunFim + " " + CteData.ide.UFFim;

            #region Forma de impressão da DESCAR

            // The toma4 block is optional, while emit below is read with no null check and so must
            // always be present.
            if (CteData.ide.toma4 != null)
            {
                // endereco joins street, number, complement and district; string.Join turns null
                // parts into empty strings, so a missing complement leaves two spaces side by
                // side.
                CteData.ide.toma4.enderToma.endereco = string.Join(" ", new[] { CteData.ide.toma4.enderToma.xLgr, CteData.ide.toma4.enderToma.nro, CteData.ide.toma4.enderToma.xCpl, CteData.ide.toma4.enderToma.xBairro });

                CteData.ide.toma4.enderToma.enderecoLogradouro = string.Join(" ", new[] { CteData.ide.toma4.enderToma.xLgr, CteData.ide.toma4.enderToma.nro, CteData.ide.toma4.enderToma.xCpl });
            }

            // enderecoLogradouro is the same join without the district, used where the district is
            // printed on its own.
            CteData.emit.enderEmit.endereco = string.Join(" ", new[] { CteData.emit.enderEmit.xLgr, CteData.emit.enderEmit.nro, CteData.emit.enderEmit.xCpl, CteData.emit.enderEmit.xBairro });
            CteData.emit.enderEmit.enderecoLogradouro = string.Join(" ", new[] { CteData.emit.enderEmit.xLgr, CteData.emit.enderEmit.nro, CteData.emit.enderEmit.xCpl });

            if (CteData.rem != null)
            {
                CteData.rem.enderReme.endereco = string.Join(" ", new[] { CteData.rem.enderReme.xLgr, CteData.rem.enderReme.nro, CteData.rem.enderReme.xCpl, CteData.rem.enderReme.xBairro });
                CteData.rem.enderReme.enderecoLogradouro = string.Join(" ", new[] { CteData.rem.enderReme.xLgr, CteData.rem.enderReme.nro, CteData.rem.enderReme.xCpl });
            }

            if (CteData.exped != null)
            {
                CteData.exped.enderExped.endereco = string.Join(" ", new[] { CteData.exped.enderExped.xLgr, CteData.exped.enderExped.nro, CteData.exped.enderExped.xCpl, CteData.exped.enderExped.xBairro });
                CteData.exped.enderExped.enderecoLogradouro = string.Join(" ", new[] { CteData.exped.enderExped.xLgr, CteData.exped.enderExped.nro, CteData.exped.enderExped.xCpl });
            }

            if (CteData.receb != null)
            {
                CteData.receb.enderReceb.endereco = string.Join(" ", new[] { CteData.receb.enderReceb.xLgr, CteData.receb.enderReceb.nro, CteData.receb.enderReceb.xCpl, CteData.receb.enderReceb.xBairro });
                CteData.receb.enderReceb.enderecoLogradouro = string.Join(" ", new[] { CteData.receb.enderReceb.xLgr, CteData.receb.enderReceb.nro, CteData.receb.enderReceb.xCpl });
            }

            if (CteData.dest != null)
            {
                CteData.dest.enderDest.endereco = string.Join(" ", new[] { CteData.dest.enderDest.xLgr, CteData.dest.enderDest.nro, CteData.dest.enderDest.xCpl, CteData.dest.enderDest.xBairro });
                CteData.dest.enderDest.enderecoLogradouro = string.Join(" ", new[] { CteData.dest.enderDest.xLgr, CteData.dest.enderDest.nro, CteData.dest.enderDest.xCpl });
            }

            #endregion Forma de impressão da DESCAR
        }

        /// <summary>
        /// Adds registers that need computing or reading from the raw XML. Needs an Id attribute of
        /// at least 47 characters, a tpEmis in ide, and toma4 or toma03 present.
        /// </summary>
        private void GetSpecialRegisters(StringBuilder sb, XElement infCte)
        {
            // Interpolating the value turns a missing attribute into an empty string rather than
            // null.
            var IdeId = $"{infCte.FindAttribute("Id").ValueOrDefault()}";

            sb.Append($@"<register><attribute>IDE_ID</attribute><value>{EscapeXml(IdeId)}</value></register>");

            // Drops the first three characters of the Id and keeps the rest as the barcode value.
            // Substring throws if the Id is shorter than three characters.
            IdeId = IdeId.Substring(3, IdeId.Length - 3);

            sb.Append($@"<register><attribute>IDE_REFCTECB</attribute><value>{EscapeXml(IdeId)}</value><datatype>CB_128C</datatype></register>");

            // Breaks the 44 characters after the prefix into eleven groups of four separated by
            // spaces, e.g. "12345678..." becomes "1234 5678 ...". Any Id shorter than 47
            // characters throws here.
            var IdeRef = IdeId.Substring(0, 4);

            IdeRef = $"{IdeRef} {IdeId.Substring(4, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(8, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(12, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(16, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(20, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(24, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(28, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(32, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(36, 4)}";
            IdeRef = $"{IdeRef} {IdeId.Substring(40, 4)}";

            sb.Append($@"<register><attribute>IDE_REFCTEMASK</attribute><value>{EscapeXml(IdeRef)}</value></register>");

            var litTpEmis = string.Empty;

            // Only tpEmis "5" and "4" build contingency text and a barcode; "1", "7" and "8" print
            // the portal text; any other value leaves litTpEmis empty and writes no DESC_CAMPO
            // registers.
            if (CteData.ide.tpEmis.Equals("5"))
            {
                var motivo = string.Empty;

                // dhCont is cut by position: characters 8–9, 5–6 and 0–3 become day/month/year,
                // and everything from index 11 on becomes the time, so it must look like
                // "yyyy-MM-ddThh...".
                try
                {
                    motivo = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}"
                        , CteData.ide.xJust
                        , CteData.ide.dhCont.Substring(8, 2)
                        , CteData.ide.dhCont.Substring(5, 2)
                        , CteData.ide.dhCont.Substring(0, 4)
                        , CteData.ide.dhCont.Substring(11));
                }
                catch
                {
                    // A null or too-short dhCont, or any other failure while building the reason,
                    // falls back to printing the text with no reason.
                    motivo = string.Empty;
                }

                litTpEmis = @"DACTE em contingencia. Impresso em decorrencia de problemas tecnicos";

                if (!string.IsNullOrEmpty(motivo))
                {
                    litTpEmis = litTpEmis + motivo;
                }

                // Must run after litTpEmis is set, because an empty text makes
                // PutContingencyBarCode write nothing.
                PutContingencyBarCode(sb, litTpEmis);

                sb.Append(@"<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
            }
            else if (CteData.ide.tpEmis.Equals("1")
                || CteData.ide.tpEmis.Equals("7")
                || CteData.ide.tpEmis.Equals("8"))
            {
                // This register text is written exactly as given, with no escaping, like the other
                // fixed texts here.
                sb.Append(@"<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em http://www.cte.fazenda.gov.br/portal </value></register>");

                sb.Append(@"<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }
            else if (CteData.ide.tpEmis.Equals("4"))
            {
                // Same date slicing and fallback as the tpEmis "5" branch; only the text differs.
                var motivo = string.Empty;

                try
                {
                    motivo = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}"
                        , CteData.ide.xJust
                        , CteData.ide.dhCont.Substring(8, 2)
                        , CteData.ide.dhCont.Substring(5, 2)
                        , CteData.ide.dhCont.Substring(0, 4)
                        , CteData.ide.dhCont.Substring(11));
                }
                catch
                {
                    motivo = string.Empty;
                }

                litTpEmis = @"DACTE impresso em contingencia - EPEC regularmente recebido pela SVC";

                if (!string.IsNullOrEmpty(motivo))
                {
                    litTpEmis = litTpEmis + motivo;
                }

                PutContingencyBarCode(sb, litTpEmis);

                sb.Append(@"<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
            }

            // Always written, with an empty value when tpEmis is not "4" or "5".
            sb.Append($@"<register><attribute>IDE_LITTPEMIS</attribute><value>{EscapeXml(litTpEmis)}</value></register>");

            #region Campo Condição da Carga (M807)

            // Only for modal "01" in a normal CT-e; infModal, veicNovos and peri are then read
            // with no null check.
            if (CteData.infCTeNorm != null && CteData.ide.modal.Equals("01"))
            {
                var modalSubtipo = string.Empty;

                // Gives "0" when lota is "1", "3" when veicNovos has items, and "1" when peri has
                // items. Peri is checked last, so with both lists non-empty the result is "1". Any
                // other lota value, or no rodo block, gives "2".
                if (CteData.infCTeNorm.infModal.rodo != null && CteData.infCTeNorm.infModal.rodo.lota.Equals("1"))
                {
                    modalSubtipo = "0";

                    if (CteData.infCTeNorm.veicNovos.Count != 0)
                        modalSubtipo = "3";

                    if (CteData.infCTeNorm.peri.Count != 0)
                        modalSubtipo = "1";
                }
                else
                {
                    modalSubtipo = "2";
                }

                sb.Append($@"<register><attribute>MODAL_SUBTIPO</attribute><value>{modalSubtipo}</value></register>");

                sb.Append(Environment.NewLine);
            }

            #endregion Campo Condição da Carga (M807)

            // Joins all seal numbers with "/"; for seals "A" and "B" the loop builds "A/B/" and
            // the trailing slash is then removed to give "A/B". With no seals nothing is written.
            if (CteData.infCTeNorm != null && CteData.infCTeNorm.infModal.rodo != null)
            {
                var numLacRodo = string.Empty;

                foreach (CTeLacRodo200VO ctelacrodo in CteData.infCTeNorm.infModal.rodo.lacRodo)
                {
                    numLacRodo = $@"{numLacRodo}{ctelacrodo.nLacre}/";
                }

                if (numLacRodo.Length > 0)
                {
                    numLacRodo = numLacRodo.Remove(numLacRodo.Length - 1);

                    sb.Append($@"<register><attribute>INFCTENORM_INFMODAL_RODO_LACRODO_NLACRE</attribute><value>{EscapeXml(numLacRodo)}</value></register>");
                }
            }

            if (CteData.infCTeNorm != null && CteData.infCTeNorm.infModal.aereo != null)
            {
                // Writes each list item as its own register under the same name, with its
                // zero-based position passed as the index.
                if (CteData.infCTeNorm.infModal.aereo.natCarga.cInfManu.Count > 0)
                {
                    var cInfManuList = CteData.infCTeNorm.infModal.aereo.natCarga.cInfManu;
                    for (int i = 0; i < cInfManuList.Count; i++)
                    {
                        GetRegisterValue(sb, "INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU", cInfManuList[i].ToString(), i);
                    }
                }

                if (CteData.infCTeNorm.infModal.aereo.natCarga.cIMP.Count > 0)
                {
                    var cImpList = CteData.infCTeNorm.infModal.aereo.natCarga.cIMP;
                    for (int i = 0; i < cImpList.Count; i++)
                    {
                        GetRegisterValue(sb, "INFCTENORM_INFMODAL_AEREO_NATCARGA_CIMP", cImpList[i].ToString(), i);
                    }
                }
            }

            // The tomador, locRetExped and locEntReceb blocks go after the modal registers; each
            // builds its own temporary object and runs it through ProcessGenerateType.
            GetTomadorRegisters(sb);
            GetLocRetExpedRegisters(sb);
            GetLocEntRecebRegisters(sb);

            #region Campo Retira da Mercadoria e Data prevista ou efetiva de entrega

            // "0" marks the SIM box and any other non-empty value marks NAO; a null or empty
            // retira writes neither.
            if (CteData.ide != null && !string.IsNullOrEmpty(CteData.ide.retira))
            {
                sb.Append(CteData.ide.retira.Equals("0")
                        ? @"<register><attribute>IDE_RETIRA_SIM</attribute><value>X</value></register>"
                        : @"<register><attribute>IDE_RETIRA_NAO</attribute><value>X</value></register>");
            }

            sb.Append(Environment.NewLine);

            #endregion Campo Retira da Mercadoria e Data prevista ou efetiva de entrega

            #region Campo Aviso de Reimpressão

            // Read from the raw XML rather than CteData; FindChild is called on the result of the
            // first FindChild, so an infCte without ide depends on how that extension handles a
            // missing element.
            var msgRePrint = infCte.FindChild("ide").FindChild("msgRePrint").ValueOrDefault();

            if (!string.IsNullOrWhiteSpace(msgRePrint))
            {
                GetRegisterValue(sb, "MSG_REPRINT", msgRePrint, -1);
            }

            #endregion Campo Aviso de Reimpressão

            #region Campo Protocolo SEFAZ Original

            // The protocol number is always written as NPROTCOLD, even when empty.
            var nProt = infCte.FindChild("ide").FindChild("nProt").ValueOrDefault();

            GetRegisterValue(sb, "PROTCTE_INFPROT_NPROTCOLD", nProt, -1);

            #endregion Campo Protocolo SEFAZ Original

            // For tpEmis other than "1", "6", "7" or "8" the NPROT register is still written, but
            // with an empty value.
            if (
                CteData.ide.tpEmis != "1" &&
                CteData.ide.tpEmis != "6" &&
                CteData.ide.tpEmis != "7" &&
                CteData.ide.tpEmis != "8")
            {
                nProt = string.Empty;
            }

            GetRegisterValue(sb, "PROTCTE_INFPROT_NPROT", nProt, -1);
        }

        /// <summary>
        /// Builds the contingency barcode from the tomador's state code, tpEmis, document number,
        /// service total, two tax flags and the issue day, adds a check digit, and writes both the
        /// raw value and a grouped copy for display.
        /// </summary>
        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            if (string.IsNullOrEmpty(litTpEmis)) return;

            var codeBar = string.Empty;

            // Stays "2" unless an ICMS group that is present has a positive value after
            // ClearValue, e.g. vICMS "1.234,56" becomes "123456", which is above zero, so the flag
            // becomes "1".
            var llCFOP = "2";

            if ((CteData.imp.ICMS.ICMS00 != null
                && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS00.vICMS)) > 0)
            || ((CteData.imp.ICMS.ICMS20 != null)
                && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS20.vICMS)) > 0)
            || ((CteData.imp.ICMS.ICMS90 != null)
                && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS90.vICMS)) > 0)
            || ((CteData.imp.ICMS.ICMSOutraUF != null)
                && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMSOutraUF.vICMSOutraUF)) > 0))
            {
                llCFOP = "1";
            }

            // "1" only when ICMS60 is present with a non-zero retained value; otherwise "2".
            var llSubTrib = (CteData.imp.ICMS.ICMS60 != null)
                    && (Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS60.vICMSSTRet)) != 0) ? "1" : "2";

            var lsCNPJ = string.Empty;

            // Picks the tomador's party by toma03.toma, taking CPF when it is non-empty and CNPJ
            // otherwise, and starts the barcode with that party's state code from GetcUF. A toma
            // value outside "0"–"3" leaves both empty, and that party must exist or the read
            // throws.
            if (CteData.ide.toma03 != null)
            {
                switch (CteData.ide.toma03.toma)
                {
                    case "0":
                        lsCNPJ = !string.IsNullOrEmpty(CteData.rem.CPF) ? CteData.rem.CPF : CteData.rem.CNPJ;
                        codeBar = string.Concat(codeBar, GetcUF(CteData.rem.enderReme.UF));
                        break;

                    case "1":
                        lsCNPJ = !string.IsNullOrEmpty(CteData.exped.CPF) ? CteData.exped.CPF : CteData.exped.CNPJ;
                        codeBar = string.Concat(codeBar, GetcUF(CteData.exped.enderExped.UF));
                        break;

                    case "2":
                        lsCNPJ = !string.IsNullOrEmpty(CteData.receb.CPF) ? CteData.receb.CPF : CteData.receb.CNPJ;
                        codeBar = string.Concat(codeBar, GetcUF(CteData.receb.enderReceb.UF));
                        break;

                    case "3":
                        lsCNPJ = !string.IsNullOrEmpty(CteData.dest.CPF) ? CteData.dest.CPF : CteData.dest.CNPJ;
                        codeBar = string.Concat(codeBar, GetcUF(CteData.dest.enderDest.UF));
                        break;
                }
            }
            else
            {
                // Without toma03 the code assumes toma4 is present.
                lsCNPJ = !string.IsNullOrEmpty(CteData.ide.toma4.CPF) ?
                            CteData.ide.toma4.CPF : CteData.ide.toma4.CNPJ;
                codeBar = string.Concat(codeBar, GetcUF(CteData.ide.toma4.enderToma.UF));
            }

            codeBar = string.Concat(codeBar, CteData.ide.tpEmis);
            // The document number loses its punctuation and is left-padded to 14 characters, e.g.
            // "12.345" becomes "12345" and then "00000000012345".
            codeBar = string.Concat(codeBar, ClearValue(lsCNPJ).PadLeft(14, '0'));
            // The service total is cleaned and padded the same way, e.g. "1.500,00" becomes
            // "150000" and then "00000000150000"; a value longer than 14 characters is not cut.
            codeBar = string.Concat(codeBar, ClearValue(CteData.vPrest.vTPrest).PadLeft(14, '0'));
            codeBar = string.Concat(codeBar, llCFOP);
            codeBar = string.Concat(codeBar, llSubTrib);
            // dhEmi must be exactly "dd/MM/yyyy HH:mm:ss", or ParseExact throws; only the
            // two-digit day is kept.
            codeBar = string.Concat(codeBar, DateTime.ParseExact(CteData.ide.dhEmi, "dd/MM/yyyy HH:mm:ss", null).ToString("dd"));
            // With a two-character state code the string holds 35 digits before this step, one for
            // each weight in CalcVerifyDigit, and 36 after it.
            codeBar = string.Concat(codeBar, CalcVerifyDigit(codeBar));

            sb.Append(@"<register><attribute>");
            sb.Append(@"IDE_CTGCB");
            sb.Append(@"</attribute><value>");
            sb.Append(codeBar);
            sb.Append(@"</value><datatype>CB_128C");
            sb.Append(@"</datatype></register>");
            sb.Append(Environment.NewLine);

            // Splits the first 36 characters into nine groups of four separated by spaces; a
            // barcode shorter than 36 characters makes Substring throw.
            var codeBarMask = codeBar.Substring(0, 4);
            codeBarMask = string.Concat(codeBarMask, ' ', codeBar.Substring(4, 4));
            codeBarMask = string.Concat(codeBarMask, ' ', codeBar.Substring(8, 4));
            codeBarMask = string.Concat(codeBarMask, ' ', codeBar.Substring(12, 4));
            codeBarMask = string.Concat(codeBarMask, ' ', codeBar.Substring(16, 4));
            codeBarMask = string.Concat(codeBarMask, ' ', codeBar.Substring(20, 4));
            codeBarMask = string.Concat(codeBarMask, ' ', codeBar.Substring(24, 4));
            codeBarMask = string.Concat(codeBarMask, ' ', codeBar.Substring(28, 4));
            codeBarMask = string.Concat(codeBarMask, ' ', codeBar.Substring(32, 4));

            sb.Append(@"<register><attribute>");
            sb.Append(@"IDE_CTGCB_MASK");
            sb.Append(@"</attribute><value>");
            sb.Append(codeBarMask);
            sb.Append(@"</value></register>");
            sb.Append(Environment.NewLine);
        }
        /// <summary>
        /// SecurityElement.Escape replaces &lt;, &gt;, &amp;, " and ' with entities; null becomes
        /// an empty string, so the register always has a value.
        /// </summary>
        private static string EscapeXml(string value)
        {
            return SecurityElement.Escape(value ?? string.Empty);
        }

        /// <summary>
        /// Removes "/", ".", "-" and "," but keeps every other character; a null value throws.
        /// </summary>
        private string ClearValue(string value) // Remove caracteres invalidos
        {
            return value.Replace("/", string.Empty)
                        .Replace(".", string.Empty)
                        .Replace("-", string.Empty)
                        .Replace(",", string.Empty);
        }

        /// <summary>
        /// Multiplies each digit by the weight at the same position, sums, and turns the remainder
        /// modulo 11 into one check digit from 0 to 9.
        /// </summary>
        private string CalcVerifyDigit(string codeBar)
        {
            #region constantes

            // 35 weights, so a barcode longer than 35 characters indexes past the array; a
            // character that is not a digit makes Convert.ToInt32 throw.
            int[] weights = new[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7,
                6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            #endregion constantes

            int hSoma = 0;

            int hValor = 0;

            for (int Cont = 0; Cont < codeBar.Length; Cont++)
            {
                hValor = (Convert.ToInt32(codeBar[Cont].ToString()) * weights[Cont]);

                hSoma += hValor;
            }

            // For example, a sum of 101 leaves 2, giving 11 − 2 = 9; a sum of 100 leaves 1, giving
            // 0.
            var hResto = hSoma % 11;

            int hResul;

            // Remainders 0 and 1 both map to 0, so the result is always a single digit.
            if (hResto > 1)
            {
                hResul = (11 - hResto);
            }
            else
            {
                hResul = 0;
            }

            return Convert.ToString(hResul);
        }

        /// <summary>
        /// Always writes a locRetExped block titled "EXPEDIDOR"; with no exped party only the title
        /// is set.
        /// </summary>
        private void GetLocRetExpedRegisters(StringBuilder sb)
        {
            // Copies the party's fields into a shared layout object so the expedidor and recebedor
            // blocks print with the same attribute names.
            var expedidor = new CTeLocRetExpedOrLocEntReceb200VO();

            #region Expedidor

            expedidor.titulo = "EXPEDIDOR";

            if (CteData.exped != null)
            {
                expedidor.CNPJ = CteData.exped.CNPJ;
                expedidor.CPF = CteData.exped.CPF;
                expedidor.IE = CteData.exped.IE;
                expedidor.xNome = CteData.exped.xNome;
                expedidor.fone = CteData.exped.fone;
                expedidor.xLgr = CteData.exped.enderExped.xLgr;
                expedidor.nro = CteData.exped.enderExped.nro;
                expedidor.xCpl = CteData.exped.enderExped.xCpl;
                expedidor.xBairro = CteData.exped.enderExped.xBairro;
                expedidor.cMun = CteData.exped.enderExped.cMun;
                expedidor.xMun = CteData.exped.enderExped.xMun;
                expedidor.CEP = CteData.exped.enderExped.CEP;
                expedidor.UF = CteData.exped.enderExped.UF;
                expedidor.cPais = CteData.exped.enderExped.cPais;
                expedidor.xPais = CteData.exped.enderExped.xPais;
                // endereco and enderecoLogradouro were already built by ConcatenateFields, so this
                // must run after it.
                expedidor.endereco = CteData.exped.enderExped.endereco;
                expedidor.enderecoLogradouro = CteData.exped.enderExped.enderecoLogradouro;
            }

            ProcessGenerateType(expedidor.GetType(), string.Empty, "locRetExped", expedidor,
                                                                        sb, -1, -1);

            #endregion Expedidor
        }

        /// <summary>
        /// Prefers the receb party; without it, falls back to the destinatário's locEnt and
        /// retitles the block "LOCAL DE ENTREGA"; with neither, only the "RECEBEDOR" title is
        /// written.
        /// </summary>
        private void GetLocEntRecebRegisters(StringBuilder sb)
        {
            var recebedor = new CTeLocRetExpedOrLocEntReceb200VO();

            #region Recebedor

            recebedor.titulo = "RECEBEDOR";

            if (CteData.receb != null)
            {
                recebedor.CNPJ = CteData.receb.CNPJ;
                recebedor.CPF = CteData.receb.CPF;
                recebedor.IE = CteData.receb.IE;
                recebedor.xNome = CteData.receb.xNome;
                recebedor.fone = CteData.receb.fone;
                recebedor.xLgr = CteData.receb.enderReceb.xLgr;
                recebedor.nro = CteData.receb.enderReceb.nro;
                recebedor.xCpl = CteData.receb.enderReceb.xCpl;
                recebedor.xBairro = CteData.receb.enderReceb.xBairro;
                recebedor.cMun = CteData.receb.enderReceb.cMun;
                recebedor.xMun = CteData.receb.enderReceb.xMun;
                recebedor.CEP = CteData.receb.enderReceb.CEP;
                recebedor.UF = CteData.receb.enderReceb.UF;
                recebedor.cPais = CteData.receb.enderReceb.cPais;
                recebedor.xPais = CteData.receb.enderReceb.xPais;
                recebedor.endereco = CteData.receb.enderReceb.endereco;
                recebedor.enderecoLogradouro = CteData.receb.enderReceb.enderecoLogradouro;
            }
            else if (CteData.dest != null && CteData.dest.locEnt != null)
            {
                // locEnt has no IE, phone, CEP or country, so those stay unset in this case.
                recebedor.titulo = "LOCAL DE ENTREGA";
                recebedor.CNPJ = CteData.dest.locEnt.CNPJ;
                recebedor.CPF = CteData.dest.locEnt.CPF;
                recebedor.xNome = CteData.dest.locEnt.xNome;
                recebedor.xLgr = CteData.dest.locEnt.xLgr;
                recebedor.nro = CteData.dest.locEnt.nro;
                recebedor.xCpl = CteData.dest.locEnt.xCpl;
                recebedor.xBairro = CteData.dest.locEnt.xBairro;
                recebedor.cMun = CteData.dest.locEnt.cMun;
                recebedor.xMun = CteData.dest.locEnt.xMun;
                recebedor.UF = CteData.dest.locEnt.UF;
                // The address lines are built here because ConcatenateFields does not touch
                // locEnt.
                recebedor.endereco = string.Join(" ", new[] { recebedor.xLgr, recebedor.nro, recebedor.xCpl, recebedor.xBairro });
                recebedor.enderecoLogradouro = string.Join(" ", new[] { recebedor.xLgr, recebedor.nro, recebedor.xCpl });
                // Appends the state to the city, as ConcatenateFields does for the ide start and
                // end cities.
                recebedor.xMun = recebedor.xMun + " " + recebedor.UF;
            }

            ProcessGenerateType(recebedor.GetType(), string.Empty, "locEntReceb", recebedor,
                                                                        sb, -1, -1);

            #endregion Recebedor
        }

        /// <summary>
        /// Builds the tomador block from toma4 when present, or else from the party chosen by
        /// toma03.toma, and writes it under the "tomador" prefix.
        /// </summary>
        private void GetTomadorRegisters(StringBuilder sb)
        {
            var tomador = new CTeTomador200VO();

            if (CteData.ide.toma4 != null)
            {
                tomador.CEP = CteData.ide.toma4.enderToma.CEP;
                tomador.CNPJ = CteData.ide.toma4.CNPJ;
                tomador.CPF = CteData.ide.toma4.CPF;
                // Repeats the same joins ConcatenateFields made rather than reading its results,
                // so both give the same text.
                tomador.endereco = string.Join(" ", new[] { CteData.ide.toma4.enderToma.xLgr, CteData.ide.toma4.enderToma.nro, CteData.ide.toma4.enderToma.xCpl, CteData.ide.toma4.enderToma.xBairro });
                tomador.enderecoLogradouro = string.Join(" ", new[] { CteData.ide.toma4.enderToma.xLgr, CteData.ide.toma4.enderToma.nro, CteData.ide.toma4.enderToma.xCpl });
                tomador.fone = CteData.ide.toma4.fone;
                tomador.IE = CteData.ide.toma4.IE;
                tomador.UF = CteData.ide.toma4.enderToma.UF;
                tomador.xFant = CteData.ide.toma4.xFant;
                tomador.xMun = CteData.ide.toma4.enderToma.xMun;
                tomador.xNome = CteData.ide.toma4.xNome;
                tomador.xPais = CteData.ide.toma4.enderToma.xPais;
            }
            else
            {
                // Requires toma03 when toma4 is absent; a toma value outside "0"–"3" leaves every
                // field empty except the _COLD copies, which are null.
                switch (CteData.ide.toma03.toma)
                {
                    case "0":
                        tomador.CEP = CteData.rem.enderReme.CEP;
                        tomador.CNPJ = CteData.rem.CNPJ;
                        tomador.CPF = CteData.rem.CPF;
                        tomador.endereco = string.Join(" ", new[] { CteData.rem.enderReme.xLgr, CteData.rem.enderReme.nro, CteData.rem.enderReme.xCpl, CteData.rem.enderReme.xBairro });
                        tomador.enderecoLogradouro = string.Join(" ", new[] { CteData.rem.enderReme.xLgr, CteData.rem.enderReme.nro, CteData.rem.enderReme.xCpl });
                        tomador.fone = CteData.rem.fone;
                        tomador.IE = CteData.rem.IE;
                        tomador.UF = CteData.rem.enderReme.UF;
                        // xFant is copied only in the toma4 and remetente cases.
                        tomador.xFant = CteData.rem.xFant;
                        tomador.xMun = CteData.rem.enderReme.xMun;
                        tomador.xNome = CteData.rem.xNome;
                        tomador.xPais = CteData.rem.enderReme.xPais;
                        break;

                    case "1":
                        tomador.CEP = CteData.exped.enderExped.CEP;
                        tomador.CNPJ = CteData.exped.CNPJ;
                        tomador.CPF = CteData.exped.CPF;
                        tomador.endereco = string.Join(" ", new[] { CteData.exped.enderExped.xLgr, CteData.exped.enderExped.nro, CteData.exped.enderExped.xCpl, CteData.exped.enderExped.xBairro });
                        tomador.enderecoLogradouro = string.Join(" ", new[] { CteData.exped.enderExped.xLgr, CteData.exped.enderExped.nro, CteData.exped.enderExped.xCpl });
                        tomador.fone = CteData.exped.fone;
                        tomador.IE = CteData.exped.IE;
                        tomador.UF = CteData.exped.enderExped.UF;
                        tomador.xMun = CteData.exped.enderExped.xMun;
                        tomador.xNome = CteData.exped.xNome;
                        tomador.xPais = CteData.exped.enderExped.xPais;
                        break;

                    case "2":
                        tomador.CEP = CteData.receb.enderReceb.CEP;
                        tomador.CNPJ = CteData.receb.CNPJ;
                        tomador.CPF = CteData.receb.CPF;
                        tomador.endereco = string.Join(" ", new[] { CteData.receb.enderReceb.xLgr, CteData.receb.enderReceb.nro, CteData.receb.enderReceb.xCpl, CteData.receb.enderReceb.xBairro });
                        tomador.enderecoLogradouro = string.Join(" ", new[] { CteData.receb.enderReceb.xLgr, CteData.receb.enderReceb.nro, CteData.receb.enderReceb.xCpl });
                        tomador.fone = CteData.receb.fone;
                        tomador.IE = CteData.receb.IE;
                        tomador.UF = CteData.receb.enderReceb.UF;
                        tomador.xMun = CteData.receb.enderReceb.xMun;
                        tomador.xNome = CteData.receb.xNome;
                        tomador.xPais = CteData.receb.enderReceb.xPais;
                        break;

                    case "3":
                        tomador.CEP = CteData.dest.enderDest.CEP;
                        tomador.CNPJ = CteData.dest.CNPJ;
                        tomador.CPF = CteData.dest.CPF;
                        tomador.endereco = string.Join(" ", new[] { CteData.dest.enderDest.xLgr, CteData.dest.enderDest.nro, CteData.dest.enderDest.xCpl, CteData.dest.enderDest.xBairro });
                        tomador.enderecoLogradouro = string.Join(" ", new[] { CteData.dest.enderDest.xLgr, CteData.dest.enderDest.nro, CteData.dest.enderDest.xCpl });
                        tomador.fone = CteData.dest.fone;
                        tomador.IE = CteData.dest.IE;
                        tomador.UF = CteData.dest.enderDest.UF;
                        tomador.xMun = CteData.dest.enderDest.xMun;
                        tomador.xNome = CteData.dest.xNome;
                        tomador.xPais = CteData.dest.enderDest.xPais;
                        break;
                }
            }

            // Copied after the branch so the _COLD registers match whichever party was chosen.
            tomador.CNPJ_COLD = tomador.CNPJ;
            tomador.CPF_COLD = tomador.CPF;

            ProcessGenerateType(tomador.GetType(), string.Empty, "tomador", tomador, sb, -1, -1);
        }
    }
    #endregion CTe 2.00
}
