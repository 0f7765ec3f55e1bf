using System;
using System.Data;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// One number of a nullified range (G20): the documents stored for the CNPJ, series and number get the
    /// Nullify status (when asked), the range's statistics are recorded (when asked), and the number leaves
    /// the numbering-failure list. Returns the job of the first document found, or -1 when there is none.
    /// </summary>
    public partial class NullifyToolControl
    {
        /// <summary>cStat SEFAZ gives a homologated nullification.</summary>
        private const int NullifyHomologatedCStat = 102;

        private long ProcessNullifyForNumber(string cnpj, int serie, int number, DateTime dhRecbto, string nProt, string ano)
        {
            DataSet found = _logDocumentService.FindLogDocumentsByKind(cnpj, serie, number, 1);
            if (found == null || found.Tables.Count == 0 || found.Tables[0].Rows.Count == 0)
            {
                _notFoundDocuments = true;
                _log.DebugFormat("Documento do CNPJ {0} SERIE {1} NÚMERO {2} não encontrado na base", cnpj, serie, number);
                return -1;
            }

            long jobId = -1;
            foreach (DataRow row in found.Tables[0].Rows)
            {
                long logDocId = Convert.ToInt64(row["LOGDOCID"]);
                if (jobId < 0)
                    jobId = Convert.ToInt64(row["JOBID"]);

                if (chkInsertNullifyStatus.Checked && !_logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.Nullify))
                {
                    _logDocumentService.InsertLogMessageStatus(new LogDocumentStatusVO
                    {
                        DocumentId = logDocId,
                        Kind = LogDocumentStatusEnum.Nullify,
                        StatusDate = dhRecbto,
                        CStat = NullifyHomologatedCStat,
                        MsgDescription = "Inutilização de número homologada - protocolo " + nProt
                    });
                }
            }

            if (chkInsertStatistics.Checked)
            {
                string version = "2.00";
                int tpAmb = 1;
                GetVersionAndTpAmbInut(ref version, ref tpAmb, cnpj, serie, number);
                _statisticsService.InsertNullifyStatisticsItems(
                    GetRetInutXml(Convert.ToInt32(cmbState.Value), ano, cnpj, serie, number, number, dhRecbto, nProt, tpAmb, version),
                    rbNFe.Checked, jobId, tpAmb);
            }

            _docFailureService.DeleteFailure(cnpj, (short)serie, number);
            _log.DebugFormat("Inutilização registrada para CNPJ {0} SERIE {1} NÚMERO {2} (job {3})", cnpj, serie, number, jobId);
            return jobId;
        }
    }
}
