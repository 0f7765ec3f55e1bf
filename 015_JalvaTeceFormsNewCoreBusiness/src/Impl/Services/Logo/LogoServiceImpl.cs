namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Logo
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Logo;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Logo;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Logo;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Service para disponibilizar operações para Logos.
    /// </summary>
    public class LogoServiceImpl : ServiceBase<LogoVO>, ILogoService
    {
        /// <summary>
        /// Objeto para LogoDAO.
        /// </summary>
        private readonly ILogoDAO logoDao;

        /// <summary>
        /// Método de inicialização da service.
        /// </summary>
        /// <param name="dao">Dao de Logo.</param>
        public LogoServiceImpl(ILogoDAO dao)
            : base(dao)
        {
            // Only the base service operations are used; the typed DAO is kept but no
            // Logo-specific query calls it.
            this.logoDao = dao;
        }
    }
}
