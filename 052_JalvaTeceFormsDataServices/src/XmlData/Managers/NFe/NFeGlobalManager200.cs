/*
 * Turns an infNFe XML element into one flat text of register entries for a printed DANFE. Execute
 * builds a fresh NFeInfNFe200VO and hands it, with the infNFe element, to ProcessType. It then
 * writes the generic registers through ProcessGenerateType into a single StringBuilder and appends
 * seal lists, note references, contingency texts, the access-key mask and barcodes. The result is
 * stored in XmlGlobalData. The _nfeData and _isFilterJob fields carry state from Execute to the
 * private helpers and to HasBoleto, so Execute must run before those are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using JalvaTec.eForms.DataServices.XmlData.Engines.NFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ReaderObjects;
using JalvaTec.eForms.DataServices.XmlData.RepositoryAccess.XmlDataConfig.DataAccess;
using JalvaTec.eForms.DataServices.XmlData.RepositoryAccess.XmlDataConfig.DataAccessInterface;
using JalvaTec.Framework.ExceptionHandling;
using JalvaTec.Framework.Logging;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe
{
    public class NFeGlobalManager200 : NFeAbstractManager200
    {
        /// <summary>
        /// Set by each Execute call; when true, GetSpecialRegisters appends an ISFILTERJOB
        /// register.
        /// </summary>
        private bool _isFilterJob = false;
        /// <summary>
        /// Null until Execute finishes; afterwards it holds the full register text of the latest
        /// run.
        /// </summary>
        private string _xmlGlobalData;
        /// <summary>
        /// Replaced by a new object on every Execute; HasBoleto and the helpers dereference it, so
        /// they throw NullReferenceException before the first Execute.
        /// </summary>
        private NFeInfNFe200VO _nfeData;

        /// <summary>
        /// These three overrides give the base class fixed tables from NFe200Mapper, so every
        /// instance uses the same tables.
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes
        {
            get
            {
                return NFe200Mapper.GlobalManagerArrayListTypes;
            }
        }

        public override IDictionary<string, string> Attributes
        {
            get
            {
                return NFe200Mapper.GlobalManagerAttributes;
            }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get
            {
                return NFe200Mapper.CodeFields;
            }
        }

        public string XmlGlobalData
        {
            get { return _xmlGlobalData; }
            set { _xmlGlobalData = value; }
        }

        public NFeInfNFe200VO NfeData
        {
            get { return _nfeData; }
            set { _nfeData = value; }
        }

        public NFeGlobalManager200(ConversionEngineNFe200 engine)
            : base(engine)
		{
        }

        /// <summary>
        /// Each call resets the filter flag and the data object, so output from an earlier call is
        /// replaced, not merged.
        /// </summary>
        public virtual void Execute(XDocument xDoc, bool isFilterJob)
        {
            _isFilterJob = isFilterJob;

            _nfeData = new NFeInfNFe200VO();

            // The element found here is reused later, for the Id attribute and for the nRegEPEC
            // text search.
            var infNFe = xDoc.FindElement("infNFe", true);

            ProcessType(_nfeData.GetType(), "infNFe", _nfeData, infNFe);

            // Copies the protocol number before the next step may blank nProt, so the value stays
            // available under nProtCold.
            _nfeData.ide.nProtCold = _nfeData.ide.nProt;

			// For any tpEmis other than 1, 3, 6 or 7, the generated registers carry an empty
			// nProt; only nProtCold still holds the read value.
			if (_nfeData.ide.tpEmis != "1" && _nfeData.ide.tpEmis != "3" && _nfeData.ide.tpEmis != "6" && _nfeData.ide.tpEmis != "7")
			{

				_nfeData.ide.nProt = "";
			}

			var sb = new StringBuilder();

            // The generic registers are written first, and the special registers below are
            // appended after them in the same builder.
            ProcessGenerateType(_nfeData.GetType(), string.Empty, "infNfe", _nfeData, sb, -1, -1);

            MakeSpecialDefinitions(sb);

            GetSpecialRegisters(sb, infNFe);

            _xmlGlobalData = sb.ToString();
        }

        private void MakeSpecialDefinitions(StringBuilder sb)
        {
            var volNlacres = new StringBuilder();

            var volumes = new ArrayList();

            // When transp is null the list stays empty and no seal register is written.
            if (_nfeData.transp != null)
                volumes = _nfeData.transp.vol;

            for (int i = 0; i < volumes.Count; i++)
            {
                var cVol = (NFeVolume200VO)volumes[i];
                // Clears the reused builder so that each volume starts with only its own seals.
                volNlacres.Length = 0;
                for (int j = 0; j < cVol.lacres.Count; j++)
                {
                    if (j > 0)
                    {
                        volNlacres.Append(" - ");
                    }
                    var lacre = (NFeLacre200VO)cVol.lacres[j];

                    volNlacres.Append(lacre.nLacre);
                }
                // Example: seals A1 and B2 on the volume at index 1 give TRANSP_VOL_NLACRE "A1 -
                // B2" at index 1. A volume without seals writes nothing, so the indexes can have
                // gaps.
                if (volNlacres.Length > 0)
                {
                    GetRegisterValue(sb, "TRANSP_VOL_NLACRE", volNlacres.ToString(), i);
                }
            }
        }

        public bool HasBoleto()
        {
            // True only when cobr exists and holds at least one dup entry.
            return _nfeData.cobr != null && _nfeData.cobr.dup.Count > 0;
        }

        private void GetSpecialRegisters(StringBuilder sb, XElement xmlNFe)
        {
            var nfeCode = xmlNFe.FindAttribute("Id").ValueOrDefault();
            // Counts NFref entries by position. It grows for every entry, even one that matches no
            // branch, so each register index follows list order.
            var refNFeIndex = 0;

            //Definições específicas
            GetRegisterValue(sb, "IDE_ID", nfeCode, -1);

            foreach (NFRef200VO noteFiscalReferenced in _nfeData.ide.NFref)
            {
                // The branches are tried in order, so an entry with refNFe set never reaches the
                // refNF, refNFP, refCTe or refECF branches.
                if (!string.IsNullOrEmpty(noteFiscalReferenced.refNFe))
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFNFE", noteFiscalReferenced.refNFe, refNFeIndex);
                }
                else if (noteFiscalReferenced.refNF != null)
                {
                    // Joins the refNF parts without separators, then appends cNF and cDV taken
                    // from this note's own ide.
                    var refNFe = noteFiscalReferenced.refNF.cUF +
                                 noteFiscalReferenced.refNF.AAMM +
                                 noteFiscalReferenced.refNF.CNPJ +
                                 noteFiscalReferenced.refNF.mod +
                                 noteFiscalReferenced.refNF.serie +
                                 noteFiscalReferenced.refNF.nNF +
                                 _nfeData.ide.cNF +
									 _nfeData.ide.cDV;

                    GetRegisterValue(sb, "IDE_REFNFE", refNFe, refNFeIndex);
                }
                else if (noteFiscalReferenced.refNFP != null)
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_CUF", noteFiscalReferenced.refNFP.cUF, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_AAMM", noteFiscalReferenced.refNFP.AAMM, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_CNPJ", noteFiscalReferenced.refNFP.CNPJ, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_CPF", noteFiscalReferenced.refNFP.CPF, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_IE", noteFiscalReferenced.refNFP.IE, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_MOD", noteFiscalReferenced.refNFP.mod, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_SERIE", noteFiscalReferenced.refNFP.serie, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFNFP_NNF", noteFiscalReferenced.refNFP.nNF, refNFeIndex);
                }
                else if (!string.IsNullOrEmpty(noteFiscalReferenced.refCTe))
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFCTE", noteFiscalReferenced.refCTe, refNFeIndex);
                }
                else if (noteFiscalReferenced.refECF != null)
                {
                    GetRegisterValue(sb, "IDE_NFREF_REFECF_MOD", noteFiscalReferenced.refECF.mod, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFECF_NECF", noteFiscalReferenced.refECF.nECF, refNFeIndex);
                    GetRegisterValue(sb, "IDE_NFREF_REFECF_NCOO", noteFiscalReferenced.refECF.nCOO, refNFeIndex);
                }

                refNFeIndex++;
            }

            if (_isFilterJob)
            {
                // Written directly rather than through GetRegisterValue;
                // StringBuilder.Append(bool) writes the text True.
                sb.Append("<register><attribute>");
                sb.Append("ISFILTERJOB");
                sb.Append("</attribute><value>");
                sb.Append(true);
                sb.Append("</value></register>");
                sb.Append(Environment.NewLine);
            }

            //Case é Contingencia FSDA, DPEC ou EPEC
            var fsdaCode = string.Empty;
            var bottomCaption = string.Empty;
            var caption = string.Empty;

            // tpEmis 1, 3, 6 and 7 share the authorization captions. Only 6 and 7 set fsdaCode, so
            // for 1 and 3 IDE_LITTPEMIS is written empty.
            if (_nfeData.ide.tpEmis == "1" || _nfeData.ide.tpEmis == "3" || _nfeData.ide.tpEmis == "6" || _nfeData.ide.tpEmis == "7")
            {
                bottomCaption = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora";
                caption = "PROTOCOLO DE AUTORIZAÇÃO DE USO";
                var contingencyJustification = string.Empty;

                try
                {
                    // dhCont is parsed with pt-BR culture rules, and a blank dhCont falls back to
                    // the current time. Any parse failure empties the whole justification suffix.
                    var date = !string.IsNullOrWhiteSpace(_nfeData.ide.dhCont)
                        ? DateTime.Parse(_nfeData.ide.dhCont, new CultureInfo("pt-BR", false))
                        : DateTime.Now;
                    contingencyJustification = $" - Motivo: {_nfeData.ide.xJust} em {date.Day}/{date.Month}/{date.Year} às {date.ToLongTimeString()}";
                }
                catch
                {
                    contingencyJustification = string.Empty;
                }

                switch (_nfeData.ide.tpEmis)
                {
                    case "6":
                        fsdaCode = "DANFE impresso em contingência - SVC AN";
                        if (!string.IsNullOrEmpty(contingencyJustification))
                        {
                            fsdaCode += contingencyJustification;
                        }
                        break;
                    case "7":
                        fsdaCode = "DANFE impresso em contingência - SVC RS";
                        if (!string.IsNullOrEmpty(contingencyJustification))
                        {
                            fsdaCode += contingencyJustification;
                        }
                        break;
                }
            }
            else
            {
                string motivoContingencia = string.Empty;

                try
                {
                    // Slices dhCont by position: year from characters 0 to 3, month from 5 and 6,
                    // day from 8 and 9, and time from 11 onward. A null or too-short value throws,
                    // and the suffix becomes empty.
                    motivoContingencia = $" - Motivo: {_nfeData.ide.xJust} em {_nfeData.ide.dhCont.Substring(8, 2)}/{_nfeData.ide.dhCont.Substring(5, 2)}/{_nfeData.ide.dhCont.Substring(0, 4)} às {_nfeData.ide.dhCont.Substring(11)}";
                }
                catch
                {
                    motivoContingencia = string.Empty;
                }

                // tpEmis values other than 2, 4 and 5 leave fsdaCode and caption empty in this
                // branch.
                switch (_nfeData.ide.tpEmis)
                {
                    case "5":
                    case "2":
                        fsdaCode = "DANFE em contingência, impresso em decorrência de problemas técnicos";
                        if (!string.IsNullOrEmpty(motivoContingencia))
                        {
                            fsdaCode += motivoContingencia;
                        }
                        caption = "DADOS DA NF-E";
                        break;

                    case "4":
                        {
                            // Searches the serialized infNFe element, tags and values alike, for
                            // the text nRegEPEC to choose the EPEC wording over the DPEC wording.
                            if (xmlNFe.ToString().Contains("nRegEPEC"))
                            {
                                fsdaCode = "DANFE impresso em contingência - EPEC";
                                if (!string.IsNullOrEmpty(motivoContingencia))
                                {
                                    fsdaCode += motivoContingencia;
                                }
                                bottomCaption = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora";
                                caption = "NÚMERO DE REGISTRO EPEC";
                            }
                            else
                            {
                                fsdaCode =
                                    "DANFE impresso em contingência - DPEC regularmente recebida pela Receita Federal do Brasil";
                                if (!string.IsNullOrEmpty(motivoContingencia))
                                {
                                    fsdaCode += motivoContingencia;
                                }
                                bottomCaption = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora";
                                caption = "NÚMERO DE REGISTRO DPEC";
                            }
                            break;
                        }
                }
            }

            GetRegisterValue(sb, "IDE_LITTPEMIS", fsdaCode, -1);

            // DESC_CAMPO1 is skipped when empty, while DESC_CAMPO2 below is always written, even
            // when empty.
            if (!string.IsNullOrEmpty(bottomCaption))
            {
                GetRegisterValue(sb, "DESC_CAMPO1", bottomCaption, -1);
            }

            GetRegisterValue(sb, "DESC_CAMPO2", caption, -1);

            // Together with the empty-text return in PutContingencyBarCode, this means only tpEmis
            // 2 and 5 produce a contingency barcode.
            if (_nfeData.ide.tpEmis != "4" && _nfeData.ide.tpEmis != "6" && _nfeData.ide.tpEmis != "7")
            {
                PutContingencyBarCode(sb, fsdaCode);
            }

            // Drops the first three characters of the Id. The remainder must have at least 44
            // characters, or the Substring calls below throw.
            var barcode = nfeCode.Substring(3);
            nfeCode = nfeCode.Substring(3, nfeCode.Length - 3);
            // Splits characters 0 to 43 into eleven blocks of four separated by spaces, for
            // example "dddd dddd … dddd".
            var mask = nfeCode.Substring(0, 4);

            mask = mask + " " + nfeCode.Substring(4, 4);
            mask = mask + " " + nfeCode.Substring(8, 4);
            mask = mask + " " + nfeCode.Substring(12, 4);
            mask = mask + " " + nfeCode.Substring(16, 4);
            mask = mask + " " + nfeCode.Substring(20, 4);
            mask = mask + " " + nfeCode.Substring(24, 4);
            mask = mask + " " + nfeCode.Substring(28, 4);
            mask = mask + " " + nfeCode.Substring(32, 4);
            mask = mask + " " + nfeCode.Substring(36, 4);
            mask = mask + " " + nfeCode.Substring(40, 4);

            GetRegisterValue(sb, "IDE_REFNFEMASK", mask, -1);

            // The unmasked key is written with datatype CB_128C so it is rendered as a barcode.
            sb.Append("<register><attribute>");
            sb.Append("IDE_REFNFECB");
            sb.Append("</attribute><value>");
            sb.Append(barcode);
            sb.Append("</value><datatype>CB_128C");
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);
        }

        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            // An empty contingency text means no contingency barcode and no mask register are
            // written.
            if (string.IsNullOrEmpty(litTpEmis)) return;

            var codeBar = string.Empty;
            // Each flag is 2 when the stripped total parses to zero and 1 otherwise; for example,
            // "0.00" becomes "000" and gives 2.
            var icmsp = Convert.ToDouble(ClearValue(_nfeData.total.ICMSTot.vICMS)) == 0 ? "2" : "1";
            var st = Convert.ToDouble(ClearValue(_nfeData.total.ICMSTot.vST)) == 0 ? "2" : "1";

            // Uses the recipient's CPF when present, otherwise the CNPJ.
            var customer = string.IsNullOrEmpty(_nfeData.dest.CPF) ? _nfeData.dest.CNPJ : _nfeData.dest.CPF;

            // Field order is cUF, tpEmis, then customer id and vNF, each left-padded with zeros to
            // 14 characters. The two flags and the first two characters of dEmi follow, and a
            // check digit goes last.
            codeBar += _nfeData.ide.cUF;
            codeBar += _nfeData.ide.tpEmis;
            codeBar += ClearValue(customer).PadLeft(14, '0');
            codeBar += ClearValue(_nfeData.total.ICMSTot.vNF).PadLeft(14, '0');
            codeBar += icmsp;
            codeBar += st;
            codeBar += _nfeData.ide.dEmi.Substring(0, 2);
            // The check digit is computed over every character built so far.
            codeBar += CalcVerifyDigit(codeBar);

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(codeBar);
            sb.Append("</value><datatype>CB_128C");
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // Nine blocks of four read 36 characters, so the finished code must be at least that
            // long or Substring throws.
            var mask = codeBar.Substring(0, 4);
            mask = mask + " " + codeBar.Substring(4, 4);
            mask = mask + " " + codeBar.Substring(8, 4);
            mask = mask + " " + codeBar.Substring(12, 4);
            mask = mask + " " + codeBar.Substring(16, 4);
            mask = mask + " " + codeBar.Substring(20, 4);
            mask = mask + " " + codeBar.Substring(24, 4);
            mask = mask + " " + codeBar.Substring(28, 4);
            mask = mask + " " + codeBar.Substring(32, 4);

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(mask);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }

        private string ClearValue(string value)
        {
            // Removes slashes, dots, hyphens and commas; for example, "1.234,56" becomes "123456".
            // A null value throws.
            return value.Replace("/", "").Replace(".", "").Replace("-", "").Replace(",", "");
        }

        private string CalcVerifyDigit(string codeBar)
        {
            // Weighted modulo-11 check digit: each character is read as a digit and multiplied by
            // the weight at the same position.
            var mask = new[]
            {
                4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2,
                9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7,
                6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2
            };
            //CódBarras=CUF+tpEmis+CNPJ+vNF+ICMSp+ICMSst+DDDVerifAuto
            int sum = 0, mult = 0;
            // Every character must be a digit, or Convert.ToInt32 throws. The input may have at
            // most 35 characters, the length of the weight table.
            for (var i = 0; i < codeBar.Length; i++)
            {
                mult = Convert.ToInt32(codeBar[i].ToString()) * mask[i];
                sum = sum + mult;
            }
            // Example: a sum of 101 leaves remainder 2 and gives digit 9, while remainders 0 and 1
            // give digit 0.
            var module = sum % 11;
            int dv;

            if (module > 1)
                dv = 11 - module;
            else
                dv = 0;
            return Convert.ToString(dv);
        }
    }
}
