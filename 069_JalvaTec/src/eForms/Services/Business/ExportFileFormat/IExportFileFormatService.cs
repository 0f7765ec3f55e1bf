/*
 * Declares the contract for export file formats: insert, update, delete, fetch by Int64 id, list
 * all, and check one.
 */
using System.Collections.Generic;
using System;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.ExportFileFormat;

namespace JalvaTec.eForms.Services.Business.ExportFileFormat
{
    public interface IExportFileFormatService : IBusinessService
    {
        void Insert(ExportFileFormatVO exportFile);

        void Update(ExportFileFormatVO exportFile);

        void Delete(Int64 id);

        ExportFileFormatVO GetById(Int64 id);

        List<ExportFileFormatVO> GetAll();

        /// <summary>
        /// Returns a single VO for a job id rather than a list.
        /// </summary>
        ExportFileFormatVO GetByJobId(Int64 jobId);

        /// <summary>
        /// Verifies some business rule
        /// </summary>
        /// <param name="exportFile"></param>
        void Check(ExportFileFormatVO exportFile);
    }
}
