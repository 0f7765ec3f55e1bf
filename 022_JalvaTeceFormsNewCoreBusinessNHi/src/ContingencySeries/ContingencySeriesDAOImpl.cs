using System;
using System.Linq;
using NHibernate.Linq;
using JalvaTec.Services.Util;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Contingency;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.ContingencySeries;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.ContingencySeries
{
    /// <summary>
    /// Data access for backup document series, keyed by the company tax number split into its
    /// order, base and check-digit parts as stored in the table.
    /// </summary>
    public class ContingencySeriesDAOImpl : DaoBase<ContingencySerieVO>, IContingencySeriesDAO
    {
        /// <summary>
        /// Finds the contingency serie.
        /// </summary>
        /// <param name="cnpj">The CNPJ.</param>
        /// <param name="tpEmis">The tp emis.</param>
        /// <param name="kind">The kind.</param>
        /// <param name="originalSerie">The original serie.</param>
        /// <returns></returns>
        public ContingencySerieVO FindContingencySerie(string cnpj, ContingencySeriesEmissionTypeEnum tpEmis, ContingencySeriesTypeEnum kind, short originalSerie)
        {
            try
            {
                // The tax number is split into the three stored columns before querying, so every
                // lookup here matches on all three parts and never on the raw string.
                var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
                var result = CurrentSession.Query<ContingencySerieVO>()
                           .Where(c => c.CNPJOrdem == cnpjAlfa.CnpjOrdem && c.CNPJBase == cnpjAlfa.CnpjBase && c.CNPJDV == cnpjAlfa.CnpjDv && c.EmissionType == tpEmis && c.OriginalSerie == originalSerie && c.Kind == kind && c.Active == true);
                // Only active rows are considered; if several match, which one is returned is not
                // fixed because the query has no ordering, and null comes back when none match.
                return result.FirstOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is contingency serie in use] [the specified cnpj].
        /// </summary>
        /// <param name="cnpj">The CNPJ.</param>
        /// <param name="contingencySerie">The contingency serie.</param>
        /// <param name="kind">The kind.</param>
        /// <returns>
        ///   <c>true</c> if [is contingency serie in use] [the specified cnpj]; otherwise, <c>false</c>.
        /// </returns>
        public Boolean ExistsContingencySerie(string cnpj, short contingencySerie, ContingencySeriesTypeEnum kind, Boolean active)
        {
            try
            {
                // Unlike the other overload, this one ignores the emission type and matches on the
                // contingency series itself.
                var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
                var result = CurrentSession.Query<ContingencySerieVO>()
                         .Where(c => c.CNPJOrdem == cnpjAlfa.CnpjOrdem && c.CNPJBase == cnpjAlfa.CnpjBase && c.CNPJDV == cnpjAlfa.CnpjDv && c.ContingencySerie == contingencySerie && c.Kind == kind && c.Active == active);

                return result.Any();
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is contingency serie in use] [the specified cnpj].
        /// </summary>
        /// <param name="cnpj">The CNPJ.</param>
        /// <param name="originalSerie">The original serie.</param>
        /// <param name="kind">The kind.</param>
        /// <returns>
        ///   <c>true</c> if [is contingency serie in use] [the specified cnpj]; otherwise, <c>false</c>.
        /// </returns>
        public Boolean ExistsContingencySerie(string cnpj, short originalSerie, ContingencySeriesTypeEnum kind, Boolean active, params ContingencySeriesEmissionTypeEnum[] emissionTypes)
        {
            try
            {
                // An original series of -1 on a stored row matches any requested original series,
                // so such a row blocks every series of that kind and emission type.
                var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);
                var result = CurrentSession.Query<ContingencySerieVO>()
                         .Where(c => c.CNPJOrdem == cnpjAlfa.CnpjOrdem && c.CNPJBase == cnpjAlfa.CnpjBase && c.CNPJDV == cnpjAlfa.CnpjDv &&
                            (c.OriginalSerie == originalSerie || c.OriginalSerie == -1) && c.Active == active && c.Kind == kind && emissionTypes.Contains(c.EmissionType));

                // If emissionTypes is empty, Contains matches nothing and the result is always
                // false.
                return result.Any();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Checks whether contingency series are in use by checking if there are others
        /// series “emitted in normal mode” or in the same contingency serie type beyond -1
        /// </summary>
        /// <param name="cnpj">company registration document, in cnpj format</param>
        /// <param name="originalSerie">serie that document came from in case of contingency, -1 if its not</param>
        /// <param name="emissionType">emission type that document came from</param>
        /// <param name="contingencyType">contingency type from serie</param>
        /// <returns>true if emitted in normal mode or in the same contingency serie type, false if its not</returns>
        public Boolean ExistsContingencySerieForTwoAutomations(string cnpj, short originalSerie, ContingencySeriesEmissionTypeEnum emissionType, ContingencySeriesTypeEnum contingencyType)
        {
            try
            {
                var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpj);

                // The outer check accepts normal emission plus one backup emission type chosen by
                // kind: CTe maps to CTeContingency and every other kind to
                // CTeContingencyOtherservers.
                List<ContingencySeriesEmissionTypeEnum> tpEmisIn = new List<ContingencySeriesEmissionTypeEnum>()
                {
                    ContingencySeriesEmissionTypeEnum.All,
                    contingencyType == ContingencySeriesTypeEnum.CTe ? ContingencySeriesEmissionTypeEnum.CTeContingency : ContingencySeriesEmissionTypeEnum.CTeContingencyOtherservers
                };
                // The inner list uses the caller's own emission type instead, so the two lists
                // differ whenever emissionType is not the one picked above.
                List<ContingencySeriesEmissionTypeEnum> tpEmisInInner = new List<ContingencySeriesEmissionTypeEnum>()
                {
                    ContingencySeriesEmissionTypeEnum.All,
                    emissionType
                };
                var res = CurrentSession.Query<ContingencySerieVO>()
                       .Where(c => c.CNPJOrdem == cnpjAlfa.CnpjOrdem && c.CNPJBase == cnpjAlfa.CnpjBase && c.CNPJDV == cnpjAlfa.CnpjDv &&
                       c.Kind == contingencyType && c.Active == true && tpEmisInInner.Contains(c.EmissionType))
                       .Select(c => c.OriginalSerie);

                // The inner query is materialised here so its original series can be passed into
                // the second query as a plain list.
                List<short> originalSeries = res.ToList();

                // True when an active row of this kind and accepted emission type is either a
                // catch-all (-1) or shares an original series with a row found above. The
                // originalSerie argument is never used in either query.
                var result = CurrentSession.Query<ContingencySerieVO>()
                      .Where(c => c.CNPJOrdem == cnpjAlfa.CnpjOrdem && c.CNPJBase == cnpjAlfa.CnpjBase && c.CNPJDV == cnpjAlfa.CnpjDv &&
                      c.Kind == contingencyType && c.Active == true && tpEmisIn.Contains(c.EmissionType) &&
                      (c.OriginalSerie == -1 || originalSeries.Contains(c.OriginalSerie)));

                return result.Any();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
