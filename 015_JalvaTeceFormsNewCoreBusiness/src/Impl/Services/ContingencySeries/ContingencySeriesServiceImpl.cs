/*
 * Exposes contingency series lookups for a CNPJ. Generic persistence comes from ServiceBase, which
 * receives the same DAO, and each lookup here passes its arguments unchanged to that DAO.
 */
using System;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.ContingencySeries;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ContingencySeries;
using JalvaTec.eForms.New.Core.Business.Model.VO.Contingency;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.ContingencySeries
{
	public class ContingencySeriesServiceImpl : ServiceBase<ContingencySerieVO>, IContingencySeriesService
	{
		/// <summary>
		/// Typed reference to the DAO handed to the base class, kept so the contingency-specific
		/// queries can be called.
		/// </summary>
		private IContingencySeriesDAO dao;

		public ContingencySeriesServiceImpl(IContingencySeriesDAO contingencySeriesDao) : base(contingencySeriesDao)
		{
			this.dao = contingencySeriesDao;
		}

        /// <summary>
        /// Recupera a série de contingência do CNPJ, tipo de emissão, tipo e série original informados.
        /// </summary>
        /// <returns></returns>
        public ContingencySerieVO FindContingencySerie(String cnpj, ContingencySeriesEmissionTypeEnum tpEmis, ContingencySeriesTypeEnum kind, short originalSerie)
        {
            return dao.FindContingencySerie(cnpj, tpEmis, kind, originalSerie);
        }

		/// <summary>
		/// A call with only these four arguments binds to this overload rather than the params one
		/// below, because C# prefers the normal form over an expanded params form. Such a call
		/// therefore matches on the contingency series number, not the original series.
		/// </summary>
		public bool ExistsContingencySerie (string cnpj, short contingencySerie, ContingencySeriesTypeEnum kind, bool active)
        {
            return dao.ExistsContingencySerie(cnpj, contingencySerie, kind, active);
        }

        public bool ExistsContingencySerie(string cnpj, Int16 originalSerie, ContingencySeriesTypeEnum kind, bool active, params ContingencySeriesEmissionTypeEnum[] emissionTypes)
        {
            return dao.ExistsContingencySerie(cnpj, originalSerie, kind, active, emissionTypes);
        }

        public bool ExistsContingencySerieForTwoAutomations(string cnpj, Int16 originalSerie, ContingencySeriesEmissionTypeEnum emissionType, ContingencySeriesTypeEnum contingencyType)
        {
            return dao.ExistsContingencySerieForTwoAutomations(cnpj, originalSerie, emissionType, contingencyType);
        }
    }
}
