/*
 * Carries a PCL byte buffer for spooling, with its printer and job name all set by the
 * constructor.
 */
namespace JalvaTec.eForms.EPrint.Core.Domain.PrintFiles
{
    public class WinSpoolPrintFile : PrintFileBase
    {

        public byte[] PclBuffer { get; set; }

        public WinSpoolPrintFile(string printerName, string printName, byte[] pclBuffer)
        {
            PclBuffer = pclBuffer;
            PrintName = printName;
            PrinterName = printerName;
        }

    }
}
