using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.DAO;
using System.Linq;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Printer
{
    /// <summary>
    /// Data access of PrinterKeyVO, as PrinterKeyDAOImpl (022) implements it.
    /// </summary>
    public interface IPrinterKeyDAO : IDaoBase<PrinterKeyVO>
    {
        PrinterVO GetPrinterByPrinterKey(string printerKey);
        PrinterVO GetPrinterByPrinterKeyHQL(string printerKey);
    }
}
