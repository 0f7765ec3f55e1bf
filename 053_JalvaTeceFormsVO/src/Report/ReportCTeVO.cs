/*
 * Holds one CT-e report row, mostly as raw strings, and flattens it into a single line whose
 * fields are joined by the @QUEBRA@ marker. Read-only properties derive report text from raw
 * values: an unset entry date becomes blank, status and type codes become labels, related keys are
 * joined with semicolons, and some columns are fixed placeholders. ToString reads these properties
 * and calls two private formatters: FormatToDecimal for totals and ICMS values, and
 * ReplaceDecimalSeparator for IBS/CBS values. GetReportColumns lists a source path and a label for
 * each column, in the same order that ToString writes them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JalvaTec.eForms.VO.Report
{
    public class ReportCTeVO
    {
        /// <summary>
        /// Numeric values are stored here as text. They are parsed with the invariant culture only
        /// when ToString runs, so setting them never fails, whatever their content.
        /// </summary>
        public string nCT { get; set; }
        public string serie { get; set; }
        public string eMonitor { get; set; }
        public string chCTe { get; set; }
        /// <summary>
        /// vTPrest and ValorLiquido are written with four fixed decimals in pt-BR form, for example
        /// "250.5" becomes "250,5000".
        /// </summary>
        public string vTPrest { get; set; }
        public string ValorLiquido { get; set; }
        /// <summary>
        /// ToString always writes dhEmi, so an unset value prints as 01/01/0001 00:00:00.
        /// DataEntrada is written through _DataEntrada, which blanks that case.
        /// </summary>
        public DateTime dhEmi { get; set; }
        public DateTime DataEntrada { get; set; }
        public string _DataEntrada
        {
            get
            {
                // DateTime.MinValue is what an unset DataEntrada holds, so this returns an empty
                // cell instead of 01/01/0001 00:00:00. No culture is passed to the format, so '/'
                // and ':' take the current culture's date and time separators.
                if (DataEntrada.Equals(DateTime.MinValue))
                    return string.Empty;
                else
                    return DataEntrada.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }
        /// <summary>
        /// The matrix and branch identity fields and the party fields below print exactly as
        /// stored, with no formatting or trimming.
        /// </summary>
        public string CNPJMatriz { get; set; }
        public string CNPJFilial { get; set; }
        public string RazaoSocialFilial { get; set; }
        public string UFFilial { get; set; }
        public string CNPJEmitente { get; set; }
        public string xNomeEmitente { get; set; }
        public string UFEmitente { get; set; }
        public string CNPJRemetente { get; set; }
        public string xNomeRemetente { get; set; }
        public string UFRemetente { get; set; }
        public string cMunRemetente { get; set; }
        public string xMunRemetente { get; set; }
        public string CNPJDestinatario { get; set; }
        public string xNomeDestinatario { get; set; }
        public string UFDestinatario { get; set; }
        public string cMunDestinatario { get; set; }
        public string xMunDestinatario { get; set; }
        public string CNPJTomador { get; set; }
        public string xNomeTomador { get; set; }
        public string UFTomador { get; set; }
        public string cMunTomador { get; set; }
        public string xMunTomador { get; set; }
        public string CNPJRecebedor { get; set; }
        public string xNomeRecebedor { get; set; }
        public string UFRecebedor { get; set; }
        public string cMunRecebedor { get; set; }
        public string xMunRecebedor { get; set; }
        public string CNPJExpedidor { get; set; }
        public string xNomeExpedidor { get; set; }
        public string UFExpedidor { get; set; }
        public string cMunExpedidor { get; set; }
        public string xMunExpedidor { get; set; }

        /// <summary>
        /// Fixed text: every row reports the integrity column as "Válido", whatever the other
        /// fields hold.
        /// </summary>
        public string integrityValidation { get { return "Válido"; } }
        public string validacaoSefaz { get; set; }

        public string _validacaoSefaz
        {
            get
            {
                // Maps the status code to a label: "100" gives Autorizado, "101" gives Cancelado
                // and "110" gives Denegado. Null or any code not listed falls to the default and
                // also reads Autorizado.
                switch (validacaoSefaz)
                {
                    case "100":
                        return "Autorizado";
                    case "101":
                        return "Cancelado";
                    case "110":
                        return "Denegado";
                    default:
                        return "Autorizado";
                }
            }
        }
        /// <summary>
        /// rfStatus, sintegraStatus and tpOperacao always return empty text. They still take their
        /// places in ToString, so the columns after them keep their positions.
        /// </summary>
        public string rfStatus { get { return ""; } }
        public string sintegraStatus { get { return ""; } }

        public string CFOP { get; set; }
        public string natOp { get; set; }
        public string tpOperacao { get { return ""; } }
        /// <summary>
        /// The ICMS groups 00, 20, 45, 60 and 90 each have their own set of fields. ToString passes
        /// every one of them through FormatToDecimal with four places, so a value such as "12.5"
        /// prints as "12,5000".
        /// </summary>
        public string CSTICMS00 { get; set; }
        public string vBCICMS00 { get; set; }
        public string pICMSICMS00 { get; set; }
        public string vICMSICMS00 { get; set; }
        public string CSTICMS20 { get; set; }
        public string vBCICMS20 { get; set; }
        public string pICMSICMS20 { get; set; }
        public string pRedBCICMS20 { get; set; }
        public string vICMSICMS20 { get; set; }
        public string CSTICMS45 { get; set; }
        public string CSTICMS60 { get; set; }
        public string vBCSTRetICMS60 { get; set; }
        public string pICMSSTRetICMS60 { get; set; }
        public string vICMSSTRetICMS60 { get; set; }
        public string vCredICMS60 { get; set; }
        public string CSTICMS90 { get; set; }
        public string vBCICMS90 { get; set; }
        public string pICMSICMS90 { get; set; }
        public string pRedBCICMS90 { get; set; }
        public string vICMSICMS90 { get; set; }
        public string vCredICMS90 { get; set; }


        /// <summary>
        /// Keys of related NF-e documents. ToString reads them only through _chNFeRelacionada.
        /// </summary>
        public List<string> chNFeRelacionada { get; set; }

        public string _chNFeRelacionada
        {
            get
            {
                // Joins the keys with ';', so ["A", "B"] gives "A;B". A null list gives empty
                // text, and so does an empty list, because string.Join over no items returns an
                // empty string.
                if (chNFeRelacionada != null)
                    return string.Join(";", chNFeRelacionada);
                else
                    return string.Empty;
            }
        }

        public string IETomador { get; set; }
        /// <summary>
        /// chCTeComp is labelled "Chave CTe Original" in GetReportColumns. Like xObs and the
        /// component name, it prints as stored.
        /// </summary>
        public string chCTeComp { get; set; }
        public string xObs { get; set; }
        public string xNomeComponente { get; set; }
        /// <summary>
        /// vComp prints as stored, not through FormatToDecimal, so it keeps its original decimal
        /// point and digit count.
        /// </summary>
        public string vComp { get; set; }
        public string proPred { get; set; }
        public string placa { get; set; }
        public string uf { get; set; }
        public string nProt { get; set; }
        /// <summary>
        /// The Outra UF values go through FormatToDecimal with four places, like the ICMS groups
        /// above.
        /// </summary>
        public string CSTICMSOutraUF { get; set; }
        public string pRedBCOutraUF { get; set; }
        public string vBCOutraUF { get; set; }
        public string pICMSOutraUF { get; set; }
        public string vICMSOutraUF { get; set; }
        /// <summary>
        /// tpEvento prints as stored. GetReportColumns labels its column "Prestação em Desacordo".
        /// </summary>
        public string tpEvento { get; set; }
        public string UFIni { get; set; }
        public string xTextoObsFisco { get; set; }
        public string UFFim { get; set; }
        /// <summary>
        /// Mirrors nCT, so the nDoc column always repeats the document number.
        /// </summary>
        public string nDoc { get { return nCT; } }
        public string tpCTe { get; set; }
        public string _tpCTe
        {
            get
            {
                // Maps tpCTe codes "0", "1" and "3" to labels. Any other code, such as "2", or
                // null returns empty text.
                if (tpCTe == "0")
                    return "Cte Normal";

                else if (tpCTe == "1")
                    return "Cte de Complemento de Valores";

                else if (tpCTe == "3")
                    return "Cte substituto";

                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// The IBS/CBS values are written through ReplaceDecimalSeparator, not FormatToDecimal, so
        /// they keep their original digits with no rounding or padding.
        /// </summary>
        public string cstIBSCBS { get; set; }
        public string cClassTribIBSCBS { get; set; }
        public string baseIBSCBS { get; set; }
        public string vIBS { get; set; }
        public string pCBS { get; set; }
        public string vCBS { get; set; }
        public string pIBSMun { get; set; }
        public string vIBSMun { get; set; }
        public string pIBSUF { get; set; }
        public string vIBSUF { get; set; }

        /// <summary>
        /// Parses value with the invariant culture, where '.' is the decimal point, then writes it
        /// with decimalPlaces fixed digits in pt-BR, where ',' is the decimal point and the F
        /// format adds no thousands separator. For example, "1234.5" with four places gives
        /// "1234,5000", and "0.123456" rounds to "0,1235". NumberStyles.Any also accepts a sign,
        /// surrounding whitespace, exponents and a ',' thousands separator, so "1,234.5" parses as
        /// 1234.5. Text that fails to parse, including null, is returned unchanged, and a null then
        /// concatenates as empty text.
        /// </summary>
        private string FormatToDecimal(string value, int decimalPlaces)
        {
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result))
                return result.ToString(string.Format("F{0}", decimalPlaces), new CultureInfo("pt-BR"));

            return value;
        }

        /// <summary>
        /// Swaps every '.' for ',' without parsing, so "0.9" becomes "0,9" with no padding or
        /// rounding. Null stays null, which concatenates as empty text.
        /// </summary>
        private string ReplaceDecimalSeparator(string value)
        {
            return value?.Replace('.', ',');
        }

        public override string ToString()
        {
            // Totals, ICMS and Outra UF values go through FormatToDecimal with four places, and
            // IBS/CBS values only get their '.' replaced by ','. dhEmi uses a format with no
            // culture, so its separators follow the current culture.
            return nCT + "@QUEBRA@"
                + serie + "@QUEBRA@"
                + eMonitor + "@QUEBRA@"
                + chCTe + "@QUEBRA@"
                + FormatToDecimal(vTPrest, 4) + "@QUEBRA@"
                + FormatToDecimal(ValorLiquido, 4) + "@QUEBRA@"
                + dhEmi.ToString("dd/MM/yyyy HH:mm:ss") + "@QUEBRA@"
                + _DataEntrada + "@QUEBRA@"
                + CNPJMatriz + "@QUEBRA@"
                + CNPJFilial + "@QUEBRA@"
                + RazaoSocialFilial + "@QUEBRA@"
                + UFFilial + "@QUEBRA@"
                + CNPJEmitente + "@QUEBRA@"
                + xNomeEmitente + "@QUEBRA@"
                + UFEmitente + "@QUEBRA@"
                + CNPJRemetente + "@QUEBRA@"
                + xNomeRemetente + "@QUEBRA@"
                + UFRemetente + "@QUEBRA@"
                + cMunRemetente + "@QUEBRA@"
                + xMunRemetente + "@QUEBRA@"
                + CNPJDestinatario + "@QUEBRA@"
                + xNomeDestinatario + "@QUEBRA@"
                + UFDestinatario + "@QUEBRA@"
                + cMunDestinatario + "@QUEBRA@"
                + xMunDestinatario + "@QUEBRA@"
                + CNPJTomador + "@QUEBRA@"
                + xNomeTomador + "@QUEBRA@"
                + UFTomador + "@QUEBRA@"
                + cMunTomador + "@QUEBRA@"
                + xMunTomador + "@QUEBRA@"
                + CNPJRecebedor + "@QUEBRA@"
                + xNomeRecebedor + "@QUEBRA@"
                + UFRecebedor + "@QUEBRA@"
                + cMunRecebedor + "@QUEBRA@"
                + xMunRecebedor + "@QUEBRA@"
                + CNPJExpedidor + "@QUEBRA@"
                + xNomeExpedidor + "@QUEBRA@"
                + UFExpedidor + "@QUEBRA@"
                + cMunExpedidor + "@QUEBRA@"
                + xMunExpedidor + "@QUEBRA@"
                + integrityValidation + "@QUEBRA@"
                + _validacaoSefaz + "@QUEBRA@"
                + rfStatus + "@QUEBRA@"
                + sintegraStatus + "@QUEBRA@"
                + CFOP + "@QUEBRA@"
                + natOp + "@QUEBRA@"
                + tpOperacao + "@QUEBRA@"
                + FormatToDecimal(CSTICMS00, 4) + "@QUEBRA@"
                + FormatToDecimal(vBCICMS00, 4) + "@QUEBRA@"
                + FormatToDecimal(pICMSICMS00, 4) + "@QUEBRA@"
                + FormatToDecimal(vICMSICMS00, 4) + "@QUEBRA@"
                + FormatToDecimal(CSTICMS20, 4) + "@QUEBRA@"
                + FormatToDecimal(vBCICMS20, 4) + "@QUEBRA@"
                + FormatToDecimal(pICMSICMS20, 4) + "@QUEBRA@"
                + FormatToDecimal(pRedBCICMS20, 4) + "@QUEBRA@"
                + FormatToDecimal(vICMSICMS20, 4) + "@QUEBRA@"
                + FormatToDecimal(CSTICMS45, 4) + "@QUEBRA@"
                + FormatToDecimal(CSTICMS60, 4) + "@QUEBRA@"
                + FormatToDecimal(vBCSTRetICMS60, 4) + "@QUEBRA@"
                + FormatToDecimal(pICMSSTRetICMS60, 4) + "@QUEBRA@"
                + FormatToDecimal(vICMSSTRetICMS60, 4) + "@QUEBRA@"
                + FormatToDecimal(vCredICMS60, 4) + "@QUEBRA@"
                + FormatToDecimal(CSTICMS90, 4) + "@QUEBRA@"
                + FormatToDecimal(vBCICMS90, 4) + "@QUEBRA@"
                + FormatToDecimal(pICMSICMS90, 4) + "@QUEBRA@"
                + FormatToDecimal(pRedBCICMS90, 4) + "@QUEBRA@"
                + FormatToDecimal(vICMSICMS90, 4) + "@QUEBRA@"
                + FormatToDecimal(vCredICMS90, 4) + "@QUEBRA@"
                + _chNFeRelacionada + "@QUEBRA@"
                + IETomador + "@QUEBRA@"
                + chCTeComp + "@QUEBRA@"
                + xObs + "@QUEBRA@"
                + xNomeComponente + "@QUEBRA@"
                + vComp + "@QUEBRA@"
                + proPred + "@QUEBRA@"
                + placa + "@QUEBRA@"
                + uf + "@QUEBRA@"
                + nProt + "@QUEBRA@"
                + FormatToDecimal(CSTICMSOutraUF, 4) + "@QUEBRA@"
                + FormatToDecimal(pRedBCOutraUF, 4) + "@QUEBRA@"
                + FormatToDecimal(vBCOutraUF, 4) + "@QUEBRA@"
                + FormatToDecimal(pICMSOutraUF, 4) + "@QUEBRA@"
                + FormatToDecimal(vICMSOutraUF, 4) + "@QUEBRA@"
                + tpEvento + "@QUEBRA@"
                + UFIni + "@QUEBRA@"
                + xTextoObsFisco + "@QUEBRA@"
                + UFFim + "@QUEBRA@"
                + nDoc + "@QUEBRA@"
                + _tpCTe + "@QUEBRA@"

                + ReplaceDecimalSeparator(cstIBSCBS) + "@QUEBRA@"
                + ReplaceDecimalSeparator(cClassTribIBSCBS) + "@QUEBRA@"
                + ReplaceDecimalSeparator(baseIBSCBS) + "@QUEBRA@"
                + ReplaceDecimalSeparator(vIBS) + "@QUEBRA@"
                + ReplaceDecimalSeparator(pCBS) + "@QUEBRA@"
                + ReplaceDecimalSeparator(vCBS) + "@QUEBRA@"
                + ReplaceDecimalSeparator(pIBSMun) + "@QUEBRA@"
                + ReplaceDecimalSeparator(vIBSMun) + "@QUEBRA@"
                + ReplaceDecimalSeparator(pIBSUF) + "@QUEBRA@"
                + ReplaceDecimalSeparator(vIBSUF);
        }

        /// <summary>
        /// Builds a new dictionary on every call, mapping each source path or internal name to its
        /// column label. It has 101 entries: the CT-e key and the protocol number each have two
        /// alternative paths with the same label. The resulting 99 distinct labels, in listed
        /// order, match the 99 fields that ToString writes. The collection initializer calls Add,
        /// which throws ArgumentException on a repeated key, so every key must stay unique.
        /// </summary>
        public Dictionary<string, string> GetReportColumns()
        {
            return new Dictionary<string, string>
            {
                { "CTe/infCte/ide/nCT", "Número da Nota" },
                { "CTe/infCte/ide/serie", "Série" },
                { "TypeEntry", "Forma de Entrada" },
                { "protCTe/infProt/chCTe", "Chave CT-e" },
                { "infProt/chCTe", "Chave CT-e" },
                { "CTe/infCte/vPrest/vTPrest", "ValorCTe" },
                { "valorLiquido", "ValorLiquido" },
                { "CTe/infCte/ide/dhEmi", "Data Emissão" },
                { "DhProcess", "Data Entrada" },
                { "matriz", "CNPJ Matriz" },
                { "filial", "CNPJ Filial" },
                { "xNomeFilial", "Razão Social Filial" },
                { "ufFilial", "UF Filial" },
                { "CTe/infCte/emit/CNPJ", "CNPJ Emitente" },
                { "CTe/infCte/emit/xNome", "Razão Social Emitente" },
                { "CTe/infCte/emit/enderEmit/UF", "UF Emitente" },
                { "CTe/infCte/rem/CNPJ", "CNPJ Remetente" },
                { "CTe/infCte/rem/xNome", "Razão Social Remetente" },
                { "CTe/infCte/rem/enderReme/UF", "UF Remetente" },
                { "CTe/infCte/rem/enderReme/cMun", "Cód Municipio Remetente" },
                { "CTe/infCte/rem/enderReme/xMun", "Municipio Remetente" },
                { "CTe/infCte/dest/CNPJ", "CNPJ Destinatário" },
                { "CTe/infCte/dest/xNome", "Razão Social Destinatário" },
                { "CTe/infCte/dest/enderDest/UF", "UF Destinatário" },
                { "CTe/infCte/dest/enderDest/cMun", "Cód Municipio Destinatário" },
                { "CTe/infCte/dest/enderDest/xMun", "Municipio Destinatário" },
                { "Tomador/CNPJ", "CNPJ Tomador" },
                { "Tomador/xNome", "Razão Social Tomador" },
                { "Tomador/UF", "UF Tomador" },
                { "Tomador/cMun", "Cód Municipio Tomador" },
                { "Tomador/xMun", "Municipio Tomador" },
                { "CTe/infCte/receb/CNPJ", "CNPJ Recebedor" },
                { "CTe/infCte/receb/xNome", "Razão Social Recebedor" },
                { "CTe/infCte/receb/enderReceb/UF", "UF Recebedor" },
                { "CTe/infCte/receb/enderReceb/cMun", "Cód Municipio Recebedor" },
                { "CTe/infCte/receb/enderReceb/xMun", "Municipio Recebedor" },
                { "CTe/infCte/exped/CNPJ", "CNPJ Expedidor" },
                { "CTe/infCte/exped/xNome", "Razão Social Expedidor" },
                { "CTe/infCte/exped/enderExped/UF", "UF Expedidor" },
                { "CTe/infCte/exped/enderExped/cMun", "Cód Municipio Expedidor" },
                { "CTe/infCte/exped/enderExped/xMun", "Municipio Expedidor" },
                { "Valido", "Validação Integridade" },
                { "status_cte", "Validação Sefaz" },
                { "statusReceita", "Status Receita Federal" },
                { "statusSintegra", "Status Sintegra" },
                { "CTe/infCte/ide/CFOP", "CFOP" },
                { "CTe/infCte/ide/natOp", "Natureza da Operação" },
                { "tpOperacao", "Tipo Operação" },
                { "CTe/infCte/imp/ICMS/ICMS00/CST", "ICMS00 CST" },
                { "CTe/infCte/imp/ICMS/ICMS00/vBC", "ICMS00 BC ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS00/pICMS", "ICMS00 % ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS00/vICMS", "ICMS00 Valor ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS20/CST", "ICMS20 CST" },
                { "CTe/infCte/imp/ICMS/ICMS20/vBC", "ICMS20 BC ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS20/pICMS", "ICMS20 % ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS20/pRedBC", "ICMS20 % Red BC" },
                { "CTe/infCte/imp/ICMS/ICMS20/vICMS", "ICMS20 Valor ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS45/CST", "ICMS45 CST" },
                { "CTe/infCte/imp/ICMS/ICMS60/CST", "ICMS60 CST" },
                { "CTe/infCte/imp/ICMS/ICMS60/vBCSTRet", "ICMS60 BC ICMS-ST" },
                { "CTe/infCte/imp/ICMS/ICMS60/pICMSSTRet", "ICMS60 % ICMS-ST" },
                { "CTe/infCte/imp/ICMS/ICMS60/vICMSSTRet", "ICMS60 Valor ICMS-ST" },
                { "CTe/infCte/imp/ICMS/ICMS60/vCred", "ICMS60 Cred ICMS-ST" },
                { "CTe/infCte/imp/ICMS/ICMS90/CST", "ICMS90 CST" },
                { "CTe/infCte/imp/ICMS/ICMS90/vBC", "ICMS90 BC ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS90/pICMS", "ICMS90 % ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS90/pRedBC", "ICMS90 % Red BC" },
                { "CTe/infCte/imp/ICMS/ICMS90/vICMS", "ICMS90 Valor ICMS" },
                { "CTe/infCte/imp/ICMS/ICMS90/vCred", "ICMS90 Cred ICMS" },
                { "CTe/infCte/infCTeNorm/infDoc/infNFe/chave", "NFe Atrelada" },
                { "Tomador/IE", "IE Tomador" },
                { "CTe/infCte/infCteComp/chCTe", "Chave CTe Original" },
                { "CTe/infCte/compl/xObs", "Observação" },
                { "CTe/infCte/vPrest/Comp/xNome", "Nome do Componente" },
                { "CTe/infCte/vPrest/Comp/vComp", "Valor do Componente" },
                { "CTe/infCte/infCTeNorm/infCarga/proPred", "Produto Predominante" },
                { "placa", "Placa" },
                { "uf", "UF" },
                { "protCTe/infProt/nProt", "Nr. Protocolo" },
                { "infProt/nProt", "Nr. Protocolo" },
                { "CTe/infCte/imp/ICMS/ICMSOutraUF/CST", "ICMS Outra CST" },
                { "CTe/infCte/imp/ICMS/ICMSOutraUF/pRedBCOutraUF", "ICMS Outra UF % Red BC" },
                { "CTe/infCte/imp/ICMS/ICMSOutraUF/vBCOutraUF", "ICMS Outra UF BC ICMS" },
                { "CTe/infCte/imp/ICMS/ICMSOutraUF/pICMSOutraUF", "ICMS Outra UF % ICMS" },
                { "CTe/infCte/imp/ICMS/ICMSOutraUF/vICMSOutraUF", "ICMS Outra UF Valor ICMS" },
                { "TPEVENTO", "Prestação em Desacordo" },
                { "CTe/infCte/ide/UFIni", "UF Início" },
                { "CTe/infCte/compl/ObsFisco/xTexto", "Informação Fisco" },
                { "CTe/infCte/ide/UFFim", "UF Fim" },
                { "nDoc", "nDoc" },
                { "CTe/infCte/ide/tpCTe", "Tipo CTe" },
                { "CTe/infCte/imp/IBSCBS/CST", "CST IBS CBS" },
                { "CTe/infCte/imp/IBSCBS/cClassTrib", "cClassTrib IBS CBS" },
                { "CTe/infCte/imp/IBSCBS/gIBSCBS/vBC", "Base IBS CBS" },
                { "CTe/infCte/imp/IBSCBS/gIBSCBS/vIBS", "Valor IBS" },
                { "CTe/infCte/imp/IBSCBS/gIBSCBS/gCBS/pCBS", "% CBS" },
                { "CTe/infCte/imp/IBSCBS/gIBSCBS/gCBS/vCBS", "Valor CBS" },
                { "CTe/infCte/imp/IBSCBS/gIBSCBS/gIBSMun/pIBSMun", "% IBS Municipal" },
                { "CTe/infCte/imp/IBSCBS/gIBSCBS/gIBSMun/vIBSMun", "Valor IBS Municipal" },
                { "CTe/infCte/imp/IBSCBS/gIBSCBS/gIBSUF/pIBSUF", "% IBS Estadual" },
                { "CTe/infCte/imp/IBSCBS/gIBSCBS/gIBSUF/vIBSUF", "Valor IBS Estadual" }
                
            };
        }
    }
}
