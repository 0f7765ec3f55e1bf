/*
 * Declares storage for document-number failures and their configuration, without extending
 * IDatabaseDAO. Configs and failure lists are keyed by a CNPJ string and a short series, and
 * single failures also by a document number. Filtered listing pairs a count call with a find call
 * over the same DocNumberFailureFilterVO.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.VO.DocNumberFailure;
using JalvaTec.eForms.Services.Business.DocNumberFailure;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IDocNumberFailureDAO
    {
        void AddConfig(DocNumberFailureConfigVO config);
        void UpdateConfig(DocNumberFailureConfigVO config);
        void AddFailure(DocNumberFailureVO failure);
        void DeleteFailure(string cnpj, short serie, int number);
        DocNumberFailureConfigVO GetConfig(string cnpj, short serie);
        List<DocNumberFailureConfigVO> GetAllConfigs();
        List<DocNumberFailureVO> GetFailures(string cnpj, short serie);
        List<DocNumberFailureVO> GetAllFailures();
        bool ExistConfig();
        void DeleteAllConfig();
        void DeleteAllProcessRegisters();
        List<string> GetCnpjList(string filter);
        int CountAllDocNumberFailure(DocNumberFailureFilterVO filter);
        List<DocNumberFailureVO> FindAllDocNumberFailure(DocNumberFailureFilterVO filter);
        List<DocNumberFailureVO> GetAllDocNumberFailures(DocNumberFailureConfigVO docNumberFailureConfig);
        /// <summary>
        /// Returns CNPJ and series as a list of key/value pairs rather than a dictionary, so one
        /// CNPJ can appear once for each series.
        /// </summary>
        List<KeyValuePair<string, Int16>> GetAllEmitCnpjsAndSeries(DateTime startDate);
        long GetInitialStatisticsIdByDate(DateTime startDate, string cnpj, Int16 serie);
        /// <summary>
        /// Returns a long id for one CNPJ and series pair, alongside the date-based lookup above.
        /// </summary>
        long GetLastStatisticIdForCnpjSerie(string cnpj, Int16 serie);
        bool FailureExists(string cnpj, Int16 serie, Int32 docNumber);
        DocNumberFailureVO GetById(long id);
    }
}
