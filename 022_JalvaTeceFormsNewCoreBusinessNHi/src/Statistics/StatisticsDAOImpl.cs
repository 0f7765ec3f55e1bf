/*
 * Reads statistic records keyed by the fields that HelperXml extracts from an access key, plus the
 * issuer CNPJ split into base, order and check digit. Lookups narrow rows by those fields in the
 * database, then pick the row whose AccessKey equals the full key. Other methods filter by an
 * emission date range or test for an existing record in a final kind. Caught exceptions are
 * rethrown to the caller.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using NHibernate.Linq;

using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.LogGeneric;
using JalvaTec.eForms.New.Core.Exceptions;

using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Statistics;

using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Statistics {
    public class StatisticsDAOImpl : DaoBase<StatisticsVO>, IStatisticsDAO {
        public StatisticsVO GetStatisticsItem(string documentKey, StatisticsStatusEnum kind, StatisticsDocumentTypeEnum docType, AmbientTypeEnum tpAmb) {
            try {
                // The prefix is removed first, so both the field parsing and the final AccessKey
                // comparison use the bare key.
                documentKey = documentKey.RemoveDocumentKeyPrefix();

                string jm, model, serie, docNumber, emissionType;

                HelperXml.GetDocumentNumberFields(documentKey, out jm, out model, out serie, out docNumber, out emissionType);

                CNPJCPFAlfanumerico cnpjAlfa = HelperXml.GetParamsCNPJAlfa(jm);

                // DocNumber, Model, Serie and EmissionType are converted from the parsed text, so
                // each must hold a number for the query to run. The CNPJ parts come from jm
                // through GetParamsCNPJAlfa.
                var iq = base.CurrentSession.Query<StatisticsVO>().Where(s => s.DocType == docType && s.DocNumber == Convert.ToInt64(docNumber) && s.Model == Convert.ToInt16(model) && s.Serie == Convert.ToInt16(serie) && s.EmissionType == Convert.ToInt16(emissionType) && s.CNPJBase == cnpjAlfa.CnpjBase && s.CNPJOrdem == cnpjAlfa.CnpjOrdem && s.CNPJDV == cnpjAlfa.CnpjDv && s.TpAmb == tpAmb && s.Kind == kind);

                return iq.FirstOrDefault(x => x.AccessKey == documentKey);
            } catch (Exception e) {
                throw e;
            }
        }

        public List<StatisticsVO> FindStatisticsByInitialAndFinalDate(DateTime initialEmissionDate, DateTime finalEmissionDate) {
            try {
                // Both bounds are inclusive, so a final date at midnight leaves out rows emitted
                // later that same day.
                IQueryable<StatisticsVO> iq = base.CurrentSession.Query<StatisticsVO>().Where(s => s.EmissionDate >= initialEmissionDate && s.EmissionDate <= finalEmissionDate);

                List<StatisticsVO> statisticList = iq.ToList<StatisticsVO>();

                return statisticList;
            } catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// False when a statistic of the same access key, environment and document type already stands in a final kind
        /// (authorized, cancelled, closed, forbidden, nullified or rejected).
        /// </summary>
        public bool AllowInsertRejectedStatistic(string documentKey, AmbientTypeEnum tpAmb, StatisticsDocumentTypeEnum docType) {
            // A null or empty key skips the query and allows the insert.
            if (string.IsNullOrEmpty(documentKey)) return true;
            var kinds = new[] { StatisticsStatusEnum.Authorized, StatisticsStatusEnum.Cancelled, StatisticsStatusEnum.Closed, StatisticsStatusEnum.Forbidden, StatisticsStatusEnum.Nullified, StatisticsStatusEnum.Rejected };
            // The kinds array becomes an IN list, so the check runs as a single existence query.
            return !CurrentSession.Query<StatisticsVO>().Any(s => s.AccessKey == documentKey && s.TpAmb == tpAmb && s.DocType == docType && kinds.Contains(s.Kind));
        }

        public StatisticsVO FindExistingStatistic(StatisticsVO statisticItem) {
            try {
                // Uses the same match as GetStatisticsItem, but takes the fields from the given
                // item and the CNPJ parts from its CNPJStr.
                var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(statisticItem.CNPJStr);

                IQueryable<StatisticsVO> iq = base.CurrentSession.Query<StatisticsVO>().Where(s =>
                    s.DocType == statisticItem.DocType &&
                    s.Model == statisticItem.Model &&
                    s.EmissionType == statisticItem.EmissionType &&
                    s.Serie == statisticItem.Serie &&
                    s.DocNumber == statisticItem.DocNumber &&
                    s.Kind == statisticItem.Kind &&
                    s.TpAmb == statisticItem.TpAmb &&
                    s.CNPJBase == cnpjAlfa.CnpjBase && s.CNPJOrdem == cnpjAlfa.CnpjOrdem && s.CNPJDV == cnpjAlfa.CnpjDv);

                return iq.FirstOrDefault(x => x.AccessKey == statisticItem.AccessKey);
            } catch (Exception e) {
                throw e;
            }
        }
    }
}
