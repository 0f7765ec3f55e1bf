namespace JalvaTec.eForms.New.Core.Business.Impl.Services.OutputConnection
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.OutputConnection;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.OutputConnection;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Classe para tratar da camada de Service de TORRELIOLinkComponentVO.
    /// </summary>
    public class TorrelioLinkComponentServiceImpl : ServiceBase<TorrelioLinkComponentVO>, ITorrelioLinkComponentService
    {
        /// <summary>
        /// Método de inicialização da TorrelioLinkComponentServiceImpl service.
        /// </summary>
        public TorrelioLinkComponentServiceImpl(ITorrelioLinkComponentDAO linkComponentDao)
            : base(linkComponentDao)
        {
        }
    }
}
