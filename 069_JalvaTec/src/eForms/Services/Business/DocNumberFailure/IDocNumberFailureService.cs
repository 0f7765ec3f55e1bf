/*
 * Declares the contract for document number failures and their configs, both keyed by CNPJ and a
 * short series, with failures also by int number. It covers adding, deleting and listing failures
 * and configs, counting and listing by a filter, and statistics lookups by start date or as the
 * last id for a CNPJ and series.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.DocNumberFailure;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.DocNumberFailure
{
    public interface IDocNumberFailureService : IBusinessService
    {
        DocNumberFailureVO GetById(long id);

        void AddConfig(DocNumberFailureConfigVO config);

        void UpdateConfig(DocNumberFailureConfigVO config);

        void AddFailure(DocNumberFailureVO failure);

        void DeleteFailure(string cnpj, short serie, int number);

        List<DocNumberFailureVO> GetFailures(string cnpj, short serie);

        List<DocNumberFailureVO> GetAllFailures();

        DocNumberFailureConfigVO GetConfig(string cnpj, short serie);

        List<DocNumberFailureConfigVO> GetAllConfigs();

        bool ExistConfig();

        void DeleteAllConfig();

        void DeleteAllProcessRegisters();

        List<DocNumberFailureVO> GetAllDocNumberFailures(DocNumberFailureConfigVO docNumberFailureConfig);

        long GetInitialStatisticsIdByDate(DateTime startDate, string cnpj, short serie);

        /// <summary>
        /// Returns CNPJ and series pairs as KeyValuePair items in a list, so one CNPJ can appear
        /// once per series.
        /// </summary>
        List<KeyValuePair<string, short>> GetAllEmitCnpjsAndSeries(DateTime startDate);

        List<string> GetCnpjList(string filter);

        int CountAllDocNumberFailure(DocNumberFailureFilterVO filter);

        List<DocNumberFailureVO> FindAllDocNumberFailure(DocNumberFailureFilterVO filter);

        /// <summary>
        /// key and value take the KeyValuePair from GetAllEmitCnpjsAndSeries: a CNPJ string and a
        /// short series.
        /// </summary>
        long GetLastStatisticIdForCnpjSerie(string key, short value);

        bool FailureExists(string cnpj, short serie, int docNumber);
    }
}
