/*
 * Adds to IDaoBase<ProcessDataVO> a lookup of the input file name by process data id and two
 * lookups of one ProcessDataVO by log document and processor kind, the second also narrowed by a
 * document status.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.DAO;
using System.Linq;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.ProcessData
{
    /// <summary>
    /// Data access of ProcessDataVO, as ProcessDataDaoImpl (022) implements it.
    /// </summary>
    public interface IProcessDataDAO : IDaoBase<ProcessDataVO>
    {
        string GetInputFileName(long ProcessDataId);
        ProcessDataVO GetProcessData(long logDocId, ProcessorEnum processEnum);
        ProcessDataVO GetProcessData(long logDocId, ProcessorEnum processEnum, LogDocumentStatusEnum statusEnum);
    }
}
