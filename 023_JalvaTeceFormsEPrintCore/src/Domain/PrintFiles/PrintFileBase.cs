/*
 * Holds the printer and job name shared by the print-file classes.
 */
namespace JalvaTec.eForms.EPrint.Core.Domain.PrintFiles
{
    public class PrintFileBase
    {
        public virtual string PrinterName { get; set; }
        public virtual string PrintName { get; set; }
    }
}
