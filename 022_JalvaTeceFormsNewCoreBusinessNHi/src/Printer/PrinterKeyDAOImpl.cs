/*
 * Resolves a PrinterVO from a printer key record whose key, or whose linked user's name, equals
 * the given text ignoring case. Both methods run the same LINQ query and return the first printer
 * found, or null.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Printer;
using NHibernate.Linq;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Printer
{
    internal class PrinterKeyDAOImpl : DaoBase<PrinterKeyVO>, IPrinterKeyDAO
    {
        public PrinterVO GetPrinterByPrinterKey(string printerKey)
        {
           // Both sides are lowercased inside the query, so "Lab1" matches "LAB1". The User null
           // check stops rows without a user from matching on name.
           var query = CurrentSession.Query<PrinterKeyVO>()
           .Where(printer => (printer.PrinterKey.ToLower() == printerKey.ToLower()
           || (printer.User != null && printer.User.Name.ToLower() == printerKey.ToLower())))
           .Select(printer => printer.Printer);

            return query.FirstOrDefault();
        }

        public PrinterVO GetPrinterByPrinterKeyHQL(string printerKey)
        {
            var query = CurrentSession.Query<PrinterKeyVO>()
            .Where(printer => (printer.PrinterKey.ToLower() == printerKey.ToLower()
            || (printer.User != null && printer.User.Name.ToLower() == printerKey.ToLower())))
            .Select(printer => printer.Printer);

            return query.FirstOrDefault();
        }
    }
}
