/*
 * Declares the ProcessDataVO store: create, update and save calls that return the entity, a
 * partial update by listed properties, reads by id in plain and HQL-suffixed forms, the input file
 * name of one record, and lookups by log document id and processor kind, with or without a
 * document status.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ProcessData
{
    /// <summary>
    /// Process Data Service, as ProcessDataServiceImpl (015) implements it.
    /// </summary>
    public interface IProcessDataService : IServiceBase<ProcessDataVO>
    {
        ProcessDataVO GetById(long id);
        ProcessDataVO GetByIdHQL(long id);
        ProcessDataVO Update(ProcessDataVO entity);
        ProcessDataVO SaveOrUpdate(ProcessDataVO entity);
        ProcessDataVO Create(ProcessDataVO entity);
        void UpdateById(ProcessDataVO entity, params System.Reflection.PropertyInfo[] arguments);
        string GetInputFileName(long ProcessDataId);
        JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessDataVO GetProcessData(long logDocId, ProcessorEnum processEnum, LogDocumentStatusEnum statusEnum);
        /// <summary>
        /// Takes the same ids as the overload above but no LogDocumentStatusEnum.
        /// </summary>
        JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessDataVO GetProcessData(long logDocId, ProcessorEnum processEnum);
    }
}
