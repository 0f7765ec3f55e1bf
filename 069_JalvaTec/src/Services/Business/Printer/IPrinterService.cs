/*
 * Declares the printer service contract, covering printer records, printer keys that link printers
 * to user ids, and drivers with their commands, each with lookup, write and Check members.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Printer;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.Services.Business.Printer
{
    public interface IPrinterService : IBusinessService
    {
        int AddPrinter(PrinterVO objPrinter);
        DataSet GetPrinters(int id, string name);
        /// <summary>
        /// All four flags default to false, so a call with no arguments binds here and returns a
        /// List rather than the DataSet overload above.
        /// </summary>
        List<PrinterVO> GetPrinters(bool requirePrinterSelection = false, bool useErpPrinterService = false, bool displayPrinterOnlyLinkedUser = false, bool isConfigConnector = false);
        /// <summary>
        /// name defaults to an empty string, so GetPrinter(id) alone is a valid call.
        /// </summary>
        PrinterVO GetPrinter(int id, string name = "");
        void SetPrinter(PrinterVO objPrinter);
        void RemovePrinter(int id);
        void CheckPrinter(PrinterVO printer);
        List<int> GetUserIdsRelatedsOnPrinterKey(int printerId);

        PrinterVO GetPrinterByPrinterKey(string printerKey);
        List<PrinterVO> GetPrintersByPrinterKeys(List<PrinterKeyVO> keys);
        void CheckPrinterKey(List<PrinterKeyVO> keys, int printerId);

        void InsertDriver(DriverVO driver);
        void UpdateDriver(DriverVO driver);
        /// <summary>
        /// Driver ids are long, while printer ids are int.
        /// </summary>
        void DeleteDriver(long id);
        DriverVO FindDriverById(long id);
        List<DriverVO> FindAllDrivers();
        void CheckDriver(DriverVO _driver);
        void CheckPrinterForDeleteDriver(long id);
        void CheckDriverCommand(DriverCommandVO _driverCommand);

        int GetPrinterKeyByUserId(int userId);
        void InsertPrinterKeyByUserId(int printerId, int userId);
        void UpdatePrinterKeyByUserId(int printerId, int userId);
        void DeletePrinterKeyByUserId(int printerId, int userId);
    }
}
