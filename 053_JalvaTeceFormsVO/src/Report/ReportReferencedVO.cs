/*
 * Holds one row for an NF-e that references other NF-e keys, and ToString flattens it into eleven
 * @QUEBRA@-separated fields. Two derived properties turn the refNFe list into text: one joins the
 * keys with ';', and the other joins the document numbers cut from each key. GetReportColumns
 * names the same eleven columns in order, with alternate paths for the key and the protocol
 * number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JalvaTec.eForms.VO.Report
{
    public class ReportReferencedVO
    {

        public string CNPJFilial { get; set; }
        public string CNPJEmit { get; set; }
        public string xNome { get; set; }
        public string chNFe { get; set; }
        public string nProt { get; set; }
        public string nNF { get; set; }
        public string vProd { get; set; }
        public DateTime dhEmi { get; set; }
        public string natOp { get; set; }
        public List<string> refNFe { get; set; }
        public string _refNFe
        {
            get
            {
                if (refNFe != null)
                    return string.Join(";", refNFe);
                else
                    return string.Empty;
            }
        }
        public List<string> nNFRef { get; set; }
        public string _nNFRef
        {
            get
            {
                // Derives from refNFe, the same list that _refNFe uses. Substring(25, 9) takes the
                // nine characters that follow the first 25, which in the 44-digit NF-e access key
                // are the document number. A key shorter than 34 characters throws
                // ArgumentOutOfRangeException, and a null list gives empty text.
                if (refNFe != null)
                    return string.Join(";", refNFe.Select(nf => nf.Substring(25, 9)));
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Parses with the invariant culture and rewrites in pt-BR form, so vProd "150.5" with two
        /// places becomes "150,50". Text that fails to parse, including null, is returned
        /// unchanged.
        /// </summary>
        private string FormatToDecimal(string value, int decimalPlaces)
        {
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result))
                return result.ToString(string.Format("F{0}", decimalPlaces), new CultureInfo("pt-BR"));

            return value;
        }

        /// <summary>
        /// vProd is written with two decimals. dhEmi is always formatted, so an unset value prints
        /// as 01/01/0001 00:00:00.
        /// </summary>
        public override string ToString()
        {
            return CNPJFilial + "@QUEBRA@"
                + CNPJEmit + "@QUEBRA@"
                + xNome + "@QUEBRA@"
                + chNFe + "@QUEBRA@"
                + nProt + "@QUEBRA@"
                + nNF + "@QUEBRA@"
                + FormatToDecimal(vProd, 2) + "@QUEBRA@"
                + string.Format("{0:dd/MM/yyyy HH:mm:ss}@QUEBRA@", dhEmi)
                + natOp + "@QUEBRA@"
                + _refNFe + "@QUEBRA@"
                + _nNFRef;
        }

        public Dictionary<string, string> GetReportColumns()
        {
            return new Dictionary<string, string>
            {
                { "NFe/infNFe/dest/CNPJ", "CNPJ Filial" },
                { "NFe/infNFe/emit/CNPJ", "CNPJ Emitente" },
                { "NFe/infNFe/emit/xNome", "Razão Social Emitente" },
                { "protNFe/infProt/chNFe", "Chave NF-e" },
                { "infProt/chNFe", "Chave NF-e" },
                { "protNFe/infProt/nProt", "Número Protocolo" },
                { "infProt/nProt", "Número Protocolo" },
                { "NFe/infNFe/ide/nNF", "Número da Nota" },
                { "NFe/infNFe/total/ICMSTot/vProd", "Valor Nota" },
                { "NFe/infNFe/ide/dhEmi", "Data Emissão" },
                { "NFe/infNFe/ide/natOp", "Natureza da Operação" },
                { "NFe/infNFe/ide/NFref/refNFe", "NF-e Referenciada" },
                { "referenciadas", "Números Notas Referenciadas" }
            };
        }
    }

}
