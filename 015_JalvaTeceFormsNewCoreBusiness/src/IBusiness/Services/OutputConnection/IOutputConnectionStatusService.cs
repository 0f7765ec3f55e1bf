using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection
{
    /// <summary>
    /// Output Connection Status Service, as OutputConnectionStatusServiceImpl (015) implements it.
    /// </summary>
    public interface IOutputConnectionStatusService<T> : IServiceBase<T>
    {
        void InsertConnectionStatus(long connectionId, string cnpj, int status, string connectionName);
    }
}
