using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum CTeConsultTypeEnum
    {
        /// <summary>
        /// Valor padrão, retorno de eventos e status sem integração
        /// </summary>
        WebService = 0,

        /// <summary>
        /// Utiliza Processo Base para tratar os retornos de eventos e status sem integração
        /// </summary>
        ProcessBase = 1,

        /// <summary>
        /// Consulta apenas retorno dos documentos não integrados
        /// </summary>
        WebServiceOnlyEvents = 2,

        /// <summary>
        /// Utiliza Processo Base para tratar os retornos dos documentos não integrados
        /// </summary>
        ProcessBaseOnlyEvents = 3,


        /// <summary>
        /// Valor padrão, retorno de eventos e status integrados
        /// Atenção: Na consulta e integração de eventos/status é salvo retornos no documento e preenchimento de eventos
        /// </summary>
        WebServiceIntegrateStatus = 4,

        /// <summary>
        /// Utiliza Processo Base para tratar os retornos de eventos e status integrados
        /// Atenção: Na consulta e integração de eventos/status é salvo retornos no documento e preenchimento de eventos
        /// </summary>
        ProcessBaseIntegrateStatus = 5,

        /// <summary>
        /// Consulta e salva o retorno no documento e status
        /// </summary>
        ConsultAndSaveResultDocumentStatusAndEvents = 11,

        /// <summary>
        /// Consulta e atualiza o banco para o documento entry e status
        /// </summary>
        ConsultAndUpdateDatabaseForEntryDocumentStatusAndEvents = 12

    }
}
