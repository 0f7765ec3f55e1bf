/*
 * Maps a CT-e XML document into a CTeInfCTe104VO and adjusts several fields. It then serializes
 * the whole object, plus extra computed registers, into one register string held in XmlData.
 * Execute runs a fixed sequence: parse infCte, keep and possibly blank the protocol number, build
 * combined addresses, copy CPF/CNPJ into the COLD fields, optionally relabel the ICMSOutraUF CST,
 * generate registers, then append special registers. The special registers come from the Id
 * attribute, the emission type (captions or a contingency barcode with a mod-11 check digit), the
 * transport subtype, seals, the payer block and the pickup/delivery blocks. All helpers read and
 * write the shared CteData, so they work only after Execute has filled it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeXmlDataManager104 : AbstractXmlDataManager
    {
        /// <summary>
        /// Result of the last Execute: the generated registers followed by the special registers.
        /// </summary>
        public string XmlData { get; set; }

        public override IDictionary<string, Hashtable> CodeFields => CTe104Mapper.GlobalCodeFields;

        public override IDictionary<string, Type> ArrayListTypes => CTe104Mapper.GlobalArrayListTypes;

        public override IDictionary<string, string> Attributes => CTe104Mapper.GlobalAttributes;

        /// <summary>
        /// Rebuilt on every Execute, so the string concatenations done by the helpers never pile up
        /// across runs.
        /// </summary>
        public CTeInfCTe104VO CteData { get; set; }

        public CTeXmlDataManager104(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {

        }

        public void Execute(XDocument xDoc)
        {
            CteData = new CTeInfCTe104VO();

            var infCte = xDoc.FindElement("infCte", true);

            ProcessType(CteData.GetType(), "infCte", CteData, infCte);

            // The original protocol number is copied before the check below may blank it, so the
            // COLD field keeps it for every emission type.
            CteData.ide.nProtCold = CteData.ide.nProt;

            // Only tpEmis 1, 6, 7 and 8 keep nProt; any other value, including null or empty,
            // removes it from the generated output.
            if (CteData.ide.tpEmis != "1" &&
                CteData.ide.tpEmis != "6" &&
                CteData.ide.tpEmis != "7" &&
                CteData.ide.tpEmis != "8")
            {
                CteData.ide.nProt = string.Empty;
            }

            // These adjustments must run before ProcessGenerateType, because it serializes
            // whatever CteData holds at that moment.
            ConcatenateFields();

            SetColdCpfCnpj();

            SetCSTOutraUFDescription();

            StringBuilder sb = new StringBuilder();

            ProcessGenerateType(CteData.GetType(), string.Empty, "infCte", CteData, sb);

            // Appended after the main registers; it needs the raw infCte element to read the Id
            // attribute.
            GetSpecialRegisters(sb, infCte);

            XmlData = sb.ToString();
        }

        void SetCSTOutraUFDescription()
        {
            // The CST text is overwritten only when ConvertCodesToString is set and an ICMSOutraUF
            // group exists; imp and ICMS must be present for the check itself.
            if (!ConvertCodesToString)
                return;

            if (CteData.imp.ICMS.ICMSOutraUF != null)
                CteData.imp.ICMS.ICMSOutraUF.CST = "ICMS devido à outra UF";
        }

        /// <summary>
        /// Copies each party's CPF and CNPJ into its COLD fields; parties missing from the document
        /// are skipped.
        /// </summary>
        void SetColdCpfCnpj()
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
        /// Builds the full address (street, number, complement, district) and the street-only
        /// address for the payer, the issuer and each party present. string.Join treats null parts
        /// as empty, so street Rua A, number 10, no complement and district Centro give "Rua A 10
        /// Centro" with a double space. ide, emit and enderEmit are not null-checked and must be
        /// present.
        /// </summary>
        void ConcatenateFields()
        {
            // Each start and end city gets a space and its UF appended, once per Execute.
            CteData.ide.xMunIni += " " + CteData.ide.UFIni;
            CteData.ide.xMunFim += " " + CteData.ide.UFFim;


            if (CteData.ide.toma4 != null)
            {
                CteData.ide.toma4.enderToma.endereco =
                    string.Join(" ", CteData.ide.toma4.enderToma.xLgr, CteData.ide.toma4.enderToma.nro, CteData.ide.toma4.enderToma.xCpl, CteData.ide.toma4.enderToma.xBairro);

                CteData.ide.toma4.enderToma.enderecoLogradouro =
                    string.Join(" ", CteData.ide.toma4.enderToma.xLgr, CteData.ide.toma4.enderToma.nro, CteData.ide.toma4.enderToma.xCpl);
            }

            CteData.emit.enderEmit.endereco =
               string.Join(" ", CteData.emit.enderEmit.xLgr, CteData.emit.enderEmit.nro, CteData.emit.enderEmit.xCpl, CteData.emit.enderEmit.xBairro);

            CteData.emit.enderEmit.enderecoLogradouro =
                string.Join(" ", CteData.emit.enderEmit.xLgr, CteData.emit.enderEmit.nro, CteData.emit.enderEmit.xCpl);

            if (CteData.rem != null)
            {
                CteData.rem.enderReme.endereco =
                    string.Join(" ", CteData.rem.enderReme.xLgr, CteData.rem.enderReme.nro, CteData.rem.enderReme.xCpl, CteData.rem.enderReme.xBairro);

                CteData.rem.enderReme.enderecoLogradouro =
                    string.Join(" ", CteData.rem.enderReme.xLgr, CteData.rem.enderReme.nro, CteData.rem.enderReme.xCpl);
            }

            if (CteData.exped != null)
            {
                CteData.exped.enderExped.endereco =
                    string.Join(" ", CteData.exped.enderExped.xLgr, CteData.exped.enderExped.nro, CteData.exped.enderExped.xCpl, CteData.exped.enderExped.xBairro);

                CteData.exped.enderExped.enderecoLogradouro =
                    string.Join(" ", CteData.exped.enderExped.xLgr, CteData.exped.enderExped.nro, CteData.exped.enderExped.xCpl);
            }


            if (CteData.receb != null)
            {
                CteData.receb.enderReceb.endereco =
                    string.Join(" ", CteData.receb.enderReceb.xLgr, CteData.receb.enderReceb.nro, CteData.receb.enderReceb.xCpl, CteData.receb.enderReceb.xBairro);

                CteData.receb.enderReceb.enderecoLogradouro =
                    string.Join(" ", CteData.receb.enderReceb.xLgr, CteData.receb.enderReceb.nro, CteData.receb.enderReceb.xCpl);
            }


            if (CteData.dest != null)
            {
                CteData.dest.enderDest.endereco =
                    string.Join(" ", CteData.dest.enderDest.xLgr, CteData.dest.enderDest.nro, CteData.dest.enderDest.xCpl, CteData.dest.enderDest.xBairro);

                CteData.dest.enderDest.enderecoLogradouro =
                    string.Join(" ", CteData.dest.enderDest.xLgr, CteData.dest.enderDest.nro, CteData.dest.enderDest.xCpl);
            }
        }

        void GetSpecialRegisters(StringBuilder sb, XElement infCte)
        {
            // The Id attribute must exist and, after its first three characters are dropped, hold
            // at least 44 characters, or the Substring calls below throw.
            var key = infCte.FindAttribute("Id").ValueOrDefault();
            sb.Append(string.Concat("<register><attribute>IDE_ID</attribute><value>", key, "</value></register>"));

            // The remainder after the first three characters feeds both the barcode register and
            // the grouped mask.
            key = key.Substring(3, key.Length - 3);

            sb.Append(string.Concat("<register><attribute>IDE_REFCTECB</attribute><value>", key, "</value><datatype>CB_128C</datatype></register>"));

            // Splits characters 0..43 into eleven blocks of four separated by spaces; anything
            // past 44 characters is left out of the mask but kept in the barcode.
            string mask = key.Substring(0, 4);
            mask += " " + key.Substring(4, 4);
            mask += " " + key.Substring(8, 4);
            mask += " " + key.Substring(12, 4);
            mask += " " + key.Substring(16, 4);
            mask += " " + key.Substring(20, 4);
            mask += " " + key.Substring(24, 4);
            mask += " " + key.Substring(28, 4);
            mask += " " + key.Substring(32, 4);
            mask += " " + key.Substring(36, 4);
            mask += " " + key.Substring(40, 4);

            sb.Append(string.Concat("<register><attribute>IDE_REFCTEMASK</attribute><value>", mask, "</value></register>"));

            // Stays empty unless tpEmis is 5, so IDE_LITTPEMIS is still written, with an empty
            // value, for the other types.
            var litTpEmis = string.Empty;

            // tpEmis must not be null here, since Equals is called on it.
            if (CteData.ide.tpEmis.Equals("5"))
            {
                var ctgDate = string.Empty;
                try
                {
                    // dhCont is read by position: year from 0..3, month from 5..6, day from 8..9,
                    // and everything from 11 on as the time. The text shows these in
                    // day/month/year order.
                    ctgDate = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}",
                                            CteData.ide.xJust,
                                            CteData.ide.dhCont.Substring(8, 2),
                                            CteData.ide.dhCont.Substring(5, 2),
                                            CteData.ide.dhCont.Substring(0, 4),
                                            CteData.ide.dhCont.Substring(11));
                }
                catch
                {
                    // A null or too short dhCont drops only the reason suffix; the contingency
                    // text and barcode are still produced.
                    ctgDate = string.Empty;
                }
                litTpEmis = "DACTE em Contingência. Impresso em decorrência de problemas técnicos";

                if (!string.IsNullOrEmpty(ctgDate))
                    litTpEmis += ctgDate;

                // The contingency barcode is built only for tpEmis 5, after the literal text is
                // known.
                PutContingencyBarCode(sb, litTpEmis);

                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
            }
            else if (CteData.ide.tpEmis.Equals("1") ||
                CteData.ide.tpEmis.Equals("7") ||
                CteData.ide.tpEmis.Equals("8"))
            {
                // Types 1, 7 and 8 get the authenticity caption and the protocol caption; type 6
                // keeps nProt but gets neither caption here.
                sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, " +
                    "ou em http://www.cte.fazenda.gov.br/portal </value></register>");

                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }

            sb.Append(string.Concat("<register><attribute>IDE_LITTPEMIS</attribute><value>", litTpEmis, "</value></register>"));


            // Written only for a document with infCTeNorm whose modal equals 01; modal must not be
            // null.
            if (CteData.infCTeNorm != null && CteData.ide.modal.Equals("01"))
            {
                string subTipo;

                // With rodo present and lota 1, the subtype starts at 0 and becomes 3 if veicNovos
                // has entries. It becomes 1 if peri has entries, and that wins when both are
                // non-empty. Every other case gives 2.
                if (CteData.infCTeNorm.infModal.rodo != null && CteData.infCTeNorm.infModal.rodo.lota.Equals("1"))
                {
                    subTipo = "0";//nenhum
                    if (CteData.infCTeNorm.veicNovos.Count != 0) subTipo = "3";//Veiculos Novos
                    if (CteData.infCTeNorm.peri.Count != 0) subTipo = "1";//Produtos Perigosos
                }
                else
                {
                    subTipo = "2";
                }
                sb.Append("<register><attribute>MODAL_SUBTIPO</attribute><value>" + subTipo + "</value></register>");
                sb.Append(Environment.NewLine);
            }

            if (CteData.infCTeNorm != null && CteData.infCTeNorm.infModal.rodo != null)
            {
                string lacRodo = string.Empty;
                // Seal numbers are joined with '/': seals A and B give "A/B/".
                foreach (var lr in CteData.infCTeNorm.infModal.rodo.lacRodo)
                {
                    lacRodo += ((CTeLacRodo104VO)lr).nLacre + "/";
                }

                if (lacRodo.Length > 0)
                {
                    // The trailing slash is removed, giving "A/B"; with no seals, no register is
                    // written at all.
                    lacRodo = lacRodo.Remove(lacRodo.Length - 1);
                    sb.Append("<register><attribute>INFCTENORM_INFMODAL_RODO_LACRODO_NLACRE</attribute><value>" + lacRodo + "</value></register>");
                }
            }


            // The payer, pickup and delivery blocks are appended in this order, after the scalar
            // registers.
            GetTomadorRegisters(sb);

            GetLocRetExpedRegisters(sb);

            GetLocEntRecebRegisters(sb);


            // Only 0 marks IDE_RETIRA_SIM; any other non-empty value marks IDE_RETIRA_NAO, and an
            // empty or missing value writes neither.
            if (CteData.ide != null && !String.IsNullOrEmpty(CteData.ide.retira))
            {
                sb.Append(CteData.ide.retira.Equals("0") ? "<register><attribute>IDE_RETIRA_SIM</attribute><value>X</value></register>" : "<register><attribute>IDE_RETIRA_NAO</attribute><value>X</value></register>");
            }
        }

        /// <summary>
        /// The barcode key is the payer's GetcUF code, tpEmis, the payer document, the total
        /// service value, the two tax flags, the emission day and a check digit. The document and
        /// value are each zero-padded to 14. The key is written as a CB_128C barcode register and a
        /// grouped mask.
        /// </summary>
        void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            if (string.IsNullOrEmpty(litTpEmis))
                return;

            var chave = string.Empty;

            // 1 when any of ICMS00, ICMS20 or ICMS90 vICMS, or ICMSOutraUF vICMSOutraUF, is
            // present and positive after ClearValue; otherwise 2. Separators are removed first, so
            // "1.234,56" is read as 123456 and counts as positive.
            var ctgICMS = "2";

            if ((CteData.imp.ICMS.ICMS00 != null && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS00.vICMS)) > 0) ||
                (CteData.imp.ICMS.ICMS20 != null && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS20.vICMS)) > 0) ||
                (CteData.imp.ICMS.ICMS90 != null && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS90.vICMS)) > 0) ||
                (CteData.imp.ICMS.ICMSOutraUF != null && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMSOutraUF.vICMSOutraUF)) > 0))
            {
                ctgICMS = "1";
            }

            // 1 only when ICMS60 exists with a nonzero vICMSSTRet; absent or zero gives 2.
            var ctgIss = CteData.imp.ICMS.ICMS60 == null || Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS60.vICMSSTRet)) == 0 ? "2" : "1";

            var doc = "";


            // With toma03, the toma code picks the payer: 0 rem, 1 exped, 2 receb, 3 dest, and
            // that party must exist. Any other code leaves doc empty and adds no state code.
            if (CteData.ide.toma03 != null)
            {
                switch (CteData.ide.toma03.toma)
                {
                    case "0":
                        // CPF is preferred when non-empty; otherwise CNPJ is used.
                        if (!string.IsNullOrEmpty(CteData.rem.CPF))
                            doc = CteData.rem.CPF;
                        else
                            doc = CteData.rem.CNPJ;
                        chave += GetcUF(CteData.rem.enderReme.UF);
                        break;

                    case "1":
                        if (!string.IsNullOrEmpty(CteData.exped.CPF))
                            doc = CteData.exped.CPF;
                        else
                            doc = CteData.exped.CNPJ;
                        chave += GetcUF(CteData.exped.enderExped.UF);

                        break;
                    case "2":
                        if (!string.IsNullOrEmpty(CteData.receb.CPF))
                            doc = CteData.receb.CPF;
                        else
                            doc = CteData.receb.CNPJ;
                        chave += GetcUF(CteData.receb.enderReceb.UF);

                        break;
                    case "3":
                        if (!string.IsNullOrEmpty(CteData.dest.CPF))
                            doc = CteData.dest.CPF;
                        else
                            doc = CteData.dest.CNPJ;
                        chave += GetcUF(CteData.dest.enderDest.UF);
                        break;
                }
            }
            else
            {
                // Without toma03, toma4 must be present; again CPF wins when it is non-empty.
                if (string.IsNullOrEmpty(CteData.ide.toma4.CPF))
                    doc = CteData.ide.toma4.CNPJ;
                else
                    doc = CteData.ide.toma4.CPF;

                chave += GetcUF(CteData.ide.toma4.enderToma.UF);
            }

            chave += CteData.ide.tpEmis;
            // Separators are stripped before padding, e.g. "123.456.789-01" becomes "12345678901"
            // and then "00012345678901". Longer values are not cut.
            chave += ClearValue(doc).PadLeft(14, '0');
            chave += ClearValue(CteData.vPrest.vTPrest).PadLeft(14, '0');
            chave += ctgICMS;
            chave += ctgIss;
            // dhEmi must match dd/MM/yyyy HH:mm:ss exactly or ParseExact throws; only the
            // two-digit day of the month is kept.
            chave += DateTime.ParseExact(CteData.ide.dhEmi, "dd/MM/yyyy HH:mm:ss", null).ToString("dd");
            // The check digit is computed over the key built so far and appended as its last
            // character.
            chave += CalcVerifyDigit(chave);

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(chave);
            sb.Append("</value><datatype>CB_128C");
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // The mask splits characters 0..35 into nine blocks of four, so the finished key must
            // be at least 36 characters long.
            string mascara = chave.Substring(0, 4);
            mascara += " " + chave.Substring(4, 4);
            mascara += " " + chave.Substring(8, 4);
            mascara += " " + chave.Substring(12, 4);
            mascara += " " + chave.Substring(16, 4);
            mascara += " " + chave.Substring(20, 4);
            mascara += " " + chave.Substring(24, 4);
            mascara += " " + chave.Substring(28, 4);
            mascara += " " + chave.Substring(32, 4);

            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(mascara);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Removes '/', '.', '-' and ',' from a non-null value, e.g. "12/34.5-6,7" becomes
        /// "1234567".
        /// </summary>
        string ClearValue(string value)
        {
            return value.Replace("/", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace(",", string.Empty);
        }

        /// <summary>
        /// Weighted mod-11 digit: each digit is multiplied by the weight at its position and the
        /// products are summed. A remainder of 0 or 1 gives 0, otherwise 11 minus the remainder. A
        /// sum of 100 leaves 1 and gives 0; a sum of 105 leaves 6 and gives 5. Input must be
        /// decimal digits only and at most 35 long, the size of the weight table.
        /// </summary>
        string CalcVerifyDigit(string codeBar)
        {
            int[] pesos = { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

            int soma = 0;
            int result = 0;
            for (int i = 0; i < codeBar.Length; i++)
            {
                result = Convert.ToInt32(codeBar[i].ToString()) * pesos[i];
                soma = soma + result;
            }

            var restoDivisao = soma % 11;

            int dv;

            if (restoDivisao > 1)
            {
                dv = 11 - restoDivisao;
            }
            else
            {
                dv = 0;
            }

            return Convert.ToString(dv);
        }

        /// <summary>
        /// Fills the pickup block from exped when present, else from the locRet of rem's first
        /// infNF. If neither applies, an object with only the EXPEDIDOR title is still emitted, so
        /// the block is always written.
        /// </summary>
        void GetLocRetExpedRegisters(StringBuilder sb)
        {
            var ret = new CTeLocRetExpedOrLocEntReceb104VO();
            ret.titulo = "EXPEDIDOR";

            if (CteData.exped != null)
            {
                ret.CNPJ = CteData.exped.CNPJ;
                ret.CPF = CteData.exped.CPF;
                ret.IE = CteData.exped.IE;
                ret.xNome = CteData.exped.xNome;
                ret.fone = CteData.exped.fone;
                ret.xLgr = CteData.exped.enderExped.xLgr;
                ret.nro = CteData.exped.enderExped.nro;
                ret.xCpl = CteData.exped.enderExped.xCpl;
                ret.xBairro = CteData.exped.enderExped.xBairro;
                ret.cMun = CteData.exped.enderExped.cMun;
                ret.xMun = CteData.exped.enderExped.xMun;
                ret.CEP = CteData.exped.enderExped.CEP;
                ret.UF = CteData.exped.enderExped.UF;
                ret.cPais = CteData.exped.enderExped.cPais;
                ret.xPais = CteData.exped.enderExped.xPais;
                ret.endereco = CteData.exped.enderExped.endereco;
                ret.enderecoLogradouro = CteData.exped.enderExped.enderecoLogradouro;
            }
            else if (CteData.rem != null && CteData.rem.infNF.Count > 0)
            {
                // Only the first infNF entry is consulted; later entries are ignored.
                var nf = (CTeInfNF104VO)CteData.rem.infNF[0];

                if (nf.locRet != null)
                {
                    ret.titulo = "LOCAL DE RETIRADA";

                    ret.CNPJ = nf.locRet.CNPJ;
                    ret.CPF = nf.locRet.CPF;
                    ret.xNome = nf.locRet.xNome;
                    ret.xLgr = nf.locRet.xLgr;
                    ret.nro = nf.locRet.nro;
                    ret.xCpl = nf.locRet.xCpl;
                    ret.xBairro = nf.locRet.xBairro;
                    ret.cMun = nf.locRet.cMun;
                    ret.xMun = nf.locRet.xMun;
                    ret.UF = nf.locRet.UF;

                    // Addresses are built here because locRet has no precomputed ones; unlike the
                    // exped branch, the city also gets the UF appended.
                    ret.endereco = String.Join(" ", ret.xLgr, ret.nro, ret.xCpl, ret.xBairro);
                    ret.enderecoLogradouro = String.Join(" ", ret.xLgr, ret.nro, ret.xCpl);

                    ret.xMun += " " + ret.UF;
                }
            }

            ProcessGenerateType(ret.GetType(), string.Empty, "locRetExped", ret, sb);
        }

        /// <summary>
        /// Mirrors the pickup block: receb first, then dest's locEnt, else an object titled
        /// RECEBEDOR with no other data, which is still emitted.
        /// </summary>
        void GetLocEntRecebRegisters(StringBuilder sb)
        {
            var ent = new CTeLocRetExpedOrLocEntReceb104VO();
            ent.titulo = "RECEBEDOR";

            if (CteData.receb != null)
            {
                ent.CNPJ = CteData.receb.CNPJ;
                ent.CPF = CteData.receb.CPF;
                ent.IE = CteData.receb.IE;
                ent.xNome = CteData.receb.xNome;
                ent.fone = CteData.receb.fone;
                ent.xLgr = CteData.receb.enderReceb.xLgr;
                ent.nro = CteData.receb.enderReceb.nro;
                ent.xCpl = CteData.receb.enderReceb.xCpl;
                ent.xBairro = CteData.receb.enderReceb.xBairro;
                ent.cMun = CteData.receb.enderReceb.cMun;
                ent.xMun = CteData.receb.enderReceb.xMun;
                ent.CEP = CteData.receb.enderReceb.CEP;
                ent.UF = CteData.receb.enderReceb.UF;
                ent.cPais = CteData.receb.enderReceb.cPais;
                ent.xPais = CteData.receb.enderReceb.xPais;
                ent.endereco = CteData.receb.enderReceb.endereco;
                ent.enderecoLogradouro = CteData.receb.enderReceb.enderecoLogradouro;
            }
            else if (CteData.dest != null && CteData.dest.locEnt != null)
            {
                ent.titulo = "LOCAL DE ENTREGA";

                ent.CNPJ = CteData.dest.locEnt.CNPJ;
                ent.CPF = CteData.dest.locEnt.CPF;
                ent.xNome = CteData.dest.locEnt.xNome;
                ent.xLgr = CteData.dest.locEnt.xLgr;
                ent.nro = CteData.dest.locEnt.nro;
                ent.xCpl = CteData.dest.locEnt.xCpl;
                ent.xBairro = CteData.dest.locEnt.xBairro;
                ent.cMun = CteData.dest.locEnt.cMun;
                ent.xMun = CteData.dest.locEnt.xMun;
                ent.UF = CteData.dest.locEnt.UF;

                // The same address building and city-plus-UF suffix as the locRet branch, since
                // locEnt carries no precomputed addresses.
                ent.endereco = String.Join(" ", ent.xLgr, ent.nro, ent.xCpl, ent.xBairro);
                ent.enderecoLogradouro = String.Join(" ", ent.xLgr, ent.nro, ent.xCpl);

                ent.xMun += " " + ent.UF;
            }

            ProcessGenerateType(ent.GetType(), string.Empty, "locEntReceb", ent, sb);
        }

        /// <summary>
        /// Builds the payer block from toma4 when present, otherwise from the party chosen by
        /// toma03.toma (0 rem, 1 exped, 2 receb, 3 dest). An unknown code emits an empty payer, and
        /// toma03 must exist whenever toma4 is absent.
        /// </summary>
        void GetTomadorRegisters(StringBuilder sb)
        {
            var tomador = new CTeTomador104VO();

            if (CteData.ide.toma4 != null)
            {
                tomador.CEP = CteData.ide.toma4.enderToma.CEP;
                tomador.CNPJ = CteData.ide.toma4.CNPJ;
                tomador.CPF = CteData.ide.toma4.CPF;
                tomador.endereco =
                    string.Join(" ", CteData.ide.toma4.enderToma.xLgr, CteData.ide.toma4.enderToma.nro, CteData.ide.toma4.enderToma.xCpl, CteData.ide.toma4.enderToma.xBairro);

                tomador.enderecoLogradouro =
                    string.Join(" ", CteData.ide.toma4.enderToma.xLgr, CteData.ide.toma4.enderToma.nro, CteData.ide.toma4.enderToma.xCpl);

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
                switch (CteData.ide.toma03.toma)
                {
                    case "0":
                        tomador.CEP = CteData.rem.enderReme.CEP;
                        tomador.CNPJ = CteData.rem.CNPJ;
                        tomador.CPF = CteData.rem.CPF;

                        tomador.endereco =
                           string.Join(" ", CteData.rem.enderReme.xLgr, CteData.rem.enderReme.nro, CteData.rem.enderReme.xCpl, CteData.rem.enderReme.xBairro);

                        tomador.enderecoLogradouro =
                            string.Join(" ", CteData.rem.enderReme.xLgr, CteData.rem.enderReme.nro, CteData.rem.enderReme.xCpl);

                        tomador.fone = CteData.rem.fone;
                        tomador.IE = CteData.rem.IE;
                        tomador.UF = CteData.rem.enderReme.UF;
                        // xFant is copied only in this rem case; the other toma03 cases leave it
                        // unset.
                        tomador.xFant = CteData.rem.xFant;
                        tomador.xMun = CteData.rem.enderReme.xMun;
                        tomador.xNome = CteData.rem.xNome;
                        tomador.xPais = CteData.rem.enderReme.xPais;
                        break;

                    case "1":
                        tomador.CEP = CteData.exped.enderExped.CEP;
                        tomador.CNPJ = CteData.exped.CNPJ;
                        tomador.CPF = CteData.exped.CPF;

                        tomador.endereco =
                            string.Join(" ", CteData.exped.enderExped.xLgr, CteData.exped.enderExped.nro, CteData.exped.enderExped.xCpl, CteData.exped.enderExped.xBairro);

                        tomador.enderecoLogradouro =
                            string.Join(" ", CteData.exped.enderExped.xLgr, CteData.exped.enderExped.nro, CteData.exped.enderExped.xCpl);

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

                        tomador.endereco =
                            string.Join(" ", CteData.receb.enderReceb.xLgr, CteData.receb.enderReceb.nro, CteData.receb.enderReceb.xCpl, CteData.receb.enderReceb.xBairro);

                        tomador.enderecoLogradouro =
                            string.Join(" ", CteData.receb.enderReceb.xLgr, CteData.receb.enderReceb.nro, CteData.receb.enderReceb.xCpl);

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

                        tomador.endereco =
                            string.Join(" ", CteData.dest.enderDest.xLgr, CteData.dest.enderDest.nro, CteData.dest.enderDest.xCpl, CteData.dest.enderDest.xBairro);

                        tomador.enderecoLogradouro =
                            string.Join(" ", CteData.dest.enderDest.xLgr, CteData.dest.enderDest.nro, CteData.dest.enderDest.xCpl);

                        tomador.fone = CteData.dest.fone;
                        tomador.IE = CteData.dest.IE;
                        tomador.UF = CteData.dest.enderDest.UF;
                        tomador.xMun = CteData.dest.enderDest.xMun;
                        tomador.xNome = CteData.dest.xNome;
                        tomador.xPais = CteData.dest.enderDest.xPais;
                        break;
                }
            }

            // The COLD copies are taken after selection, so they match whichever party was chosen.
            tomador.CNPJ_COLD = tomador.CNPJ;
            tomador.CPF_COLD = tomador.CPF;

            ProcessGenerateType(tomador.GetType(), string.Empty, "tomador", tomador, sb);
        }
    }
}
