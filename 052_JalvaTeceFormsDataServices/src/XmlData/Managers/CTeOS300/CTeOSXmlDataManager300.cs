/*
 * Turns a CT-e OS XML document into a flat text of register elements, each an attribute name, a
 * value and sometimes a datatype, appended to one StringBuilder that Execute saves in XmlData.
 * Execute builds the infCte and infCTeSupl value objects from their elements, adjusts infCte
 * values through ConcatenateFields, and has the base class write both objects as registers. It
 * then adds route, key, emission-mode, barcode and protocol registers. The order matters:
 * SetCSTDescription rewrites text already in the buffer, so it must run last. The base class calls
 * GetRegisterValueOnlyXMLData back to add derived registers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeOS300
{
    /// <summary>
    /// Holds the results of the last Execute call in public properties, so each call replaces them.
    /// </summary>
    public class CTeOSXmlDataManager300: AbstractXmlDataManager
    {
        /// <summary>
        /// Set by Execute and then read by every private step, so those steps are only valid after
        /// Execute has created it.
        /// </summary>
        public CTeOS_300_infCTe_VO CteData { get; set; }
        public CTeOS_300_InfCTeSupl_VO CteInfCTeSuplData { get; set; }
        public String XmlData { get; set; }

        /// <summary>
        /// Returns shared dictionaries from CTeOS300Mapper rather than per-instance copies, so
        /// changes through any manager are visible to all.
        /// </summary>
        public override IDictionary<string, Hashtable> CodeFields { get => CTeOS300Mapper.GlobalCodeFields; }

        public override IDictionary<string, Type> ArrayListTypes { get => CTeOS300Mapper.GlobalArrayListTypes; }

        public override IDictionary<string, string> Attributes { get => CTeOS300Mapper.GlobalAttributes; }

        public CTeOSXmlDataManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        /// <summary>
        /// isCentral only changes which emission-mode and protocol registers GetSpecialRegisters
        /// writes for emission type "4" and other non-normal types.
        /// </summary>
        public void Execute(XDocument xDoc, bool isCentral = false)
        {
            //Extrai os dados do XML do CT-e e monta uma lista de valores parecida com a saída do OCR
            var strOut = new StringBuilder();

            #region INFCTE

            CteData = new CTeOS_300_infCTe_VO();
            var infCte = xDoc.FindElement("infCte");

            // ConcatenateFields runs between filling and generating, so the joined city and
            // address values are what reach the output.
            this.ProcessType(CteData.GetType(), "infCte", CteData, infCte);

            this.ConcatenateFields();

            this.ProcessGenerateType(CteData.GetType(), string.Empty, "infCte", CteData, strOut, -1, -1);

            #endregion

            #region INFCTESUPL

            CteInfCTeSuplData = new CTeOS_300_InfCTeSupl_VO();
            var infCTeSupl = xDoc.FindElement("infCTeSupl", true);

            this.ProcessType(CteInfCTeSuplData.GetType(), "infCTeSupl", CteInfCTeSuplData, infCTeSupl);

            this.ProcessGenerateType(CteInfCTeSuplData.GetType(), string.Empty, "infCTeSupl", CteInfCTeSuplData, strOut, -1, -1);

            #endregion

            // These steps append after the generated registers, and the later steps also read
            // CteData fields that the earlier steps filled.
            this.SetInfPercurso(strOut);

            this.GetSpecialRegisters(strOut, infCte, isCentral);

            this.SetCSTDescription(strOut);

            XmlData = strOut.ToString();
        }

        private void SetInfPercurso(StringBuilder sb)
        {
            // Joins every route state with "-", so entries "AA" and "BB" give the value "AA-BB". A
            // present but empty list still writes the register with an empty value.
            var lstUFPer = new List<string>();
            
            if (CteData.ide.infPercurso != null) {
                foreach (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300.CTeOS_300_infCTe_ide_infPercurso_VO infPercurso in CteData.ide.infPercurso)
                {
                    lstUFPer.Add(infPercurso.UFPer);
                }

                sb.Append("<register><attribute>IDE_INFPERCURSO_UFPER</attribute><value>" + string.Join("-", lstUFPer) + "</value></register>");
            }
        }
        /// <summary>
        /// Acts only when codes are turned into text. It replaces every "ICMS outros" value already
        /// in the buffer, with ICMSOutraUF checked before ICMSSN.
        /// </summary>
        private void SetCSTDescription(StringBuilder sb)
        {
            if (this.ConvertCodesToString)
            {
                if(CteData.imp.ICMS.ICMSOutraUF != null)
                {
                    sb.Replace("<value>ICMS outros</value>", "<value>ICMS Outra UF</value>");
                }
                else if(CteData.imp.ICMS.ICMSSN != null)
                {
                    sb.Replace("<value>ICMS outros</value>", "<value>ICMS Simples Nacional</value>");
                }
            }
        }

        /// <summary>
        /// Appends " " plus the state to each city, so "Cidade" and "XX" become "Cidade XX".
        /// GetRegisterValueOnlyXMLData later cuts those last three characters off again for the
        /// IDE_XMUNINI and IDE_XMUNFIM registers.
        /// </summary>
        private void ConcatenateFields()
        {
            // Concatena Nome Município + Sigla Estado para Origem e Destino
            CteData.ide.xMunIni += " " + CteData.ide.UFIni;
            CteData.ide.xMunFim += " " + CteData.ide.UFFim;

            // string.Join keeps empty and null parts as empty strings, so a missing complement
            // still leaves its separator.
            CteData.emit.enderEmit.endereco = string.Join(" ", new[] { CteData.emit.enderEmit.xLgr, CteData.emit.enderEmit.nro, CteData.emit.enderEmit.xCpl, CteData.emit.enderEmit.xBairro });

            CteData.emit.enderEmit.enderecoLogradouro = string.Join(" ", new[] { CteData.emit.enderEmit.xLgr, CteData.emit.enderEmit.nro, CteData.emit.enderEmit.xCpl });

            // The tomador address uses ", " separators and leaves out a blank complement, e.g.
            // "Rua, 10, Centro".
            if (this.CteData.toma != null && this.CteData.toma.enderToma != null)
            {
                String endereco = CteData.toma.enderToma.xLgr + ", " + CteData.toma.enderToma.nro + ", ";

                if (!String.IsNullOrWhiteSpace(CteData.toma.enderToma.xCpl))
                    endereco += CteData.toma.enderToma.xCpl + ", ";

                endereco += CteData.toma.enderToma.xBairro;
                CteData.toma.enderToma.endereco = endereco;

                this.CteData.toma.enderToma.enderecoLogradouro = string.Join(" ", new[] { CteData.toma.enderToma.xLgr, CteData.toma.enderToma.nro, CteData.toma.enderToma.xCpl });
            }
        }

        /// <summary>
        /// Writes the key, barcode and mask registers, the emission-mode text, test-environment
        /// notices, the modal subtype and two protocol registers.
        /// </summary>
        private void GetSpecialRegisters(StringBuilder sb, XElement infCte, Boolean isCentral)
        {
            String chaveCTe = infCte.FindAttribute("Id").ValueOrDefault();
            sb.Append("<register><attribute>IDE_ID</attribute><value>" + chaveCTe + "</value></register>");

            // Drops the first three characters of the Id. The mask below then reads eleven groups
            // of four, so the rest must be at least 44 characters or Substring throws.
            chaveCTe = chaveCTe.Substring(3, chaveCTe.Length - 3);
            sb.Append("<register><attribute>IDE_REFCTECB</attribute><value>" + chaveCTe + "</value><datatype>CB_128C</datatype></register>");
            var chaveNfeMask = chaveCTe.Substring(0, 4) +
                               " " + chaveCTe.Substring(4, 4) +
                               " " + chaveCTe.Substring(8, 4) +
                               " " + chaveCTe.Substring(12, 4) +
                               " " + chaveCTe.Substring(16, 4) +
                               " " + chaveCTe.Substring(20, 4) +
                               " " + chaveCTe.Substring(24, 4) +
                               " " + chaveCTe.Substring(28, 4) +
                               " " + chaveCTe.Substring(32, 4) +
                               " " + chaveCTe.Substring(36, 4) +
                               " " + chaveCTe.Substring(40, 4);
            sb.Append("<register><attribute>IDE_REFCTEMASK</attribute><value>" + chaveNfeMask + "</value></register>");

            var litTpEmis = string.Empty;

            // Only emission types "5", "1", "7", "8" and "4" get DESC registers. Any other type
            // leaves litTpEmis empty, so IDE_LITTPEMIS is written empty.
            if (CteData.ide.tpEmis.Equals("5"))
            {
                string motivoContigencia;
                try
                {
                    // Reads dhCont by position: the year from characters 0 to 3, the month from 5
                    // and 6, the day from 8 and 9, and the time from position 11 on. A value in
                    // yyyy-MM-ddTHH:mm:ss form fits this. Any exception here, such as a short or
                    // null value, just drops the reason text.
                    var hora = CteData.ide.dhCont.Substring(11);
                    var data = CteData.ide.dhCont;
                    motivoContigencia = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}", CteData.ide.xJust, data.Substring(8, 2), data.Substring(5, 2), data.Substring(0, 4), hora);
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

                // litTpEmis is never empty here, so the barcode is skipped only when there is no
                // tomador.
                this.PutContingencyBarCode(sb, litTpEmis);

                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Dados do CT-e</value></register>");
            }
            else if (CteData.ide.tpEmis.Equals("1") || CteData.ide.tpEmis.Equals("7") || CteData.ide.tpEmis.Equals("8"))
            {
                sb.Append("<register><attribute>DESC_CAMPO1</attribute><value>Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em https://dfe-portal.svrs.rs.gov.br/CTE/Consulta </value></register>");
                sb.Append("<register><attribute>DESC_CAMPO2</attribute><value>Protocolo de Autorização de Uso</value></register>");
            }
            else if (CteData.ide.tpEmis.Equals("4"))
            {
                string motivoContigencia;
                try
                {
                    var hora = CteData.ide.dhCont.Substring(11);
                    var data = CteData.ide.dhCont;
                    motivoContigencia = string.Format(" - Motivo: {0} em {1}/{2}/{3} às {4}", CteData.ide.xJust, data.Substring(8, 2), data.Substring(5, 2), data.Substring(0, 4), hora);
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

                // For type "4", central processing prints the same consultation text as normal
                // emission, and other processing prints the contingency barcode.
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

            if (CteData.ide.tpAmb == "2")
            {
                sb.Append("<register><attribute>IDE_TPAMB_DESC1</attribute><value>SEM VALOR FISCAL</value></register>");
                sb.Append("<register><attribute>IDE_TPAMB_DESC2</attribute><value>DACTE gerado em ambiente de homologação</value></register>");
            }

            sb.Append("<register><attribute>IDE_LITTPEMIS</attribute><value>" + litTpEmis + "</value></register>");

            if(this.CteData.infCTeNorm != null)
            {
                // MODAL_SUBTIPO is written only for modal "01" or "02" with infCTeNorm present. It
                // is "0" when rodoOS exists and empty otherwise.
                if (this.CteData.ide.modal.Equals("01") || this.CteData.ide.modal.Equals("02"))
                {
                    var tipo = string.Empty;
                    if (this.CteData.infCTeNorm.infModal?.rodoOS != null)
                    {
                        tipo = "0";
                    }

                    sb.Append("<register><attribute>MODAL_SUBTIPO</attribute><value>" + tipo + "</value></register>");
                    sb.Append(Environment.NewLine);
                }
            }

            sb.Append(Environment.NewLine);

            // msgRePrint and nProt come straight from the raw XML ide element, not from the value
            // object.
            var msgRePrint = infCte.FindChild("ide").FindChild("msgRePrint").ValueOrDefault();
            if (!string.IsNullOrWhiteSpace(msgRePrint))
            {
                GetRegisterValue(sb, "MSG_REPRINT", msgRePrint, -1);
            }

            var protocolo = infCte.FindChild("ide").FindChild("nProt").ValueOrDefault();
            // The _NPROTCOLD register always carries the protocol as read. The _NPROT register
            // below may blank it.
            sb.Append("<register><attribute>PROTCTE_INFPROT_NPROTCOLD</attribute><value>" + protocolo + "</value></register>" + Environment.NewLine);

            // The protocol in PROTCTE_INFPROT_NPROT stays for types "1", "6", "7" and "8", and for
            // "4" only when isCentral. Every other type gets an empty value.
            if (CteData.ide.tpEmis != "1" && CteData.ide.tpEmis != "6" && CteData.ide.tpEmis != "7" && CteData.ide.tpEmis != "8")
            {
                if (!isCentral)
                    protocolo = string.Empty;
                else
                {
                    if (isCentral && CteData.ide.tpEmis != "4")
                        protocolo = string.Empty;
                }
            }

            sb.Append("<register><attribute>PROTCTE_INFPROT_NPROT</attribute><value>" + protocolo + "</value></register>" + Environment.NewLine);
        }
        
        /// <summary>
        /// Builds a digit string from the tomador state code, the emission type, the CPF or CNPJ
        /// padded to 14, the total service value padded to 14, two flag digits and the emission
        /// day. A check digit goes on the end. With a two-digit state code that is 35 digits plus
        /// the check, which matches both the 35 weights in CalcVerifyDigit and the nine four-digit
        /// mask groups.
        /// </summary>
        private void PutContingencyBarCode(StringBuilder sb, string litTpEmis)
        {
            if (string.IsNullOrEmpty(litTpEmis) || CteData.toma == null)
                return;

            var barcode = string.Empty;
            var precoContigencia = "2"; //2 = sem valor

            // The value flag becomes "1" if any of ICMS00, ICMS90 or ICMSOutraUF has a tax value
            // above zero once separators are stripped. Stripping keeps the sign, so the test still
            // works.
            if ((CteData.imp.ICMS.ICMS00 != null && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS00.vICMS)) > 0) ||
                (CteData.imp.ICMS.ICMS90 != null && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMS90.vICMS)) > 0) ||
                (CteData.imp.ICMS.ICMSOutraUF != null && Convert.ToDouble(ClearValue(CteData.imp.ICMS.ICMSOutraUF.vICMSOutraUF)) > 0))
                precoContigencia = "1"; //1 = com valor
            
            var viagensConcluidas = "2"; //1 = sim e 2 = não

            var cpfCnpjToma = "";
            // A CPF is used when present, and the CNPJ otherwise.
            if (String.IsNullOrEmpty(CteData.toma.CPF))
                cpfCnpjToma = CteData.toma.CNPJ;
            else
                cpfCnpjToma = CteData.toma.CPF;

            barcode += this.GetcUF(CteData.toma.enderToma.UF).ToString();
            barcode += CteData.ide.tpEmis;
            barcode += this.ClearValue(cpfCnpjToma).PadLeft(14, '0');
            barcode += this.ClearValue(CteData.vPrest.vTPrest).PadLeft(14, '0');
            barcode += precoContigencia;
            barcode += viagensConcluidas;
            // dhEmi must be exactly in "dd/MM/yyyy HH:mm:ss" form here, or ParseExact throws. Only
            // the two-digit day is used.
            barcode += DateTime.ParseExact(CteData.ide.dhEmi, "dd/MM/yyyy HH:mm:ss", null).ToString("dd");
            barcode += this.CalcVerifyDigit(barcode);

           
            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB");
            sb.Append("</attribute><value>");
            sb.Append(barcode);
            sb.Append("</value><datatype>CB_128C");
            sb.Append("</datatype></register>");
            sb.Append(Environment.NewLine);

            // Splits the 36 characters into nine groups of four separated by spaces for the
            // printed line. A shorter barcode makes Substring throw.
            var barCodeHex = barcode.Substring(0, 4) +
                             " " + barcode.Substring(4, 4) +
                             " " + barcode.Substring(8, 4) +
                             " " + barcode.Substring(12, 4) +
                             " " + barcode.Substring(16, 4) +
                             " " + barcode.Substring(20, 4) +
                             " " + barcode.Substring(24, 4) +
                             " " + barcode.Substring(28, 4) +
                             " " + barcode.Substring(32, 4);
            sb.Append("<register><attribute>");
            sb.Append("IDE_CTGCB_MASK");
            sb.Append("</attribute><value>");
            sb.Append(barCodeHex);
            sb.Append("</value></register>");
            sb.Append(Environment.NewLine);
        }
        /// <summary>
        /// Removes "/", ".", "-" and ",", so "1.234,56" becomes "123456" and a CNPJ-style number
        /// becomes digits only. A null value throws.
        /// </summary>
        private String ClearValue(String value)
        {
            return value.Replace("/", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace(",", string.Empty);
        }
        /// <summary>
        /// Multiplies each digit by the weight at its position and sums the products, then reduces
        /// the sum modulo 11. Remainder 0 or 1 gives digit 0, any other remainder r gives 11 - r.
        /// For example, a sum of 102 leaves 3 and gives 8, and a sum of 100 leaves 1 and gives 0. A
        /// non-digit character or an input longer than 35 characters throws.
        /// </summary>
        private String CalcVerifyDigit(String codeBar)
        {
            int[] pesos = { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int x = 0,
                mult = 0;

            for (int i = 0; i < codeBar.Length; i++)
            {
                mult = Convert.ToInt32(codeBar[i].ToString()) * pesos[i];
                x += mult;
            }

            int resto = x % 11,
                digitoverificador;

            if (resto > 1)
                digitoverificador = 11 - resto;
            else
                digitoverificador = 0;

            return Convert.ToString(digitoverificador);
        }

        /// <summary>
        /// Called per generated register. It adds extra registers derived from the value, based on
        /// the parent element name and attribute. Each branch uses the same index, so the derived
        /// registers line up with the source item.
        /// </summary>
        public override void GetRegisterValueOnlyXMLData(StringBuilder sb, string attr, string value, int index, string parentName, int counter = 0)
        {
            //Chave COMPLETA da NFe
            if (parentName == "infNFe" && attr == "DOCORIGELE_CHAVE")
            {
                //Numero NFE
                GetRegisterValue(sb, "DOCORIGELE_NDOC", value.Substring(25, 9).TrimStart(('0')), index);
                //Serie NFE
                GetRegisterValue(sb, "DOCORIGELE_SERIE", value.Substring(22, 3), index);
                //Tipo Documento ORIG
                GetRegisterValue(sb, "DOCORIG_TPDOC", "NFe", index);
            }

            //Chave COMPLETA do DCE
            if (parentName == "infDCe" && attr == "DOCORIGELE_CHAVE")
            {
                //Numero DCE
                GetRegisterValue(sb, "DOCORIGELE_NDOC", value.Substring(25, 9).TrimStart(('0')), index);
                //Serie DCE
                GetRegisterValue(sb, "DOCORIGELE_SERIE", value.Substring(22, 3), index);
                //Tipo Documento ORIG
                GetRegisterValue(sb, "DOCORIG_TPDOC", "DCe", index);
            }

            //NF Romaneio CPF/CNPJ Emitente
            if (parentName == "infNF" && attr == "DOCORIG_NROMA")
            {
                // Finds the first REM_CPFCNPJ register already in the buffer. Its 11 characters
                // plus "</attribute><value>" make 30, so the read starts at its value. The next 40
                // characters are reduced to digits, which requires that register to be written
                // before this one.
                string cpfCnpjEmit = sb.ToString().Substring(sb.ToString().IndexOf("REM_CPFCNPJ") + 30, 40).OnlyNumerics();
                GetRegisterValue(sb, "DOCORIG_CPFCNPJ", cpfCnpjEmit, index);

                //Tipo Documento ORIG
                GetRegisterValue(sb, "DOCORIG_TPDOC", "NF", index);
            }

            //DocOrigELE Chave CTE
            if (parentName == "idDocAntEle" && attr == "DOCORIGELE_CHAVE")
            {
                // A key under idDocAntEle only gets a document type. Number and series are split
                // out only for NFe and DCe keys.
                GetRegisterValue(sb, "DOCORIG_TPDOC", "CTe", index);
            }

            //Municipio ORIG 
            if (parentName == "ide" && attr == "IDE_ORIGEM" && !string.IsNullOrWhiteSpace(value))
                GetRegisterValue(sb, "IDE_XMUNINI", value.Substring(0, value.Length - 3), index);

            //Municipio DESTINO
            if (parentName == "ide" && attr == "IDE_DESTINO" && !string.IsNullOrWhiteSpace(value))
                GetRegisterValue(sb, "IDE_XMUNFIM", value.Substring(0, value.Length - 3), index);
        }
    }
}
