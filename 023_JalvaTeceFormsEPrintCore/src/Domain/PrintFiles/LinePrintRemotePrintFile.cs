/*
 * Holds a PDF job for remote line printing; GetPrintCommand returns the command with a leading #
 * added when it contains none.
 */
namespace JalvaTec.eForms.EPrint.Core.Domain.PrintFiles
{
    public class LinePrintRemotePrintFile : PrintFileBase
    {
        public virtual string TempFolder { get; set; }
        public virtual string PrintCommand { get; set; }
        public virtual byte[] PdfBuffer { get; set; }


        public virtual string GetPrintCommand()
        {
            return PrintCommand.IndexOf("#") > -1 ? PrintCommand : "#" + PrintCommand;
        }
    }
}
