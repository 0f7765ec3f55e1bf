namespace JalvaTec.eForms.PowerBIReport.DAO
{
    using JalvaTec.eForms.PowerBIReport.Context;
    using JalvaTec.eForms.PowerBIReport.Domain.CTe;
    using JalvaTec.eForms.PowerBIReport.Domain.NFe;
    using JalvaTec.eForms.PowerBIReport.Domain.Shared;
    using System.Collections.Generic;

    /// <summary>
    /// Data access contract for the Power BI load. Each GetAll method takes a quantity that caps
    /// how many records one batch reads, so a load runs as repeated read, insert and delete cycles
    /// rather than one full pass. NFe is exposed at both detail and CFF level, while CTe has only a
    /// detail level. The Delete methods take the identifiers of records already read, so a batch is
    /// removed from its source only by the ids returned from the matching GetAll call; passing ids
    /// from a different record type or level would remove the wrong rows. Reprocessing is driven by
    /// a single request at a time: GetPendingReprocessPowerBI returns the next pending one,
    /// UpdateStatusReprocessPowerBI moves it through the StatusReprocessPowerBI values, and the
    /// four Reprocess methods act on that same request for each document kind. Counting and listing
    /// reprocess records share the same job id list and date filter, so a count and a page taken
    /// with equal arguments describe the same set of records.
    /// </summary>
    public interface IPowerBIDAO
    {
        /// <summary>
        /// Seleciona e retorna uma lista de NFE de emissão nível detalhe para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>NFeEmissionPowerBI</returns>
        List<NFeEmissionPowerBI> GetAllNFeEmissionPowerBI(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de CFFS de NFE de emissão para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>NFeEmissionCFF</returns>
        List<NFeEmissionCFF> GetAllNFeEmissionCFF(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de NFE de recepção nível detalhe para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>NFeReceptionPowerBI</returns>
        List<NFeReceptionPowerBI> GetAllNFeReceptionPowerBI(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de CFFS de NFE de recepção para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>NFeReceptionCFF</returns>
        List<NFeReceptionCFF> GetAllNFeReceptionCFF(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de CTE de emissão nível detalhe para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>CTeEmissionPowerBI</returns>
        List<CTeEmissionPowerBI> GetAllCTeEmissionPowerBI(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de CTE de recepção nível detalhe para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>CTeReceptionPowerBI</returns>
        List<CTeReceptionPowerBI> GetAllCTeReceptionPowerBI(int quantity);

        /// <summary>
        /// Seleciona os reprocessamentos por lista de reprocessamentos e filtro de data.
        /// </summary>
        List<ReprocessPowerBI> GetReprocessPowerBIByJobIdList(List<long> jobIds, DataAnalysisFilter filter);

        /// <summary>
        /// Seleciona o próximo reprocessamento pendente de processamento
        /// </summary>
        RequestReprocessPowerBI GetPendingReprocessPowerBI();

        /// <summary>
        /// Conta a quantidade de reprocessamentos existentes na base de acordo com a lista de processos (jobIds) e filtro da data
        /// </summary>
        int CountAllReprocessPowerBIByJobIdList(List<long> jobIds, DataAnalysisFilter filter);

        /// <summary>
        /// Insere a data e horário em que ocorreu o reprocessamento do PowerBi.
        /// </summary>
        void InsertReprocessPowerBI(ReprocessPowerBI reprocessPowerBI);

        /// <summary>
        /// Insere a NfeEmission na tabela do PowerBi.
        /// </summary>
        void InsertNFeEmissionPowerBI(List<NFeEmissionPowerBI> nfeList);

        /// <summary>
        /// Insere a NfeReception na tabela do PowerBi.
        /// </summary>
        void InsertNFeReceptionPowerBI(List<NFeReceptionPowerBI> nfeList);

        /// <summary>
        /// Insere a CTeEmission na tabela do PowerBi.
        /// </summary>
        void InsertCTeEmissionPowerBI(List<CTeEmissionPowerBI> cteList);

        /// <summary>
        /// Insere a CTeReception na tabela do PowerBi.
        /// </summary>
        void InsertCTeReceptionPowerBI(List<CTeReceptionPowerBI> cteList);

        /// <summary>
        /// Atualiza o status do reprocessamento.
        /// </summary>
        void UpdateStatusReprocessPowerBI(RequestReprocessPowerBI requestReprocess, StatusReprocessPowerBI status);

        /// <summary>
        /// Deleta a NFE de emissão nível detalhe.
        /// </summary>
        void DeleteNFeEmissionPowerBI(List<long> ids);

        /// <summary>
        /// Deleta a NFE de recepção nível detalhe.
        /// </summary>
        void DeleteNFeReceptionPowerBI(List<long> ids);

        /// <summary>
        /// Deleta a CTE de emissão nível detalhe.
        /// </summary>
        void DeleteCTeEmissionPowerBI(List<long> ids);

        /// <summary>
        /// Deleta a CTE de recepção nível detalhe.
        /// </summary>
        void DeleteCTeReceptionPowerBI(List<long> ids);

        /// <summary>
        /// Deleta a NFE de emissão nível CFF.
        /// </summary>
        void DeleteNFeEmissionCFF(List<long> ids);

        /// <summary>
        /// Deleta a NFE de recepção nível CFF.
        /// </summary>
        void DeleteNFeReceptionCFF(List<long> ids);

        /// <summary>
        /// Processa os registros de NFe emissão que serão reprocessados na tabela do PowerBI
        /// </summary>
        void ReprocessNFeEmissionPowerBI(RequestReprocessPowerBI requestReprocess);

        /// <summary>
        /// Processa os registros de NFe recepção que serão reprocessados na tabela do PowerBI
        /// </summary>
        void ReprocessNFeReceptionPowerBI(RequestReprocessPowerBI requestReprocess);

        /// <summary>
        /// Processa os registros de CTe emissão que serão reprocessados na tabela do PowerBI
        /// </summary>
        void ReprocessCTeEmissionPowerBI(RequestReprocessPowerBI requestReprocess);

        /// <summary>
        /// Processa os registros de CTe recepção que serão reprocessados na tabela do PowerBI
        /// </summary>
        void ReprocessCTeReceptionPowerBI(RequestReprocessPowerBI requestReprocess);
    }
}
