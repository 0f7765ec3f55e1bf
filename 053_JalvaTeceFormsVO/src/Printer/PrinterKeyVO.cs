/*
 * Links a printer id, a user id and a printerKey string; the fields start at InitField's -1, -1
 * and empty string until set through the properties.
 */
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.VO.Printer
{
    public class PrinterKeyVO 
    {
        
        private int _printerId = InitField.iNumberOpt;
        
        private long _userId = InitField.iNumberOpt;

        private string _printerKey = InitField.iTextOpt;

        public int printerId { get  => _printerId; set => _printerId = value; }

        public long userId { get => _userId; set => _userId = value; }

        public string printerKey { get => _printerKey; set => _printerKey = value; }
    }
}
