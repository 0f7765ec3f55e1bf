using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Printer
{
    /// <summary>
    /// Printer Key Service, as PrinterKeyServiceImpl (015) implements it.
    /// </summary>
    public interface IPrinterKeyService : IServiceBase<PrinterKeyVO>
    {
        PrinterVO GetPrinterByPrinterKey(string printerKey);
        PrinterVO GetPrinterByPrinterKeyHQL(string printerKey);
    }
}
