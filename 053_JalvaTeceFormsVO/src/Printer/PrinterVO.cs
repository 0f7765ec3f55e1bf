/*
 * Describes a printer with id, name, driver and keys. Defaults: id -1 and an empty name from
 * InitField, DriverId 0, Driver null, and PrinterKeys an empty list that callers can add to
 * without a null check.
 */
using JalvaTec.eForms.VO.Util;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.Printer
{
    public class PrinterVO
    {
        private int _id = InitField.iNumberOpt;

        private string _name = InitField.iTextOpt;

		private long _driverId = 0; 

		private DriverVO _driver = null;

		private List<PrinterKeyVO> _printerKeys = new List<PrinterKeyVO>();

		public int id { get => _id; set => _id = value; }

        public string name { get => _name; set => _name = value; }
        
		public long DriverId { get => _driverId; set => _driverId = value; }

		public DriverVO Driver { get => _driver; set => _driver = value; }

		public List<PrinterKeyVO> PrinterKeys { get => _printerKeys; set => _printerKeys = value; }
    }
}
