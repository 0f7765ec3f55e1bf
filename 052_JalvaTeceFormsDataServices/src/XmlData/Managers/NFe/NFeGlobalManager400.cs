/*
 * Turns one NFe XML document into a flat text of register entries, kept in XmlGlobalData. Execute
 * fills an NFeInfNFe400VO from the infNFe element and adjusts installment payment text. It then
 * lets the base class generate registers into one StringBuilder and appends derived registers for
 * volumes, referenced documents, emission-type literals, the masked and barcoded access key and
 * protocol values. Last, it parses infNFeSupl and appends its registers too. The parsed objects
 * stay on the instance through NfeData and InfNFeSuplData, and _isFilterJob carries the Execute
 * argument to GetSpecialRegisters, so HasBoleto and the private helpers depend on Execute having
 * run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml.Linq;

using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400;
using JalvaTec.eForms.DataServices.XmlData.Engines.NFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe
{
    public class NFeGlobalManager400 : NFeAbstractManager400
    {
        #region Properties

        /// <summary>
        /// The three mapping tables come straight from static dictionaries in NFe400Mapper, so
        /// every instance exposes the same tables.
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes => NFe400Mapper.GlobalManagerArrayListTypes;

        public override IDictionary<string, string> Attributes => NFe400Mapper.GlobalManagerAttributes;

        public override IDictionary<string, Hashtable> CodeFields => NFe400Mapper.CodeFields;

        /// <summary>
        /// Holds the register text built by the last Execute call; it stays null until Execute runs
        /// or a caller sets it.
        /// </summary>
        public string XmlGlobalData
        {
            get => _xmlGlobalData;
            set => _xmlGlobalData = value;
        }

        /// <summary>
        /// Execute replaces this with a fresh object on each call, and the private helpers read it
        /// through _nfeData.
        /// </summary>
        public NFeInfNFe400VO NfeData
        {
            get => _nfeData;
            set => _nfeData = value;
        }

        /// <summary>
        /// Filled by Execute from the infNFeSupl element only after the infNFe registers have been
        /// written.
        /// </summary>
        public NFeInfNFeSupl400VO InfNFeSuplData { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Copied from the Execute argument so GetSpecialRegisters can decide whether to emit the
        /// ISFILTERJOB register.
        /// </summary>
        private bool _isFilterJob;
        private string _xmlGlobalData;
        private NFeInfNFe400VO _nfeData;

        #endregion

        #region Constructors

        /// <summary>
        /// Requires the NFe 4.00 conversion engine specifically, although the base receives it as
        /// the abstract engine type.
        /// </summary>
        public NFeGlobalManager400(ConversionEngineNFe400 engine) : base(engine) { }

        #endregion

        #region Methods

        /// <summary>
        /// TPPag values must be set after ProcessType fills _nfeData and before ProcessGenerateType
        /// reads it, or the generated registers would miss them. The special registers are appended
        /// after the generated ones in the same builder.
        /// </summary>
        public virtual void Execute(XDocument xDoc, bool isFilterJob)
        {
            _isFilterJob = isFilterJob;
            _nfeData = new NFeInfNFe400VO();
            // The element found here also feeds GetSpecialRegisters, which reads its Id attribute
            // and its ide children.
            var xmlNFe = xDoc.FindElement("infNFe", true);
            ProcessType(_nfeData.GetType(), "infNFe", _nfeData, xmlNFe);

            // With exactly one installment, TPPag becomes "À Vista" when the dVenc date equals the
            // date part of ide.dhEmi, both read with pt-BR day/month order. Otherwise it copies
            // dVenc, including a blank one. Text that does not parse makes Convert.ToDateTime
            // throw FormatException.
            if (_nfeData.cobr != null && _nfeData.cobr.dup.Count == 1)
            {
                var dupData = _nfeData.cobr.dup[0] as NFeDuplicata400VO;
                if (!string.IsNullOrWhiteSpace(dupData.dVenc)
                    && Convert.ToDateTime(dupData.dVenc, CultureInfo.GetCultureInfo("pt-BR")).Date == Convert.ToDateTime(_nfeData.ide.dhEmi, CultureInfo.GetCultureInfo("pt-BR")).Date)
                {
                    dupData.TPPag = "À Vista";
                }
                else
                {
                    dupData.TPPag = dupData.dVenc;
                }

                _nfeData.cobr.dup[0] = dupData;
            }
            else if (_nfeData.cobr != null && _nfeData.cobr.dup.Count > 1)
            {
                // With several installments, each TPPag simply repeats its own dVenc. An empty dup
                // list takes neither branch and leaves TPPag untouched.
                for (int i = 0; i < _nfeData.cobr.dup.Count; i++)
                {
                    var dupData = _nfeData.cobr.dup[i] as NFeDuplicata400VO;
                    dupData.TPPag = dupData.dVenc;
                    _nfeData.cobr.dup[i] = dupData;
                }
            }

            var sbNFe = new StringBuilder();
            ProcessGenerateType(_nfeData.GetType(), string.Empty, "infNfe", _nfeData, sbNFe, -1, -1);

            // These run after the generated registers, when _nfeData is complete, and append their
            // derived values to the same builder.
            MakeSpecialDefinitions(sbNFe);
            GetSpecialRegisters(sbNFe, xmlNFe);

            // InfNFeSupl is parsed and generated only after all infNFe registers, so its registers
            // follow them in the output text.
            InfNFeSuplData = new NFeInfNFeSupl400VO();
            xmlNFe = xDoc.FindElement("infNFeSupl", true);
            ProcessType(InfNFeSuplData.GetType(), "infNFeSupl", InfNFeSuplData, xmlNFe);
            ProcessGenerateType(InfNFeSuplData.GetType(), string.Empty, "infNFeSupl", InfNFeSuplData, sbNFe, -1, -1);

            _xmlGlobalData = sbNFe.ToString();
        }

        /// <summary>
        /// Builds summary registers over transp.vol: species and brand come from the first volume
        /// and become "Diversos" when any later volume differs. It also sums qVol, pesoL and pesoB
        /// and writes per-volume seal lists. When transp is null, the empty volList skips the loop
        /// and the totals block, so nothing is written.
        /// </summary>
        private void MakeSpecialDefinitions(StringBuilder sb)
        {
            var sbLacre = new StringBuilder();
            var volList = new ArrayList();
            long qVolLong = 0;
            decimal pesoLBruto = 0;
            decimal pesoBBruto = 0;
            string esp = string.Empty;
            string marca = string.Empty;
            if (_nfeData.transp != null)
            {
                volList = _nfeData.transp.vol;
                if (volList.Count > 0)
                {
                    esp = !string.IsNullOrEmpty(((NFeVolume400VO)volList[0]).esp)
                        ? ((NFeVolume400VO)volList[0]).esp
                        : "";
                    marca = !string.IsNullOrEmpty(((NFeVolume400VO)volList[0]).marca)
                        ? ((NFeVolume400VO)volList[0]).marca
                        : "";
                }
            }

            // Example: esp values "CX", "CX", "PCT" give "Diversos". A null esp on the first
            // volume becomes "", which then differs from a later null and also yields "Diversos".
            for (int i = 0; i < volList.Count; i++)
            {
                var volEntity = (NFeVolume400VO)volList[i];
                // Cleared per volume so each volume's seal list starts empty.
                sbLacre.Length = 0;
                if (i > 0 && !esp.Equals(volEntity.esp))
                {
                    esp = "Diversos";
                }

                if (i > 0 && !marca.Equals(volEntity.marca))
                {
                    marca = "Diversos";
                }

                // Only the text before the first comma counts toward the quantity, so for "3,000"
                // only "3" is parsed. A null qVol adds zero.
                string[] volDados = (volEntity.qVol ?? string.Empty).Split(',');
                qVolLong += !string.IsNullOrEmpty(volDados[0])
                    ? long.Parse(volDados[0].OnlyNumerics())
                    : 0;
                // Weights are parsed with pt-BR separators, so "1.234,5" adds 1234.5. An empty or
                // null weight adds zero, while other text that does not parse throws
                // FormatException.
                pesoLBruto += !string.IsNullOrEmpty(volEntity.pesoL)
                    ? decimal.Parse(volEntity.pesoL, CultureInfo.GetCultureInfo("pt-BR"))
                    : decimal.Zero;
                pesoBBruto += !string.IsNullOrEmpty(volEntity.pesoB)
                    ? decimal.Parse(volEntity.pesoB, CultureInfo.GetCultureInfo("pt-BR"))
                    : decimal.Zero;

                // The seal numbers of one volume are joined with " - ", so seals 11 and 12 give
                // "11 - 12", and the register is indexed by the volume's position i. Volumes
                // without seals write nothing.
                for (int j = 0; j < volEntity.lacres.Count; j++)
                {
                    if (j > 0)
                    {
                        sbLacre.Append(" - ");
                    }

                    var lacreEntity = (NFeLacre400VO)volEntity.lacres[j];
                    sbLacre.Append(lacreEntity.nLacre);
                }
                if (sbLacre.Length > 0)
                {
                    GetRegisterValue(sb, "TRANSP_VOL_NLACRE", sbLacre.ToString(), i);
                }
            }

            if (volList.Count > 0)
            {
                GetRegisterValue(sb, "TRANSP_VOL_ESP_TOTAL", esp, -1);
                GetRegisterValue(sb, "TRANSP_VOL_MARCA_TOTAL", marca, -1);
                GetRegisterValue(sb, "TRANSP_VOL_QVOL_TOTAL", qVolLong.ToString(), -1);
                // G9 with en-US renders the summed weight with a dot decimal point and at most
                // nine significant digits, so 1234.5 becomes "1234.5" before the engine masks it.
                GetRegisterValue(sb, "TRANSP_VOL_PESOL_TOTAL", _engine.GetMask("pesoL",
                    pesoLBruto.ToString("G9", CultureInfo.GetCultureInfo("en-US")), "vol"), -1);
                GetRegisterValue(sb, "TRANSP_VOL_PESOB_TOTAL", _engine.GetMask("pesoB",
                    pesoBBruto.ToString("G9", CultureInfo.GetCultureInfo("en-US")), "vol"), -1);
            }
        }

        /// <summary>
        /// True when the parsed invoice has a cobr group with at least one installment. It reads
        /// _nfeData, so calling it before Execute throws NullReferenceException.
        /// </summary>
        public bool HasBoleto()
        {
            return _nfeData.cobr != null && _nfeData.cobr.dup.Count > 0;
        }

        /// <summary>
        /// Appends registers that the generic generation does not produce: the Id, referenced
        /// documents, the filter flag, emission-type texts, the PutContingencyBarCode barcode, the
        /// masked and barcoded key, protocol numbers and optional ide values. xmlNFe must be the
        /// infNFe element used in Execute.
        /// </summary>
        private void GetSpecialRegisters(StringBuilder sb, XElement xmlNFe)
        {
            string nfeId = xmlNFe.FindAttribute("Id").ValueOrDefault();
            int iterationNF = 0;

            GetRegisterValue(sb, "IDE_ID", nfeId, -1);

            // Each reference writes registers only for the first kind present, checked in the
            // order refNFe, refNFeSig, refNF, refNFP, refCTe, refECF. iterationNF grows for every
            // entry, matched or not, so the register index always equals the entry's position in
            // NFref.
            foreach (NFRef400VO NFref in _nfeData.ide.NFref)
            {
                if (!string.IsNullOrEmpty(NFref.refNFe))
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFNFE", NFref.refNFe, iterationNF);
                }
                else if (!string.IsNullOrEmpty(NFref.refNFeSig))
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFNFESIG", NFref.refNFeSig, iterationNF);
                }
                else if (NFref.refNF != null)
                {
                    // The key is a plain concatenation of the referenced note's cUF, AAMM, CNPJ
                    // (letters and digits only), mod, serie and nNF, followed by this invoice's
                    // own ide.cNF and ide.cDV.
                    string ChaveAcesso = NFref.refNF.cUF +
                                         NFref.refNF.AAMM +
                                         NFref.refNF.CNPJ.OnlyAlphanumerics() +
                                         NFref.refNF.mod +
                                         NFref.refNF.serie +
                                         NFref.refNF.nNF +
                                         _nfeData.ide.cNF +
                                         _nfeData.ide.cDV;

                    GetRegisterValue(sb, "IDE_REFNFE", ChaveAcesso, iterationNF);
                }
                else if (NFref.refNFP != null)
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_CUF", NFref.refNFP.cUF, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_AAMM", NFref.refNFP.AAMM, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_CNPJ", NFref.refNFP.CNPJ, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_CPF", NFref.refNFP.CPF, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_IE", NFref.refNFP.IE, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_MOD", NFref.refNFP.mod, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_SERIE", NFref.refNFP.serie, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_NNF", NFref.refNFP.nNF, iterationNF);
                }
                else if (!string.IsNullOrEmpty(NFref.refCTe))
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFCTE", NFref.refCTe, iterationNF);
                }
                else if (NFref.refECF != null)
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFECF_MOD", NFref.refECF.mod, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFECF_NECF", NFref.refECF.nECF, iterationNF);
                    GetRegisterValue(sb, "IDE_NFREF_REFECF_NCOO", NFref.refECF.nCOO, iterationNF);
                }

                iterationNF++;
            }

            // Written by hand instead of through GetRegisterValue, and only when the flag is set,
            // so the value appended is always "True".
            if (_isFilterJob)
            {
                sb.Append("<register><attribute>");
                sb.Append("ISFILTERJOB");
                sb.Append("</attribute><value>");
                sb.Append(_isFilterJob);
                sb.Append("</value></register>");
                sb.Append(Environment.NewLine);
            }

            string litOrigProc = string.Empty,
                   strLitAutorizaSefaz = string.Empty,
                   strlitSefaz = string.Empty;

            // tpEmis 1, 3, 6 and 7 get both description texts, and only 6 and 7 also get an
            // IDE_LITTPEMIS text. In the else branch, 4 gets all three texts, 2 and 5 get
            // IDE_LITTPEMIS and DESC_CAMPO2 only, and any other value leaves all three empty.
            if (_nfeData.ide.tpEmis == "1" ||
                _nfeData.ide.tpEmis == "3" ||
                _nfeData.ide.tpEmis == "6" ||
                _nfeData.ide.tpEmis == "7")
            {
                strLitAutorizaSefaz = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora";
                strlitSefaz = "PROTOCOLO DE AUTORIZAÇÃO DE USO";

                string motivo = string.Empty;
                // motivo is xJust plus the dhCont date read in pt-BR order, or the current time
                // when dhCont is blank. The date prints as Day/Month/Year without padding, so day
                // 3 of month 7 gives "3/7/", followed by ToLongTimeString in the current culture.
                // Any exception leaves motivo empty, which drops the suffix.
                try
                {
                    DateTime dhcont = (!string.IsNullOrWhiteSpace(_nfeData.ide.dhCont) ?
                                      DateTime.Parse(_nfeData.ide.dhCont, new System.Globalization.CultureInfo("pt-BR", false)) : DateTime.Now);
                    motivo = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}",
                                          _nfeData.ide.xJust,
                                          dhcont.Day,
                                          dhcont.Month,
                                          dhcont.Year,
                                          dhcont.ToLongTimeString());
                }
                catch
                {
                    motivo = string.Empty;
                }

                switch (_nfeData.ide.tpEmis)
                {
                    case "6":
                        litOrigProc = "DANFE impresso em contingencia - SVC AN";
                        if (!string.IsNullOrEmpty(motivo))
                        {
                            litOrigProc = litOrigProc + motivo;
                        }
                        break;
                    case "7":
                        litOrigProc = "DANFE impresso em contingencia - SVC RS";
                        if (!string.IsNullOrEmpty(motivo))
                        {
                            litOrigProc = litOrigProc + motivo;
                        }
                        break;


                }
            }
            else
            {
                // This is the same motivo text, built again for the remaining emission types; only
                // 4, 2 and 5 append it.
                string motivo = string.Empty;
                try
                {
                    DateTime dhcont = (!string.IsNullOrWhiteSpace(_nfeData.ide.dhCont) ?
                                       DateTime.Parse(_nfeData.ide.dhCont, new System.Globalization.CultureInfo("pt-BR", false)) : DateTime.Now);
                    motivo = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}",
                                          _nfeData.ide.xJust,
                                          dhcont.Day,
                                          dhcont.Month,
                                          dhcont.Year,
                                          dhcont.ToLongTimeString());
                }
                catch 
                {
                    motivo = string.Empty;
                }

                switch (_nfeData.ide.tpEmis)
                {
                    case "4":
                        litOrigProc = "DANFE impresso em contingencia - EPEC";
                        strLitAutorizaSefaz = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora";
                        strlitSefaz = "NÚMERO DE REGISTRO EPEC";
                        if (!string.IsNullOrEmpty(motivo))
                        {
                            litOrigProc = litOrigProc + motivo;
                        }
                        break;
                    case "5":
                    case "2":
                        litOrigProc = "DANFE em contingencia, impresso em decorrencia de problemas tecnicos";
                        if (!string.IsNullOrEmpty(motivo))
                        {
                            litOrigProc = litOrigProc + motivo;
                        }

                        strlitSefaz = "DADOS DA NF-E";
                        break;

                }
            }

            // IDE_LITTPEMIS and DESC_CAMPO2 are always written, even when empty, while DESC_CAMPO1
            // is written only when a text was chosen.
            GetRegisterValue(sb, "IDE_LITTPEMIS", litOrigProc, -1);

            if (!string.IsNullOrEmpty(strLitAutorizaSefaz))
            {
                GetRegisterValue(sb, "DESC_CAMPO1", strLitAutorizaSefaz, -1);
            }

            GetRegisterValue(sb, "DESC_CAMPO2", strlitSefaz, -1);

            // PutContingencyBarCode returns at once for an empty literal, so with these exclusions
            // only tpEmis 2 and 5 actually produce its barcode.
            if (_nfeData.ide.tpEmis != "4" &&
                _nfeData.ide.tpEmis != "6" &&
                _nfeData.ide.tpEmis != "7")
            {
                PutContingencyBarCode(sb, litOrigProc);
            }

            // The Id must be three leading characters followed by at least 44 more, because the
            // mask reads offsets 3 through 46; a shorter Id throws ArgumentOutOfRangeException.
            // The key is typed CB_128A when it holds any letter, otherwise CB_128C.
            var chNFe = nfeId.Substring(3);
            string datatype = Array.Exists(chNFe.ToCharArray(), char.IsLetter) ? "CB_128A" : "CB_128C";

            // The 44 characters after the prefix are grouped in eleven blocks of four joined by
            // spaces, so the output looks like "1234 5678 ...".
            nfeId = nfeId.Substring(3, nfeId.Length - 3);
            string mascara = nfeId.Substring(0, 4);
            mascara = mascara + " " + nfeId.Substring(4, 4);
            mascara = mascara + " " + nfeId.Substring(8, 4);
            mascara = mascara + " " + nfeId.Substring(12, 4);
            mascara = mascara + " " + nfeId.Substring(16, 4);
            mascara = mascara + " " + nfeId.Substring(20, 4);
            mascara = mascara + " " + nfeId.Substring(24, 4);
            mascara = mascara + " " + nfeId.Substring(28, 4);
            mascara = mascara + " " + nfeId.Substring(32, 4);
            mascara = mascara + " " + nfeId.Substring(36, 4);
            mascara = mascara + " " + nfeId.Substring(40, 4);

            GetRegisterValue(sb, "IDE_REFNFEMASK", mascara, -1);

            // Written directly because this register also carries a datatype element with the
            // barcode type chosen above.
            sb.Append("<register><attribute>");
            sb.Append("IDE_REFNFECB");
            sb.Append("</attribute><value>");
            sb.Append(chNFe);
            sb.Append("</value><datatype>");
            sb.Append(datatype);
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // The raw nProt always goes to IDE_NPROTCOLD, while IDE_NPROT keeps it only for tpEmis
            // 1, 3, 6 or 7 and is written empty otherwise.
            string valor = xmlNFe.FindChild("ide").FindChild("nProt").ValueOrDefault();

            GetRegisterValue(sb, "IDE_NPROTCOLD", valor, -1);

            if (!_nfeData.ide.tpEmis.IsIn(new string[] { "1", "3", "6", "7" }))
            {
                valor = string.Empty;
            }
            GetRegisterValue(sb, "IDE_NPROT", valor, -1);

            // Each of these optional ide values is written only when the child exists with
            // non-empty text.
            if (!string.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("nRegDPEC").ValueOrDefault()))
            {
                GetRegisterValue(sb, "IDE_NREGDPEC", xmlNFe.FindChild("ide").FindChild("nRegDPEC").ValueOrDefault(), -1);
            }

            if (!string.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("nRegEPEC").ValueOrDefault()))
            {
                GetRegisterValue(sb, "IDE_NREGEPEC", xmlNFe.FindChild("ide").FindChild("nRegEPEC").ValueOrDefault(), -1);
            }

            if (!string.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("msgRePrint").ValueOrDefault()))
            {
                GetRegisterValue(sb, "MSG_REPRINT", xmlNFe.FindChild("ide").FindChild("msgRePrint").ValueOrDefault(), -1);
            }

            if (!string.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("descDocOriginal").ValueOrDefault()))
            {
                GetRegisterValue(sb, "DESC_DOC_ORIGINAL", xmlNFe.FindChild("ide").FindChild("descDocOriginal").ValueOrDefault(), -1);
            }

            if (!string.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("detCount").ValueOrDefault()))
            {
                GetRegisterValue(sb, "DET_COUNT", xmlNFe.FindChild("ide").FindChild("detCount").ValueOrDefault(), -1);
            }

            // The protocol message is only registered for tpEmis "1", and it is split into
            // numbered parts.
            if (!string.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("xMsg").ValueOrDefault()) && _nfeData.ide.tpEmis == "1")
            {
                this.GetRegisterValueMessageSefaz(sb, xmlNFe.FindChild("ide").FindChild("xMsg").ValueOrDefault());
            }
        }

        /// <summary>
        /// Splits on '|' and writes each trimmed part under its own numbered name with index -1, so
        /// "A | B" yields INFPROT_XMSG.0 = "A" and INFPROT_XMSG.1 = "B". Empty parts are still
        /// written.
        /// </summary>
        public void GetRegisterValueMessageSefaz(StringBuilder sb, string messageValue)
        {
            string[] messageSplit;
            messageSplit = messageValue.Split('|');

            for(int i = 0; i < messageSplit.Length; i++)
            {
                this.GetRegisterValue(sb, $"INFPROT_XMSG.{i}", messageSplit[i].Trim(), -1);
            }
        }

        /// <summary>
        /// The barcode is ide.cUF, ide.tpEmis, the recipient CPF (CNPJ when CPF is empty) cleaned
        /// and zero-padded to 14, and vNF cleaned and padded to 14. After those come two ICMS
        /// flags, the first two characters of dhEmi, and a CalcVerifyDigit result over everything
        /// before it.
        /// </summary>
        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            if (string.IsNullOrEmpty(litTpEmis))
            {
                return;
            }
            var barCode = string.Empty;
            // Each flag is "2" when the cleaned total parses to zero and "1" otherwise. Cleaning
            // strips separators, so "0,00" becomes "000" and counts as zero, while "12,50" becomes
            // "1250".
            var ICMSP = Convert.ToDouble(ClearValue(_nfeData.total.ICMSTot.vICMS)) == 0 ? "2" : "1";
            var ICMSPST = Convert.ToDouble(ClearValue(_nfeData.total.ICMSTot.vST)) == 0 ? "2" : "1";
            var cpfCnpjDestin = string.IsNullOrEmpty(_nfeData.dest.CPF) ? _nfeData.dest.CNPJ : _nfeData.dest.CPF;
            
            barCode += _nfeData.ide.cUF;
            barCode += _nfeData.ide.tpEmis;
            // A missing recipient id pads to fourteen zeros, and a vNF of "1.234,56" becomes
            // "00000000123456".
            barCode += ClearValue(cpfCnpjDestin ?? string.Empty).PadLeft(14, '0');
            barCode += ClearValue(_nfeData.total.ICMSTot.vNF).PadLeft(14, '0');
            barCode += ICMSP;
            barCode += ICMSPST;
            barCode += _nfeData.ide.dhEmi.Substring(0, 2);
            barCode += this.CalcVerifyDigit(barCode);
            var datatypeBC = Array.Exists(barCode.ToCharArray(), char.IsLetter) ? "CB_128A" : "CB_128C";

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(barCode);
            sb.Append("</value><datatype>");
            sb.Append(datatypeBC);
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // The mask reads nine groups of four, so the barcode needs at least 36 characters. The
            // parts before the check digit add up to 35 when cUF has two characters and tpEmis
            // one.
            var mask = barCode.Substring(0, 4);
            mask = mask + " " + barCode.Substring(4, 4);
            mask = mask + " " + barCode.Substring(8, 4);
            mask = mask + " " + barCode.Substring(12, 4);
            mask = mask + " " + barCode.Substring(16, 4);
            mask = mask + " " + barCode.Substring(20, 4);
            mask = mask + " " + barCode.Substring(24, 4);
            mask = mask + " " + barCode.Substring(28, 4);
            mask = mask + " " + barCode.Substring(32, 4);

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(mask);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Removes '/', '.', '-' and ',' so formatted numbers become plain digit strings, turning
        /// "1.234,56" into "123456". A null value throws NullReferenceException.
        /// </summary>
        private string ClearValue(string value)
        {
            return value.Replace("/", "").Replace(".", "").Replace("-", "").Replace(",", "");
        }
        #endregion
    }
}
