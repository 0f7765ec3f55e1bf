namespace JalvaTec.eForms.New.Core.Business.Impl.Services.OutputConnection
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Classe para tratar da camada de service de WayConnectionVO.
    /// </summary>
    public class WayConnectionServiceImpl : ServiceBase<WayConnectionVO>, IWayConnectionService
    {
        /// <summary>
        /// Objeto DAO.
        /// </summary>
        private IWayConnectionDAO dao = null;

        /// <summary>
        /// Método de inicialização da WayConnectionService.
        /// </summary>
        public WayConnectionServiceImpl(IWayConnectionDAO connectionDao)
            : base(connectionDao)
        {
            this.dao = connectionDao;
        }
    }
}
