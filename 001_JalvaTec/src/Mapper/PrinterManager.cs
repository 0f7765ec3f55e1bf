#region Importações
using System;
using System.Data;
using JalvaTec.eForms.Mapper.Util;
using System.Drawing.Printing; 
using System.Collections.Specialized;
#endregion

namespace JalvaTec.Mapper
{
	/// <summary>
	/// Classe que implementa as operações básicas referentes a uma impressora através de Win32 API.
	/// </summary>
	public class PrinterManager
	{
		#region Métodos Publicos
		/// <summary>
		/// Captura as impressoras disponíveis e instaladas dentro do Windows Instalado na máquina.
		/// </summary>
		/// <param name="GetNetworkPrinters">True caso o usuário queira ver as impressoras na rede, no qual no presente momento este objeto 
		/// esta desativado no sistema.</param>
		/// <returns>Um Conjunto de Dados que contem as impressoras disponíveis.</returns>
		public DataSet GetPrinterOnMachine(bool GetNetworkPrinters)
		{
			// Returns a single table with one string column, PrinterName, holding one row per
			// installed printer.
			DataTable tblPrinters	  = new DataTable();

			DataColumn		dc		  = new DataColumn();
			dc.DataType				= System.Type.GetType("System.String");
			dc.ColumnName			= "PrinterName";
			tblPrinters.Columns.Add	(dc);

			// Adicionando datatable a um dataset
			DataSet ds = new DataSet();
			ds.Tables.Add(tblPrinters);

			DataRow [] objRow = new DataRow[1];
			// Pegando o nome de todas as instalações dessa copia do Windows 
			foreach (string strPrinters in PrinterSettings.InstalledPrinters) 
			{
				objRow[0] = ds.Tables[0].NewRow ();
				objRow[0]["PrinterName"] = strPrinters;
				ds.Tables[0].Rows.Add (objRow[0]);
			}

			return ds;
		}

		/// <summary>
		/// The pause, resume and job-list calls hand the printer name straight to
		/// PrinterOperations.
		/// </summary>
		public void PausePrinter(string printerName)
		{
			PrinterOperations.PausePrinter(printerName);
		}

		public void ResumePrinter(string printerName)
		{
			PrinterOperations.ResumePrinter(printerName);
		}

		public StringCollection GetPrintJobsCollection(string printerName)
		{
			return PrinterOperations.GetPrinterJobs(printerName);
		}
		#endregion
	}
}
