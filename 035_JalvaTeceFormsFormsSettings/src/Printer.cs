/*
 * One row of the printer list: a printer name and whether it is chosen.
 */
namespace JalvaTec.eForms.FormsSettings
{
    public class Printer
    {
        public string PrinterName { get; set; }
        public bool Selected { get; set; }
    }
}
