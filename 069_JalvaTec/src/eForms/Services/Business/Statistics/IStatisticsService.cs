using JalvaTec.Core.Service;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Statistics
{
    /// <summary>
    /// Implicit values from 0, so Authorized is the default of an unset field.
    /// </summary>
    public enum StatisticsStatus
    {
        Authorized,
        Cancelled,
        Forbidden,
        Nullified,
        Closed,
        Rejected,
    }

    /// <summary>
    /// Homologacao is 0 and Producao is 1. The tpAmb parameters below are plain int, not this enum.
    /// </summary>
    public enum StatisticsTpAmb
    {
        Homologacao,
        Producao
    }

    public enum StatisticsDocumentType
    {
        /// <summary>
        /// Implicit values: Saida 0, Entrada 1, All 2.
        /// </summary>
        Saida,
        Entrada,
        All
    }

    public interface IStatisticsService : IBusinessService
    {
        /// <summary>
        /// Insert-or-update and plain insert are separate calls for the same item type.
        /// </summary>
        void InsertOrUpdateStatisticsItem(StatisticsItemVO statisticsItem);

        void InsertStatisticsItem(StatisticsItemVO statisticsItem);

        void InsertNullifyStatisticsItems(string nullifyXml, bool isNFe, Int64 jobId, int tpAmb);

        /// <summary>
        /// Retorna uma lista de Statistics de Inutilizações preenchida com todas as informações sem alterar a lista do Statistics
        /// do Singleton.
        /// </summary>
        /// <param name="nullifyXml"></param>
        /// <param name="isNFe"></param>
        /// <param name="jobId"></param>
        /// <param name="tpAmb"></param>
        /// <returns></returns>
        List<StatisticsItemVO> CreateNullifyStatisticsItems(string nullifyXml, bool isNFe, Int64 jobId, int tpAmb);

        /// <summary>
        /// typeJob is a plain int. The cnpjs list is passed along with the allCNPJs flag.
        /// </summary>
        List<StatisticsItemVO> FindStatistics(int typeJob, DateTime initialEmissionDate, DateTime finalEmissionDate, bool allCNPJs, List<String> cnpjs);

        /// <summary>
        /// The CSV separator is supplied by the caller rather than fixed.
        /// </summary>
        void CreateCSVFile(List<StatisticsItemVO> statistics, string fileName, string separator);

        // Busca um cnpj um serie, docNum e cUF dados, para a empresa, e retorna uma resposta true or false.
        bool Exists(string cnpj, int serie, int docNum, int cUF);
    }
}
