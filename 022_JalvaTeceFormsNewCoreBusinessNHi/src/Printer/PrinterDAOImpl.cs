/*
 * Data access for PrinterVO records through DaoBase alone, declared internal to this assembly.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Printer;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Printer
{
    internal class PrinterDAOImpl : DaoBase<PrinterVO>, IPrinterDAO
    {
    }
}
