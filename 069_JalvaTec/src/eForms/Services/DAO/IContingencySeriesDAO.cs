using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.ContingencySeries;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    ///     funcionalidades de Tabel: TB_CONTINGENCYSERIES
    /// </summary>
    public interface IContingencySeriesDAO : IDatabaseDAO
    {
        /// <summary>
        /// Insere na base de dados uma nova entidade de série de contingência, refente aos dados do objeto passado como parâmetro
        /// </summary>
        void AddContingencySerie(ContingencySerieVO serie);

        void UpdateContingencySerie(ContingencySerieVO serie);

        void RemoveContingencySerie(long id);

        List<ContingencySerieVO> FindAllContingencySeries();

        /// <summary>
        /// Pesquisa na base dados a entidade de série de contingência correspondente ao filtro passado como parâmetro
        /// </summary>
        ContingencySerieVO FindContingencySerie(string cnpj, ContingencySeriesEmissionType tpEmis, ContingencySeriesType kind, short originalSerie);

        /// <summary>
        /// Verifica se os dados da série de contingência passada como parâmetros já existe
        /// </summary>
        bool ExistsContingencySerie(string cnpj, short contingencySerie, ContingencySeriesType kind, bool active);

        /// <summary>
        /// This overload matches by original series and a list of emission types. The other
        /// overload matches by the contingency series number itself.
        /// </summary>
        bool ExistsContingencySerie(string cnpj, ContingencySeriesType kind, short originalSerie, bool active, List<ContingencySeriesEmissionType> emissionTypes);
        /// <summary>
        /// Takes the job contingency type as a plain int.
        /// </summary>
        bool ExistsContingencySerieForTwoAutomations(string cnpj, short originalSerie, int jobContingType, ContingencySeriesType contingencyType);
        ContingencySerieVO FindContingencySerieById(long id);

        /// <summary>
        /// The current number depends on both the series and the automate id.
        /// </summary>
        long GetCurrentNumber(ContingencySerieVO serie, long automateID);
    }
}
