namespace JalvaTec.eForms.New.Core.Business.Impl.Services.OutputConnection
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Classe para tratar da camada de service de OutputConnectionStatusVO.
    /// </summary>
    public class OutputConnectionStatusServiceImpl : ServiceBase<OutputConnectionStatusVO>, IOutputConnectionStatusService<OutputConnectionStatusVO>
    {
        /// <summary>
        /// Objeto DAO.
        /// </summary>
        private IOutputConnectionStatusDAO dao;

        /// <summary>
        /// Método de inicialização da outputConnectionStatusServiceImpl service.
        /// </summary>
        public OutputConnectionStatusServiceImpl(IOutputConnectionStatusDAO connectionDao)
            : base(connectionDao)
        {
            this.dao = connectionDao;
        }

        /// <summary>
        /// Records one status entry for a connection, keyed by its id and CNPJ; the status is a raw
        /// int, not an enum.
        /// </summary>
        public void InsertConnectionStatus(long connectionId, string cnpj, int status, string connectionName)
        {
            this.dao.InsertConnectionStatus(connectionId, cnpj, status, connectionName);
        }
    }
}
