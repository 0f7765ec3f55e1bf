namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Printer
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Printer;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Printer;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Service para disponibilizar operações para ManagerPrinterKey.
    /// </summary>
    public class PrinterKeyServiceImpl : ServiceBase<PrinterKeyVO>, IPrinterKeyService
    {
        /// <summary>
        /// Objeto para PrinterKeyDAO.
        /// </summary>
        private readonly IPrinterKeyDAO printerKeyDao;

        /// <summary>
        /// Método de inicialização da service.
        /// </summary>
        /// <param name="dao">Dao de PrinterKey.</param>
        public PrinterKeyServiceImpl(IPrinterKeyDAO dao)
            : base(dao)
        {
            this.printerKeyDao = dao;
        }

        /// <summary>
        /// Método para recuperar na camada service a impressora a partir de sua chave.
        /// </summary>
        /// <param name="printerKey">Chave da impressora.</param>
        /// <returns>Impressora.</returns>
        public PrinterVO GetPrinterByPrinterKey(string printerKey)
        {
            return this.printerKeyDao.GetPrinterByPrinterKey(printerKey);
        }

        /// <summary>
        /// GetPrinterByPrinterKeyHQL - Busca uma impressora apartir de sua chave.
        /// </summary>
        /// <param name="printerKey">Chave da impressora.</param>
        /// <returns>Impressora.</returns>
        public PrinterVO GetPrinterByPrinterKeyHQL(string printerKey)
        {
            return this.printerKeyDao.GetPrinterByPrinterKeyHQL(printerKey);
        }
    }
}
