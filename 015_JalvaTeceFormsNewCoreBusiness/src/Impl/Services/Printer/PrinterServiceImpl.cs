namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Printer
{
    using System.Collections.Generic;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Printer;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Printer;
    using JalvaTec.eForms.New.Core.Services;
    using NHibernate;

    /// <summary>
    /// Service para disponibilizar operações para Printers.
    /// </summary>
    public class PrinterServiceImpl : ServiceBase<PrinterVO>, IPrinterService
    {
        /// <summary>
        /// Objeto para PrinterDAO.
        /// </summary>
        private readonly IPrinterDAO printerDao;

        /// <summary>
        /// Método de inicialização da service.
        /// </summary>
        /// <param name="dao">Dao de Printer.</param>
        public PrinterServiceImpl(IPrinterDAO dao)
            : base(dao)
        {
            this.printerDao = dao;
        }

        /// <summary>
        /// Método para recuperar a lista de impressoras.
        /// </summary>
        /// <returns>Lista de impressoras.</returns>
        public IList<PrinterVO> GetPrinters()
        {
            // Loads every printer with no filter or paging, so the cost grows with the table.
            return this.printerDao.LoadAll();
        }

        /// <summary>
        /// Método para recuperar impressora a partir do id.
        /// </summary>
        /// <param name="id">id para busca.</param>
        /// <returns>Impressora.</returns>
        public PrinterVO GetPrinter(long id)
        {
            // Looks a printer up by primary key; a missing id is handled by the DAO's GetById.
            return this.printerDao.GetById(id);
        }
    }
}
