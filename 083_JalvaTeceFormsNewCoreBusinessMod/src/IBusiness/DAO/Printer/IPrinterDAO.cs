using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Printer
{
    /// <summary>
    /// Data access of PrinterVO, as PrinterDAOImpl (022) implements it.
    /// </summary>
    public interface IPrinterDAO : IDaoBase<PrinterVO>
    {

    }
}
