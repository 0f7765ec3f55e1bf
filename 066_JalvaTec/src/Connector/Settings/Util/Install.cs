using System;
using System.Data;
using System.IO;
using JalvaTec.eForms.Mapper.Util;
using JalvaTec.eForms.VO;

namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// Installs the print capture a mapper needs (G10): a new port of the Connector's port monitor that drops
    /// the printer's spool files into the mapper's input folder, identified by the mapper's identifier field
    /// (its column/line/size, or its DBOX tag), and points the printer at it. Built on 001's port helpers.
    /// </summary>
    public class Install
    {
        public void InstallPortMonitor(string printerName, string inputFilePath, string mapperData, bool setPrinterPort, bool dbox)
        {
            string portName = PrinterHelper.GetNextPortName();
            int result = AddPrinterPort.AddPort(portName);
            if (result != 0)
                throw new BusinessException("Não foi possível criar a porta " + portName + " do monitor de impressão (erro " + result + ").");

            DataRow identifier = IdentifierField(mapperData);
            if (dbox)
            {
                ConfigurePrinterPort.ConfigurePortDBox(portName, string.Empty, inputFilePath, 0,
                    identifier == null ? string.Empty : Convert.ToString(identifier["attribute"]));
            }
            else
            {
                ConfigurePrinterPort.ConfigurePort(portName, string.Empty, inputFilePath,
                    identifier == null ? 0 : Convert.ToInt32(identifier["column"]),
                    identifier == null ? 0 : Convert.ToInt32(identifier["line"]),
                    0,
                    identifier == null ? 0 : Convert.ToInt32(identifier["lenght"]));
            }

            if (setPrinterPort && !string.IsNullOrEmpty(printerName))
                SetPrinterPort.SetPort(printerName, portName);
        }

        /// <summary>The field of the mapping marked identify="True" (frmMapper's WriteData); null when none is.</summary>
        private static DataRow IdentifierField(string mapperData)
        {
            if (string.IsNullOrEmpty(mapperData))
                return null;

            DataSet mapping = new DataSet();
            mapping.ReadXml(new StringReader(mapperData));
            foreach (DataTable table in mapping.Tables)
            {
                if (!table.Columns.Contains("identify"))
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    if (string.Equals(Convert.ToString(row["identify"]), "True", StringComparison.OrdinalIgnoreCase))
                        return row;
                }
            }
            return null;
        }
    }
}
