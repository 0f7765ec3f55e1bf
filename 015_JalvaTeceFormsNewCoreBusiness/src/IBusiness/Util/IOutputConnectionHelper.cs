/*
 * Declares how connections are resolved: an output connection by type and id for a processor DTO,
 * the Cold connections of a job as a list, the forms connection of a processor, and a CTe SVC
 * connection chosen from a tpEmis and the job's own connection.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Output Connection Helper, as OutputConnectionHelper (015) implements it.
    /// </summary>
    public interface IOutputConnectionHelper
    {
        OutputConnectionVO GetOutputConnection(IProcessorDTO processor, OutputConnectionType type, long connectionId);
        List<ColdConnectionVO> GetColdConnection(JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioJobVO job);
        FormConnectionVO GetFormsConnection(IProcessor processor);
        CteConnectionVO GetCTeSVCConnection(int tpEmis, CteConnectionVO jobSVCConnection);
    }
}
