/*
 * Turns an NF-e XML document into a flat register string. Execute finds the infNFe element and has
 * ProcessType load it into a new NFeInfNFe310VO. It then rewrites the TPPag of the cobr
 * installments and serializes the object into a StringBuilder with ProcessGenerateType.
 * MakeSpecialDefinitions and GetSpecialRegisters append more register elements built from the
 * object and the raw element: seal lists, note references, emission-type texts, the masked key,
 * barcodes and protocol numbers. The fields set by Execute are state that HasBoleto and the
 * private helpers read, so Execute must run first on each instance.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310;
using JalvaTec.eForms.DataServices.XmlData.Engines.NFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe
{
    /// <summary>
    /// Classe de negócio para gerenciador de dados
    /// específicos da NF-e enviados para geração de xml
    /// </summary>
    public class NFeGlobalManager310 : NFeAbstractManager310
    {
        #region Fields

        /// <summary>
        /// Holds the flag from the latest Execute call; GetSpecialRegisters reads it to decide
        /// whether to append the ISFILTERJOB register.
        /// </summary>
        bool _isFilterJob = false;
        /// <summary>
        /// Output of Execute, overwritten on each call; it stays null until Execute has completed
        /// once.
        /// </summary>
        private string _xmlGlobalData;
        /// <summary>
        /// Rebuilt on every Execute call and read by every other method here; before the first call
        /// it is null, so HasBoleto and the helpers would throw NullReferenceException.
        /// </summary>
        private NFeInfNFe310VO _nfeData;

        #endregion

        #region Properties

        /// <summary>
        /// Identifica as propriedades e respectivos tipos de lista de um elemento XML
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes
        {
            get
            {
                // The override hands back NFe310Mapper's global-manager table directly rather than
                // building one per instance.
                return NFe310Mapper.GlobalManagerArrayListTypes;
            }
        }

        /// <summary>
        /// Identifica as propriedades e sua representação em tags XML 
        /// </summary>
        public override IDictionary<string, string> Attributes
        {
            get
            {
                return NFe310Mapper.GlobalManagerAttributes;
            }
        }

        /// <summary>
        /// Passa a identificar os campos que representam objetos com domínios pré-definidos
        /// na aplicação XML para cliente e morta a conversão para atributo de leitura para que seja iniciada a conversão
        /// </summary>
        public override IDictionary<string, Hashtable> CodeFields
        {
            get
            {
                return NFe310Mapper.CodeFields;
            }
        }

        /// <summary>
        /// XML na forma de texto como output do processo de conversão
        /// </summary>
        public string XmlGlobalData
        {
            get
            {
                return _xmlGlobalData;
            }
            set
            {
                _xmlGlobalData = value;
            }
        }

        /// <summary>
        /// Objeto de dados a ser convertido em XML que conterá as notas a serem trafegadas no solicitar
        /// </summary>
        public NFeInfNFe310VO NfeData
        {
            get
            {
                return _nfeData;
            }
            set
            {
                _nfeData = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Construtor de classe
        /// </summary>
        /// <param name="engine">Mecanismo de conversão</param>
        public NFeGlobalManager310(ConversionEngineNFe310 engine)
            : base(engine)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Método para iniciar o processo de conversão de xml em dados
        /// </summary>
        /// <param name="xDoc">Documento XML a ser convertido</param>
        /// <param name="isFilterJob">É filtro de job?</param>
        public virtual void Execute(XDocument xDoc, bool isFilterJob)
        {
            // Stored first so that GetSpecialRegisters, which runs at the end of this same call,
            // sees the flag for this document.
            _isFilterJob = isFilterJob;
            // A fresh object per call keeps data from an earlier document out of this one.
            this._nfeData = new NFeInfNFe310VO();
            // The element returned here is used twice: to load the object, and later by
            // GetSpecialRegisters for raw values such as the Id attribute and ide children.
            XElement xmlNFe = xDoc.FindElement("infNFe", true);

            // ProcessType receives the object's runtime type, the tag name, the object and the
            // element; the steps below read cobr and ide from _nfeData afterwards, so they depend
            // on this call filling it.
            ProcessType(_nfeData.GetType(), "infNFe", _nfeData, xmlNFe);

            // With exactly one installment, TPPag becomes "À Vista" when its due date falls on the
            // same calendar day as dhEmi, and otherwise holds the due date text. With several
            // installments, each TPPag is just its dVenc. When cobr is null nothing changes.
            if (this._nfeData.cobr != null && this._nfeData.cobr.dup.Count == 1)
            {
                NFeDuplicata310VO dupObj = this._nfeData.cobr.dup[0] as NFeDuplicata310VO;
                if (!string.IsNullOrWhiteSpace(dupObj.dVenc))
                {
                    // Both texts are parsed with pt-BR culture and Convert.ToDateTime throws on
                    // text it cannot parse. Only the Date parts are compared, so the time of day
                    // in dhEmi does not matter.
                    if (Convert.ToDateTime(dupObj.dVenc, CultureInfo.GetCultureInfo("pt-BR")).Date == Convert.ToDateTime(this._nfeData.ide.dhEmi, CultureInfo.GetCultureInfo("pt-BR")).Date)
                        dupObj.TPPag = "À Vista";
                    else
                        dupObj.TPPag = dupObj.dVenc;
                }
                else
                {
                    // A blank due date is copied as is, so TPPag ends up blank too.
                    dupObj.TPPag = dupObj.dVenc;
                }

                this._nfeData.cobr.dup[0] = dupObj;
            }
            else if (this._nfeData.cobr != null && this._nfeData.cobr.dup.Count > 1)
            {
                // There is no same-day check here: even an installment due on the emission day
                // keeps its date text.
                for (int i = 0; i < this._nfeData.cobr.dup.Count; i++)
                {
                    NFeDuplicata310VO dupObj = this._nfeData.cobr.dup[i] as NFeDuplicata310VO;
                    dupObj.TPPag = dupObj.dVenc;
                    this._nfeData.cobr.dup[i] = dupObj;
                }
            }

            // The serialized object and all special registers go into this one builder, in this
            // order: object serialization, seal lists, then the projections.
            StringBuilder sb = new StringBuilder();
            ProcessGenerateType(_nfeData.GetType(), string.Empty, "infNfe", this._nfeData, sb, -1, -1);

            MakeSpecialDefinitions(sb);
            GetSpecialRegisters(sb, xmlNFe);

            // Assigned only at the end, so an exception anywhere above leaves the value from the
            // previous call in place.
            _xmlGlobalData = sb.ToString();
        }

        /// <summary>
        /// Realiza as definições de registros especiais. Ex.: Projeção de dados pra banco de dados
        /// </summary>
        /// <param name="sb">Objeto de construção de string pra gerar o XML</param>
        private void MakeSpecialDefinitions(StringBuilder sb)
        {
            // For each transport volume, the seal numbers are joined with " - " and written as
            // TRANSP_VOL_NLACRE, indexed by the volume's position. For example, seals "A1" and
            // "B2" on volume 0 give "A1 - B2" at index 0.
            StringBuilder nLacreSb = new StringBuilder();
            ArrayList volArr = new ArrayList();
            // Without transp the list stays empty and no seal register is written.
            if (this._nfeData.transp != null)
            {
                volArr = this._nfeData.transp.vol;
            }
            for (int i = 0; i < volArr.Count; i++)
            {
                NFeVolume310VO vol = (NFeVolume310VO)volArr[i];
                // Clears the builder so each volume starts without the previous volume's seals.
                nLacreSb.Length = 0;
                for (int k = 0; k < vol.lacres.Count; k++)
                {
                    if (k > 0)
                    {
                        nLacreSb.Append(" - ");
                    }
                    NFeLacre310VO lacreObj = (NFeLacre310VO)vol.lacres[k];
                    nLacreSb.Append(lacreObj.nLacre);
                }
                // A volume with no seals writes nothing, so the indices written can skip numbers:
                // seals only on volume 1 yield a single register at index 1.
                if (nLacreSb.Length > 0)
                {
                    this.GetRegisterValue(sb, "TRANSP_VOL_NLACRE", nLacreSb.ToString(),i);
                }
            }
        }

        /// <summary>
        /// Método que indica se existem dados de boleto na Nota Fiscal
        /// </summary>
        /// <returns></returns>
        public bool HasBoleto()
        {
            // True when cobr holds at least one installment; it relies on Execute having set
            // _nfeData.
            return (this._nfeData.cobr != null
                && this._nfeData.cobr.dup.Count > 0);
        }
        #endregion

        #region Projections

        /// <summary>
        /// Obtém registros especiais com valores projetados separadamente para agilizar acesso futuro
        /// </summary>
        /// <remarks>Método utilizado para facilitar a busca da NF-e em processos futuros (no FormX)</remarks>
        /// <param name="sb">String de controle do XML</param>
        /// <param name="xmlNFe">Elemento de NF-e</param>
        private void GetSpecialRegisters(StringBuilder sb, XElement xmlNFe)
        {
            // The Id attribute of the infNFe element is written raw as IDE_ID. Later, without its
            // first three characters, it is reused for the masked key and the key barcode.
            string nfeId = xmlNFe.FindAttribute("Id").ValueOrDefault();
            // One index is shared by all reference registers. It advances for every NFref entry,
            // even one that matches none of the branches, so each register's index equals the
            // entry's position in the list.
            int registerCount = 0;

            this.GetRegisterValue(sb, "IDE_ID", nfeId);

            foreach (NFRef310VO nfRef in _nfeData.ide.NFref)
            {
                // Branches are tried in this order and only the first match is written, so an
                // entry with both refNFe and refNF set produces only IDE_NFREF_REFNFE.
                if (!string.IsNullOrEmpty(nfRef.refNFe))
                {
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFE", nfRef.refNFe, registerCount);
                }
                else if (nfRef.refNF != null)
                {
                    // The referenced note's fields are concatenated without separators, followed
                    // by cNF and cDV of the current note rather than the referenced one, and
                    // written under IDE_REFNFE.
                    string refNFKey = (nfRef.refNF.cUF +
                    nfRef.refNF.AAMM +
                    nfRef.refNF.CNPJ +
                    nfRef.refNF.mod +
                    nfRef.refNF.serie +
                    nfRef.refNF.nNF +
                    _nfeData.ide.cNF +
                    _nfeData.ide.cDV).ToString();
                    this.GetRegisterValue(sb, "IDE_REFNFE", refNFKey, registerCount);
                }
                else if (nfRef.refNFP != null)
                {
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFP_CUF", nfRef.refNFP.cUF, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFP_AAMM", nfRef.refNFP.AAMM, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFP_CNPJ", nfRef.refNFP.CNPJ, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFP_CPF", nfRef.refNFP.CPF, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFP_IE", nfRef.refNFP.IE, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFP_MOD", nfRef.refNFP.mod, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFP_SERIE", nfRef.refNFP.serie, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFNFP_NNF", nfRef.refNFP.nNF, registerCount);
                }
                else if (!string.IsNullOrEmpty(nfRef.refCTe))
                {
                    this.GetRegisterValue(sb, "IDE_NFREF_REFCTE", nfRef.refCTe, registerCount);
                }
                else if (nfRef.refECF != null)
                {
                    this.GetRegisterValue(sb, "IDE_NFREF_REFECF_MOD", nfRef.refECF.mod, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFECF_NECF", nfRef.refECF.nECF, registerCount);
                    this.GetRegisterValue(sb, "IDE_NFREF_REFECF_NCOO", nfRef.refECF.nCOO, registerCount);
                }
                registerCount++;
            }

            // Written by hand instead of through GetRegisterValue; appending the bool gives the
            // text "True".
            if (_isFilterJob)
            {
                sb.Append("<register><attribute>");
                sb.Append("ISFILTERJOB");
                sb.Append("</attribute><value>");
                sb.Append(true);
                sb.Append("</value></register>");
                sb.Append(Environment.NewLine);
            }

            string litTpEmis = string.Empty;
            string noteTitle = string.Empty;
            string titleValue = string.Empty;
            string motivo = string.Empty;

            // Emission types 1, 3, 6 and 7 get the authenticity note and the
            // authorization-protocol title. Of these, only 6 and 7 set a contingency text, so for
            // 1 and 3 litTpEmis stays empty.
            if (this._nfeData.ide.tpEmis == "1" || this._nfeData.ide.tpEmis == "3" || this._nfeData.ide.tpEmis == "6" || this._nfeData.ide.tpEmis == "7")
            {
                noteTitle = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora";
                titleValue = "PROTOCOLO DE AUTORIZAÇÃO DE USO";
                motivo = string.Empty;
                try
                {
                    // A blank dhCont falls back to the current time, and any parse or format error
                    // leaves motivo empty. Because the format always starts with " - Motivo:",
                    // motivo is empty only after such an error. Day and month are not zero-padded:
                    // day 3 of month 7 prints as "3/7".
                    DateTime dhCont = (!string.IsNullOrWhiteSpace(this._nfeData.ide.dhCont) ? DateTime.Parse(this._nfeData.ide.dhCont, new CultureInfo("pt-BR", false)) : DateTime.Now);
                    motivo = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}", this._nfeData.ide.xJust, dhCont.Day, dhCont.Month, dhCont.Year, dhCont.ToLongTimeString());
                }
                catch
                {
                    motivo = string.Empty;
                }

                // For example, tpEmis "6" with a successful parse gives "DANFE impresso em
                // contingencia - SVC AN - Motivo: ...".
                if (this._nfeData.ide.tpEmis == "6")
                {
                    litTpEmis = "DANFE impresso em contingencia - SVC AN";

                    if (!String.IsNullOrEmpty(motivo))
                        litTpEmis += motivo;
                }
                else if (this._nfeData.ide.tpEmis == "7")
                {
                    litTpEmis = "DANFE impresso em contingencia - SVC RS";

                    if (!String.IsNullOrEmpty(motivo))
                        litTpEmis += motivo;
                }
            }
            else
            {
                // The same motive text as above, built here for types outside 1, 3, 6 and 7.
                motivo = string.Empty;
                try
                {
                    DateTime dhCont = (!string.IsNullOrWhiteSpace(this._nfeData.ide.dhCont) ? DateTime.Parse(this._nfeData.ide.dhCont, new CultureInfo("pt-BR", false)) : DateTime.Now);
                    motivo = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}", this._nfeData.ide.xJust, dhCont.Day, dhCont.Month, dhCont.Year, dhCont.ToLongTimeString());
                }
                catch
                {
                    motivo = string.Empty;
                }

                switch (this._nfeData.ide.tpEmis)
                {
                    // Types 5 and 2 share one text and one title and set no noteTitle, so
                    // DESC_CAMPO1 is skipped for them.
                    case "5":
                    case "2":
                        litTpEmis = "DANFE em contingencia, impresso em decorrencia de problemas tecnicos";
                        if (!String.IsNullOrEmpty(motivo))
                            litTpEmis += motivo;

                        titleValue = "DADOS DA NF-E";
                        break;
                    case "4":
                        // Searches the whole serialized element, tags and text alike, for
                        // "nRegEPEC"; when it is absent the DPEC wording is used. Any tpEmis not
                        // listed leaves all three texts empty.
                        if (xmlNFe.ToString().Contains("nRegEPEC"))
                        {
                            litTpEmis = "DANFE impresso em contingencia - EPEC";
                            if (!String.IsNullOrEmpty(motivo))
                                litTpEmis += motivo;

                            noteTitle = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora";
                            titleValue = "NÚMERO DE REGISTRO EPEC";
                        }
                        else
                        {
                            litTpEmis = "DANFE impresso em contingencia - DPEC regularmente recebida pela Receita Federal do Brasil";
                            if (!String.IsNullOrEmpty(motivo))
                                litTpEmis += motivo;

                            noteTitle = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora";
                            titleValue = "NÚMERO DE REGISTRO DPEC";
                        }
                        break;
                    default:
                        break;
                }
            }

            // IDE_LITTPEMIS and DESC_CAMPO2 are always written, possibly with empty values, while
            // DESC_CAMPO1 appears only when a note title was chosen.
            this.GetRegisterValue(sb, "IDE_LITTPEMIS", litTpEmis);

            if (!String.IsNullOrEmpty(noteTitle))
            {
                this.GetRegisterValue(sb, "DESC_CAMPO1", noteTitle);
            }
            this.GetRegisterValue(sb, "DESC_CAMPO2", titleValue);

            // Together with the empty check in PutContingencyBarCode, only types 2 and 5 get a
            // contingency barcode. Types 1, 3 and unlisted values have no litTpEmis, and 4, 6 and
            // 7 are excluded here.
            if (this._nfeData.ide.tpEmis != "4" && this._nfeData.ide.tpEmis != "6" && this._nfeData.ide.tpEmis != "7")
            {
                this.PutContingencyBarCode(sb, litTpEmis);
            }

            // Both lines drop the first three characters of the Id; Substring throws if the Id is
            // shorter than three characters.
            string chave_45_digitos = nfeId.Substring(3);   //remove "NFe"
            nfeId = nfeId.Substring(3, nfeId.Length - 3);

            // The mask splits the first 44 characters into eleven space-separated groups of four.
            // A shorter key throws ArgumentOutOfRangeException, and characters past the 44th
            // appear only in the barcode register.
            string nfeIdMask = nfeId.Substring(0, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(4, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(8, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(12, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(16, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(20, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(24, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(28, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(32, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(36, 4);
            nfeIdMask = nfeIdMask + " " + nfeId.Substring(40, 4);

            this.GetRegisterValue(sb, "IDE_REFNFEMASK", nfeIdMask);

            // Appended by hand so the register carries a CB_128C datatype element, which the
            // GetRegisterValue calls in this method don't pass.
            sb.Append("<register><attribute>");
            sb.Append("IDE_REFNFECB");
            sb.Append("</attribute><value>");
            sb.Append(chave_45_digitos);
            sb.Append("</value><datatype>CB_128C");
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // IDE_NPROTCOLD always carries the protocol found in the element, while IDE_NPROT is
            // blanked for every type except 1, 3, 6 and 7.
            string nProt = xmlNFe.FindChild("ide").FindChild("nProt").ValueOrDefault();
            this.GetRegisterValue(sb, "IDE_NPROTCOLD", nProt);

            if (this._nfeData.ide.tpEmis != "1" && this._nfeData.ide.tpEmis != "3" && this._nfeData.ide.tpEmis != "6" && this._nfeData.ide.tpEmis != "7")
            {
                nProt = string.Empty;
            }

            this.GetRegisterValue(sb, "IDE_NPROT", nProt);

            // Each optional ide child is written only when it has a value; empty or absent ones
            // produce no register.
            if (!String.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("nRegDPEC").ValueOrDefault()))
                this.GetRegisterValue(sb, "IDE_NREGDPEC", xmlNFe.FindChild("ide").FindChild("nRegDPEC").ValueOrDefault());

            if (!String.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("nRegEPEC").ValueOrDefault()))
                this.GetRegisterValue(sb, "IDE_NREGEPEC", xmlNFe.FindChild("ide").FindChild("nRegEPEC").ValueOrDefault());

            if (!String.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("msgRePrint").ValueOrDefault()))
                this.GetRegisterValue(sb, "MSG_REPRINT", xmlNFe.FindChild("ide").FindChild("msgRePrint").ValueOrDefault());

            if (!String.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("descDocOriginal").ValueOrDefault()))
                this.GetRegisterValue(sb, "DESC_DOC_ORIGINAL", xmlNFe.FindChild("ide").FindChild("descDocOriginal").ValueOrDefault());

            if (!String.IsNullOrEmpty(xmlNFe.FindChild("ide").FindChild("detCount").ValueOrDefault()))
                this.GetRegisterValue(sb, "DET_COUNT", xmlNFe.FindChild("ide").FindChild("detCount").ValueOrDefault());

        }

        /// <summary>
        /// Método que gera o código de barras de contingência
        /// </summary>
        /// <param name="sb">String Builder</param>
        /// <param name="litTpEmis">Tipo de emissão</param>
        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            // With no contingency text, neither the barcode nor its mask is written.
            if (String.IsNullOrEmpty(litTpEmis))
            {
                return;
            }

            string strBarCode = string.Empty;

            string vICMS = (Convert.ToDouble(this.ClearValue(this._nfeData.total.ICMSTot.vICMS)) == 0 ? "2" : "1");
            string vST = (Convert.ToDouble(this.ClearValue(this._nfeData.total.ICMSTot.vST)) == 0 ? "2" : "1");
            // The CPF is used when present, otherwise the CNPJ.
            string destinatario = (String.IsNullOrEmpty(this._nfeData.dest.CPF) ? this._nfeData.dest.CNPJ : this._nfeData.dest.CPF);

            // The code is built from cUF and tpEmis, then the recipient document and the total,
            // each zero-padded on the left to 14 characters. The two flags and the first two
            // characters of dhEmi follow. Padding never shortens a value longer than 14
            // characters, and a dhEmi shorter than two characters makes Substring throw.
            strBarCode += this._nfeData.ide.cUF;
            strBarCode += this._nfeData.ide.tpEmis;
            strBarCode += this.ClearValue(destinatario).PadLeft(14, '0');
            strBarCode += this.ClearValue(this._nfeData.total.ICMSTot.vNF).PadLeft(14, '0');
            strBarCode += vICMS;
            strBarCode += vST;
            strBarCode += this._nfeData.ide.dhEmi.Substring(0, 2);
            // The check digit is computed over everything built so far and appended last.
            strBarCode += this.CalcVerifyDigit(strBarCode);

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(strBarCode);
            sb.Append("</value><datatype>CB_128C");
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // The mask reads nine groups of four, so the code must have at least 36 characters or
            // Substring throws; anything past the 36th is left out of the mask.
            string idMask = strBarCode.Substring(0, 4);
            idMask = idMask + " " + strBarCode.Substring(4, 4);
            idMask = idMask + " " + strBarCode.Substring(8, 4);
            idMask = idMask + " " + strBarCode.Substring(12, 4);
            idMask = idMask + " " + strBarCode.Substring(16, 4);
            idMask = idMask + " " + strBarCode.Substring(20, 4);
            idMask = idMask + " " + strBarCode.Substring(24, 4);
            idMask = idMask + " " + strBarCode.Substring(28, 4);
            idMask = idMask + " " + strBarCode.Substring(32, 4);

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(idMask);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Remove caracteres inválidos de uma string númerica
        /// </summary>
        /// <param name="value">Valor a ser tratado</param>
        /// <returns></returns>
        private string ClearValue(string value)
        {
            // Only "/", ".", "-" and "," are removed, so "1.234,56" becomes "123456" and decimal
            // places stay as digits. Other characters, such as spaces, remain.
            return value.Replace("/", "").Replace(".", "").Replace("-", "").Replace(",", "");
        }

        /// <summary>
        /// Método que calcula os dígitos para a montagem da chave de 45 dígitos de contingência.
        /// </summary>
        /// <param name="codeBar">Código a ser calculado</param>
        /// <returns></returns>
        private string CalcVerifyDigit(string codeBar)
        {
            // There is one weight per position, so input longer than the 35 weights throws
            // IndexOutOfRangeException.
            int[] aMultiplier = new int[] {4, 3, 2, 9, 8, 7, 6, 5, 4,
                          3, 2, 9, 8, 7, 6, 5, 4, 3, 2,
                          9, 8, 7, 6, 5, 4, 3, 2, 9, 8,
                          7, 6, 5, 4, 3, 2 };

            int iSoma = 0;
            int Soma = 0;
            for (int i = 0; i < codeBar.Length; i++)
            {
                // Every character must be a digit; anything else makes Convert.ToInt32 throw
                // FormatException.
                iSoma = Convert.ToInt32(codeBar[i].ToString()) * aMultiplier[i];
                Soma = Soma + iSoma;
            }

            // Remainders 0 and 1 give digit 0, and any other remainder gives 11 minus the
            // remainder. For example, a sum of 57 leaves 2 and yields 9, while 56 leaves 1 and
            // yields 0.
            int Subtraction = Soma % 11;
            int iDigito;
            if (Subtraction > 1)
            {
                iDigito = 11 - Subtraction;
            }
            else
            {
                iDigito = 0;
            }

            return Convert.ToString(iDigito);
        }
        #endregion
    }
}
