/*
 * Declares connection lookups over a generic service base; whatever T a caller binds, these
 * methods return the fixed types OutputConnectionVO and CteConnectionVO, never T.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection
{
    /// <summary>
    /// Output Connection Service, as OutputConnectionServiceImpl (015) implements it.
    /// </summary>
    public interface IOutputConnectionService<T> : IServiceBase<T>
    {
        List<OutputConnectionVO> GetEletronicOutputConnections();
        List<OutputConnectionVO> GetOfflineConnections();
        List<CteConnectionVO> GetAllCTeConnection();
        CteConnectionVO GetCTeConnectionById(long id);
        /// <summary>
        /// Selects by a version string plus two integer codes, ufCode and tpAmb.
        /// </summary>
        CteConnectionVO FindByCabUFAmbient(string version, int ufCode, int tpAmb);
    }
}
