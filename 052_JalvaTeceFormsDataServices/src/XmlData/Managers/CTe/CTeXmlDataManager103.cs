/*
 * Builds the register data for a CT-e document in one pass. Execute maps the infCte element into a
 * CTeInfCTe103VO held in CteData. It then adjusts that object in place, joining addresses and
 * cities, copying CPF/CNPJ values and adding CST descriptions, before serializing it into a
 * StringBuilder. GetSpecialRegisters then appends derived registers: the access key forms, the
 * emission-mode text, the road subtype, the seal list and the tomador, pickup and delivery blocks.
 * The finished text is stored in XmlData, and every helper reads CteData, so all of them rely on
 * Execute having filled it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeXmlDataManager103 : AbstractXmlDataManager
    {
        /// <summary>
        /// Output of the last Execute run, reassigned as a whole on each run.
        /// </summary>
        public string XmlData { get; set; }

        /// <summary>
        /// Parsed document tree that every private helper reads and changes. It is replaced on each
        /// Execute.
        /// </summary>
        public CTeInfCTe103VO CteData { get; set; }

        public override IDictionary<string, Hashtable> CodeFields =>
            CTe103Mapper.GlobalCodeFields;

        public override IDictionary<string, Type> ArrayListTypes =>
            CTe103Mapper.GlobalArrayListTypes;

        public override IDictionary<string, string> Attributes =>
            CTe103Mapper.GlobalAttributes;

        public CTeXmlDataManager103(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public void Execute(XDocument xDoc)
        {
            // A fresh object is created on every run, so earlier results and in-place edits do not
            // carry over.
            CteData = new CTeInfCTe103VO();
            var infCte = xDoc.FindElement("infCte", true);

            ProcessType(
                CteData.GetType(),
                "infCte",
                CteData,
                infCte);

            // These three adjustments must run after ProcessType fills CteData and before
            // ProcessGenerateType, so the serialized registers carry the joined addresses, copied
            // IDs and descriptions. ConcatenateFields appends the UF each time it runs, so it must
            // run only once on each fresh CteData.
            ConcatenateFields();
            SetColdCpfCnpj();
            SetCST80AndCST81Description();

            var sb = new StringBuilder();

            ProcessGenerateType(
                CteData.GetType(),
                string.Empty,
                "infCte",
                CteData,
                sb);

            // Special registers come after the main serialization and read the already adjusted
            // CteData. For example, the expedidor block reuses the endereco joined earlier.
            GetSpecialRegisters(sb, infCte);

            XmlData = sb.ToString();
        }

        private void SetCST80AndCST81Description()
        {
            // The numeric CST codes stay untouched unless code conversion is on. When it is on,
            // each CST80, CST81 or CST90 group that is present has its code replaced by the
            // matching text.
            if (!ConvertCodesToString) return;
            if (CteData.imp.ICMS.CST80 != null)
            {
                CteData.imp.ICMS.CST80.CST = "Recolhimento do ICMS atribuído ao tomador ou 3º por Substituição Tributária";
            }
            if (CteData.imp.ICMS.CST81 != null)
            {
                CteData.imp.ICMS.CST81.CST = "ICMS devido à outra UF";
            }
            if (CteData.imp.ICMS.CST90 != null)
            {
                CteData.imp.ICMS.CST90.CST = "ICMS Outros";
            }
        }

        /// <summary>
        /// Copies CNPJ and CPF into the _COLD fields of each party that is present, so both pairs
        /// reach the output. Absent parties are skipped.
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
        /// Joins address parts with single spaces into endereco and appends the UF to city names.
        /// Empty parts still leave their spaces: xLgr "Rua A", nro "10", an empty xCpl and xBairro
        /// "Centro" give "Rua A 10  Centro". ide and emit are expected to be present; the other
        /// parties are handled only when they exist.
        /// </summary>
        private void ConcatenateFields()
        {
            // Start and end municipality become "name UF", for example "Santos SP".
            CteData.ide.xMunIni = $"{ CteData.ide.xMunIni } { CteData.ide.UFIni }";
            CteData.ide.xMunFim = $"{ CteData.ide.xMunFim } { CteData.ide.UFFim }";

            if (CteData.ide.toma4 != null)
            {
                // The tomador address is joined here, but its xMun gets no UF, unlike the parties
                // below.
                CteData.ide.toma4.enderToma.endereco = $"{ CteData.ide.toma4.enderToma.xLgr } { CteData.ide.toma4.enderToma.nro } { CteData.ide.toma4.enderToma.xCpl } { CteData.ide.toma4.enderToma.xBairro }";
            }

            CteData.emit.enderEmit.endereco = $"{ CteData.emit.enderEmit.xLgr } { CteData.emit.enderEmit.nro } { CteData.emit.enderEmit.xCpl } { CteData.emit.enderEmit.xBairro }";

            if (CteData.rem != null)
            {
                CteData.rem.enderReme.endereco = $"{ CteData.rem.enderReme.xLgr } { CteData.rem.enderReme.nro } { CteData.rem.enderReme.xCpl } { CteData.rem.enderReme.xBairro }";
                CteData.rem.enderReme.xMun = $"{ CteData.rem.enderReme.xMun } { CteData.rem.enderReme.UF }";
            }

            if (CteData.exped != null)
            {
                CteData.exped.enderExped.endereco = $"{ CteData.exped.enderExped.xLgr } { CteData.exped.enderExped.nro } { CteData.exped.enderExped.xCpl } { CteData.exped.enderExped.xBairro }";
                CteData.exped.enderExped.xMun = $"{ CteData.exped.enderExped.xMun } { CteData.exped.enderExped.UF }";
            }

            if (CteData.receb != null)
            {
                CteData.receb.enderReceb.endereco = $"{ CteData.receb.enderReceb.xLgr } { CteData.receb.enderReceb.nro } { CteData.receb.enderReceb.xCpl } { CteData.receb.enderReceb.xBairro }";
                CteData.receb.enderReceb.xMun = $"{ CteData.receb.enderReceb.xMun } { CteData.receb.enderReceb.UF }";
            }

            if (CteData.dest != null)
            {
                CteData.dest.enderDest.endereco = $"{ CteData.dest.enderDest.xLgr } { CteData.dest.enderDest.nro } { CteData.dest.enderDest.xCpl } { CteData.dest.enderDest.xBairro }";
                CteData.dest.enderDest.xMun = $"{ CteData.dest.enderDest.xMun } { CteData.dest.enderDest.UF }";
            }
        }

        /// <summary>
        /// Writes registers that do not come from ProcessGenerateType: several forms of the access
        /// key, the emission-mode text, the road subtype, the seal list and three party blocks.
        /// </summary>
        private void GetSpecialRegisters(StringBuilder sb, XElement infCte)
        {
            // The raw Id value is written first, as IDE_ID.
            var cteKey = infCte.FindAttribute("Id").ValueOrDefault();

            sb.Append("<register><attribute>IDE_ID</attribute><value>" + cteKey + "</value></register>");

            cteKey = cteKey.Substring(3, cteKey.Length - 3);

            sb.Append("<register><attribute>IDE_REFCTECB</attribute><value>" + cteKey + "</value><datatype>CB_128C</datatype></register>");

            var idReferencia = String.Empty;

            // Each 11-digit slice is parsed as a number and reformatted with a custom mask whose 0
            // placeholders restore leading zeros. For the slice 00123456789, the first mask gives
            // 00.1234.56.789. Each of the four masks prints 11 digits, so together they print the
            // whole 44-digit key with separators.
            idReferencia += String.Format(@"{0:00\.0000\.00\.000}", Convert.ToDouble(cteKey.Substring(0, 11)));
            idReferencia += String.Format(@"{0:\.000/0000-00-00}", Convert.ToDouble(cteKey.Substring(11, 11)));
            idReferencia += String.Format(@"{0:-000-000\.000\.00}", Convert.ToDouble(cteKey.Substring(22, 11)));
            idReferencia += String.Format(@"{0:0-000\.000\.000-0}", Convert.ToDouble(cteKey.Substring(33, 11)));

            sb.Append("<register><attribute>IDE_REFCTEMASK</attribute><value>" + idReferencia + "</value></register>");

            // Only tpEmis "2" yields text. Any other value still emits IDE_LITTPEMIS, with an
            // empty value.
            var tpEmiss = string.Empty;
            if (CteData.ide.tpEmis.Equals("2"))
            {
                tpEmiss = "DACTE em Contingência. Impresso em decorrência de problemas técnicos";
            }
            sb.Append("<register><attribute>IDE_LITTPEMIS</attribute><value>" + tpEmiss + "</value></register>");

            // MODAL_SUBTIPO is written only for modal "01" when infCTeNorm is present.
            if (CteData.infCTeNorm != null && CteData.ide.modal.Equals("01"))
            {
                var subTipo = string.Empty;
                // With lota "1", the subtype starts at "0", becomes "3" when new vehicles are
                // listed and "1" when dangerous products are listed. peri is checked last, so it
                // wins when both lists have entries. Any other lota gives "2".
                if (CteData.infCTeNorm.rodo.lota.Equals("1"))
                {
                    subTipo = "0";
                    if (CteData.infCTeNorm.veicNovos.Count != 0)
                        subTipo = "3";
                    if (CteData.infCTeNorm.peri.Count != 0)
                        subTipo = "1";
                }
                else
                {
                    subTipo = "2";
                }
                sb.Append("<register><attribute>MODAL_SUBTIPO</attribute><value>" + subTipo + "</value></register>");
                sb.Append(Environment.NewLine);
            }

            // Joins seal numbers with "/", so seals 111 and 222 give "111/222". The trailing slash
            // is removed, and with no seals the register is omitted.
            if (CteData.infCTeNorm != null && CteData.infCTeNorm.rodo != null)
            {
                var nLacre = "";
                foreach (CTeLacRodo103VO rodoLac in CteData.infCTeNorm.rodo.lacRodo)
                {
                    nLacre += (rodoLac.nLacre + "/");
                }
                if (nLacre.Length > 0)
                {
                    nLacre = nLacre.Remove(nLacre.Length - 1);
                    sb.Append("<register><attribute>INFCTENORM_RODO_VEIC_LACRODO_NLACRE</attribute><value>" + nLacre + "</value></register>");
                }
            }

            // This call order fixes the order of the three blocks in the output.
            GetTomadorRegisters(sb);
            GetLocRetExpedRegisters(sb);
            GetLocEntRecebRegisters(sb);
        }

        /// <summary>
        /// Fills the pickup block from the expedidor when present, otherwise from the locRet of the
        /// first note under rem. With neither, an empty block titled EXPEDIDOR is still written.
        /// </summary>
        private void GetLocRetExpedRegisters(StringBuilder sb)
        {
            var locRetExped = new CTeLocRetExpedOrLocEntReceb103VO();
            locRetExped.titulo = "EXPEDIDOR";

            if (CteData.exped != null)
            {
                locRetExped.CNPJ = CteData.exped.CNPJ;
                locRetExped.CPF = CteData.exped.CPF;
                locRetExped.IE = CteData.exped.IE;
                locRetExped.xNome = CteData.exped.xNome;
                locRetExped.fone = CteData.exped.fone;
                locRetExped.xLgr = CteData.exped.enderExped.xLgr;
                locRetExped.nro = CteData.exped.enderExped.nro;
                locRetExped.xCpl = CteData.exped.enderExped.xCpl;
                locRetExped.xBairro = CteData.exped.enderExped.xBairro;
                locRetExped.cMun = CteData.exped.enderExped.cMun;
                locRetExped.xMun = CteData.exped.enderExped.xMun;
                locRetExped.CEP = CteData.exped.enderExped.CEP;
                locRetExped.UF = CteData.exped.enderExped.UF;
                locRetExped.cPais = CteData.exped.enderExped.cPais;
                locRetExped.xPais = CteData.exped.enderExped.xPais;
                // Reuses the address already joined by ConcatenateFields, whose xMun already
                // carries the UF.
                locRetExped.endereco = CteData.exped.enderExped.endereco;
            }
            else if (CteData.rem != null && CteData.rem.infNF.Count > 0)
            {
                // Only the first note is consulted. Its locRet address is joined here because
                // ConcatenateFields does not touch it.
                var infNF = (CTeInfNF103VO)CteData.rem.infNF[0];
                if (infNF.locRet != null)
                {
                    locRetExped.titulo = "LOCAL DE RETIRADA";
                    locRetExped.CNPJ = infNF.locRet.CNPJ;
                    locRetExped.CPF = infNF.locRet.CPF;
                    locRetExped.xNome = infNF.locRet.xNome;
                    locRetExped.xLgr = infNF.locRet.xLgr;
                    locRetExped.nro = infNF.locRet.nro;
                    locRetExped.xCpl = infNF.locRet.xCpl;
                    locRetExped.xBairro = infNF.locRet.xBairro;
                    locRetExped.cMun = infNF.locRet.cMun;
                    locRetExped.xMun = infNF.locRet.xMun;
                    locRetExped.UF = infNF.locRet.UF;
                    locRetExped.endereco = locRetExped.xLgr + " " + locRetExped.nro + " " + locRetExped.xCpl + " " + locRetExped.xBairro;
                    locRetExped.xMun = locRetExped.xMun + " " + locRetExped.UF;
                }
            }

            ProcessGenerateType(
                locRetExped.GetType(),
                string.Empty,
                "locRetExped",
                locRetExped,
                sb);
        }

        /// <summary>
        /// Follows the same pattern for delivery: the recebedor first, else dest.locEnt under the
        /// LOCAL DE ENTREGA title, otherwise an empty RECEBEDOR block.
        /// </summary>
        private void GetLocEntRecebRegisters(StringBuilder sb)
        {
            var locEntReceb = new CTeLocRetExpedOrLocEntReceb103VO();
            locEntReceb.titulo = "RECEBEDOR";
            if (CteData.receb != null)
            {
                locEntReceb.CNPJ = CteData.receb.CNPJ;
                locEntReceb.CPF = CteData.receb.CPF;
                locEntReceb.IE = CteData.receb.IE;
                locEntReceb.xNome = CteData.receb.xNome;
                locEntReceb.fone = CteData.receb.fone;
                locEntReceb.xLgr = CteData.receb.enderReceb.xLgr;
                locEntReceb.nro = CteData.receb.enderReceb.nro;
                locEntReceb.xCpl = CteData.receb.enderReceb.xCpl;
                locEntReceb.xBairro = CteData.receb.enderReceb.xBairro;
                locEntReceb.cMun = CteData.receb.enderReceb.cMun;
                locEntReceb.xMun = CteData.receb.enderReceb.xMun;
                locEntReceb.CEP = CteData.receb.enderReceb.CEP;
                locEntReceb.UF = CteData.receb.enderReceb.UF;
                locEntReceb.cPais = CteData.receb.enderReceb.cPais;
                locEntReceb.xPais = CteData.receb.enderReceb.xPais;
                locEntReceb.endereco = CteData.receb.enderReceb.endereco;
            }
            else if (CteData.dest != null && CteData.dest.locEnt != null)
            {
                locEntReceb.titulo = "LOCAL DE ENTREGA";
                locEntReceb.CNPJ = CteData.dest.locEnt.CNPJ;
                locEntReceb.CPF = CteData.dest.locEnt.CPF;
                locEntReceb.xNome = CteData.dest.locEnt.xNome;
                locEntReceb.xLgr = CteData.dest.locEnt.xLgr;
                locEntReceb.nro = CteData.dest.locEnt.nro;
                locEntReceb.xCpl = CteData.dest.locEnt.xCpl;
                locEntReceb.xBairro = CteData.dest.locEnt.xBairro;
                locEntReceb.cMun = CteData.dest.locEnt.cMun;
                locEntReceb.xMun = CteData.dest.locEnt.xMun;
                locEntReceb.UF = CteData.dest.locEnt.UF;
                locEntReceb.endereco = locEntReceb.xLgr + " " + locEntReceb.nro + " " + locEntReceb.xCpl + " " + locEntReceb.xBairro;
                locEntReceb.xMun = locEntReceb.xMun + " " + locEntReceb.UF;
            }

            ProcessGenerateType(
               locEntReceb.GetType(),
               string.Empty,
               "locEntReceb",
               locEntReceb,
               sb);
        }

        /// <summary>
        /// Builds the tomador block from toma4 when present. Otherwise toma03.toma selects the
        /// party: "0" rem, "1" exped, "2" receb, "3" dest. Any other code leaves every field empty,
        /// and the selected party must exist or the field access fails.
        /// </summary>
        private void GetTomadorRegisters(StringBuilder sb)
        {
            var tomador = new CTeTomador103VO();
            if (CteData.ide.toma4 != null)
            {
                tomador.CEP = CteData.ide.toma4.enderToma.CEP;
                tomador.CNPJ = CteData.ide.toma4.CNPJ;
                tomador.CPF = CteData.ide.toma4.CPF;
                // endereco is rebuilt from its parts here rather than read from
                // enderToma.endereco.
                tomador.endereco = CteData.ide.toma4.enderToma.xLgr + " " + CteData.ide.toma4.enderToma.nro + " " + CteData.ide.toma4.enderToma.xCpl + " " + CteData.ide.toma4.enderToma.xBairro;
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
                        tomador.endereco = CteData.rem.enderReme.xLgr + " " + CteData.rem.enderReme.nro + " " + CteData.rem.enderReme.xCpl + " " + CteData.rem.enderReme.xBairro;
                        tomador.fone = CteData.rem.fone;
                        tomador.IE = CteData.rem.IE;
                        tomador.UF = CteData.rem.enderReme.UF;
                        tomador.xFant = CteData.rem.xFant;
                        // enderReme.xMun already has the UF appended by ConcatenateFields, unlike
                        // the toma4 path.
                        tomador.xMun = CteData.rem.enderReme.xMun;
                        tomador.xNome = CteData.rem.xNome;
                        tomador.xPais = CteData.rem.enderReme.xPais;
                        break;
                    // Unlike case "0", xFant is not copied for exped, receb or dest.
                    case "1":
                        tomador.CEP = CteData.exped.enderExped.CEP;
                        tomador.CNPJ = CteData.exped.CNPJ;
                        tomador.CPF = CteData.exped.CPF;
                        tomador.endereco = CteData.exped.enderExped.xLgr + " " + CteData.exped.enderExped.nro + " " + CteData.exped.enderExped.xCpl + " " + CteData.exped.enderExped.xBairro;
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
                        tomador.endereco = CteData.receb.enderReceb.xLgr + " " + CteData.receb.enderReceb.nro + " " + CteData.receb.enderReceb.xCpl + " " + CteData.receb.enderReceb.xBairro;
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
                        tomador.endereco = CteData.dest.enderDest.xLgr + " " + CteData.dest.enderDest.nro + " " + CteData.dest.enderDest.xCpl + " " + CteData.dest.enderDest.xBairro;
                        tomador.fone = CteData.dest.fone;
                        tomador.IE = CteData.dest.IE;
                        tomador.UF = CteData.dest.enderDest.UF;
                        tomador.xMun = CteData.dest.enderDest.xMun;
                        tomador.xNome = CteData.dest.xNome;
                        tomador.xPais = CteData.dest.enderDest.xPais;
                        break;
                }
            }

            // The _COLD copies are taken after the branch, so they match whichever source was
            // chosen.
            tomador.CNPJ_COLD = tomador.CNPJ;
            tomador.CPF_COLD = tomador.CPF;

            ProcessGenerateType(
                tomador.GetType(),
                string.Empty,
                "tomador",
                tomador,
                sb);
        }
    }
}
