/*
 * Holds one NF-e manifestation event row, and ToString flattens it into nine fields joined by the
 * @QUEBRA@ marker. GetReportColumns lists a source path and a label for each of those nine fields,
 * in the same order.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.Report
{
    public class ReportManifestationVO
    {
        public string chNFe { get; set; }
        public DateTime dhEvento { get; set; }
        public string matriz { get; set; }
        public string filial { get; set; }
        public string tpEvento { get; set; }
        public string descEvento { get; set; }
        public DateTime dhRegEvento { get; set; }
        public string cStat { get; set; }
        public string xJust { get; set; }

        /// <summary>
        /// Both dates are always formatted, so an unset one prints as 01/01/0001 00:00:00. No
        /// culture is passed, so '/' and ':' follow the current culture.
        /// </summary>
        public override string ToString()
        {
            return chNFe + "@QUEBRA@"
                + dhEvento.ToString("dd/MM/yyyy HH:mm:ss") + "@QUEBRA@"
                + matriz + "@QUEBRA@"
                + filial + "@QUEBRA@"
                + tpEvento + "@QUEBRA@"
                + descEvento + "@QUEBRA@"
                + dhRegEvento.ToString("dd/MM/yyyy HH:mm:ss") + "@QUEBRA@"
                + cStat + "@QUEBRA@"
                + xJust;
        }

        /// <summary>
        /// Returns a new dictionary on each call. Add rejects repeated keys, so the nine keys must
        /// stay distinct.
        /// </summary>
        public Dictionary<string, string> GetReportColumns()
        {
            return new Dictionary<string, string>
            {
                { "procEventoNFe/retEvento/infEvento/chNFe", "ChaveNFe" },
                { "procEventoNFe/evento/infEvento/dhEvento", "DataEmissao" },
                { "Matriz", "Matriz" },
                { "Filial", "Filial" },
                { "procEventoNFe/evento/infEvento/tpEvento", "Codigo Evento" },
                { "procEventoNFe/evento/infEvento/detEvento/descEvento", "Descriçao Evento" },
                { "procEventoNFe/retEvento/infEvento/dhRegEvento", "Data Registro" },
                { "procEventoNFe/retEvento/infEvento/cStat", "Status Evento" },
                { "procEventoNFe/evento/infEvento/detEvento/xJust", "Justificativa Evento" }
            };
        }
    }

}
