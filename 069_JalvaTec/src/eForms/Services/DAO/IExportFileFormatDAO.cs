/*
 * Declares insert, update, delete and lookup calls for ExportFileFormatVO records, without
 * extending IDatabaseDAO. It adds a name check that also takes an id, a delete guard and a lookup
 * by job id.
 */
using JalvaTec.eForms.VO.ExportFileFormat;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IExportFileFormatDAO
    {
        void Insert(ExportFileFormatVO exportFile);
        void Update(ExportFileFormatVO exportFile);
        void Delete(long id);

        ExportFileFormatVO GetById(long id);
        List<ExportFileFormatVO> GetAll();

        bool ExistByName(long id, string name);
        bool CanDelete(long id);

        ExportFileFormatVO GetByJobId(long jobId);
    }
}
