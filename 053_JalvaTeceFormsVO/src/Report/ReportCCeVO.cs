/*
 * Holds one correction letter event for a report: key, protocol, event time and correction text,
 * rendered as one line split by @QUEBRA@ whose columns match GetReportColumns.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.Report
{
    public class ReportCCeVO
    {
        public ReportCCeVO() { }

        /// <summary>
        /// Takes the nine characters starting at index 28 of chNFe; a null key, or one shorter than
        /// 37 characters, throws.
        /// </summary>
        public string docNumber { get { return this.chNFe.Substring(28, 9); } }
        public string chNFe { get; set; }
        public string nProt { get; set; }
        public DateTime dhRegEvento { get; set; }
        public string xCorrecao { get; set; }

        public override string ToString()
        {
            return
                this.docNumber + "@QUEBRA@" +
                this.chNFe + "@QUEBRA@" +
                this.nProt + "@QUEBRA@" +
                this.dhRegEvento.ToString("dd/MM/yyyy HH:mm:ss") + "@QUEBRA@" +
                this.xCorrecao;
        }

        /// <summary>
        /// The first column has an empty path because the note number comes from docNumber, which
        /// is cut from the key rather than read from a path.
        /// </summary>
        public Dictionary<string, string> GetReportColumns()
        {
            return new Dictionary<string, string>
            {
                { "", "Número da Nota"},
                { "procEventoNFe/retEvento/infEvento/chNFe", "Chave NF-e"},
                { "procEventoNFe/retEvento/infEvento/nProt", "Número Protocolo"},
                { "procEventoNFe/retEvento/infEvento/dhRegEvento", "Data Evento"},
                { "procEventoNFe/evento/infEvento/detEvento/xCorrecao", "Descrição Carta Correção"}
            };
        }
    }
}
