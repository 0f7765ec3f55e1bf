/*
 * Adds two PrinterVO reads to the generic service base: all printers as an IList, or one printer
 * by its long id.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Services;
using NHibernate;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Printer
{
    /// <summary>
    /// Printer Service, as PrinterServiceImpl (015) implements it.
    /// </summary>
    public interface IPrinterService : IServiceBase<PrinterVO>
    {
        IList<PrinterVO> GetPrinters();
        PrinterVO GetPrinter(long id);
    }
}
