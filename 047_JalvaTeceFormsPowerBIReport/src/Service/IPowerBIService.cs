namespace JalvaTec.eForms.PowerBIReport.Service
{
    using JalvaTec.eForms.PowerBIReport.Context;
    using JalvaTec.eForms.PowerBIReport.Domain.CTe;
    using JalvaTec.eForms.PowerBIReport.Domain.NFe;
    using JalvaTec.eForms.PowerBIReport.Domain.Shared;
    using System.Collections.Generic;

    /// <summary>
    /// Interface para o serviço do PowerBI.
    /// </summary>
    public interface IPowerBIService
    {
        /// <summary>
        /// Seleciona e retorna uma lista de NFE de emissão para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>NFeEmissionPowerBI</returns>
        List<NFeEmissionPowerBI> GetAllNFeEmissionPowerBI(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de CFFS de NFE de emissão para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>NFeEmissionCFF</returns>
        List<NFeEmissionCFF> GetAllNFeEmissionCFF(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de NFE de recepção para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>NFeReceptionPowerBI</returns>
        List<NFeReceptionPowerBI> GetAllNFeReceptionPowerBI(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de CFFS de NFE de recepção para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>NFeReceptionCFF</returns>
        List<NFeReceptionCFF> GetAllNFeReceptionCFF(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de reprocessamentos por lista de reprocessamentos e filtro de data.
        /// </summary>
        List<ReprocessPowerBI> GetReprocessPowerBIByJobIdList(List<long> jobIds, DataAnalysisFilter filter);

        /// <summary>
        /// Seleciona e retorna o primeiro reprocessamento pendente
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
        /// Atualiza o status do reprocessamento.
        /// </summary>
        void UpdateStatusReprocessPowerBI(RequestReprocessPowerBI requestReprocess, StatusReprocessPowerBI status);

        /// <summary>
        /// Deleta a NFE de emissão nível detalhe.
        /// </summary>
        void DeleteNFeEmissionPowerBI(List<long> ids);

        /// <summary>
        /// Deleta a NFE de emissão nível CFF.
        /// </summary>
        void DeleteNFeEmissionCFF(List<long> ids);

        /// <summary>
        /// Deleta a NFE de recepção nível CFF.
        /// </summary>
        void DeleteNFeReceptionCFF(List<long> ids);

        /// <summary>
        /// Deleta a NFE de recepção nível detalhe.
        /// </summary>
        void DeleteNFeReceptionPowerBI(List<long> ids);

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

        /// <summary>
        /// Seleciona e retorna uma lista de CTE de emissão para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>CTeEmissionPowerBI</returns>
        List<CTeEmissionPowerBI> GetAllCTeEmissionPowerBI(int quantity);

        /// <summary>
        /// Seleciona e retorna uma lista de CTE de recepção para carga no banco de dados do PowerBi.
        /// </summary>
        /// <returns>CTeReceptionPowerBI</returns>
        List<CTeReceptionPowerBI> GetAllCTeReceptionPowerBI(int quantity);

        /// <summary>
        /// Deleta a CTE de emissão nível detalhe.
        /// </summary>
        void DeleteCTeEmissionPowerBI(List<long> ids);

        /// <summary>
        /// Deleta a CTE de recepção nível detalhe.
        /// </summary>
        void DeleteCTeReceptionPowerBI(List<long> ids);
    }
}
