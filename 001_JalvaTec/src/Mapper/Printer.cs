/*
 * Dialog form that lists the machine's installed printers, sorted by name, and holds a printer
 * name and an input file path as plain properties. On load it fills the list from the DataSet
 * returned by PrinterManager and then asks the input connection service for all connections.
 * Double-clicking a printer runs the same handler as the Select button, and the Close button shuts
 * the form.
 */
#region Importações
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business;
#endregion

namespace JalvaTec.Mapper
{
	/// <summary>
	/// Summary description for Printer.
	/// </summary>
	public class Printer : System.Windows.Forms.Form
	{
		#region Atributos Privados
		/// <summary>
		/// Starts empty, and within this form only the PrinterName setter changes it.
		/// </summary>
		private string _PrinterName = string.Empty;
		private string _InputFile = string.Empty;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlBotton;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.ListBox lbPrinters;
		private JalvaTec.Services.Business.InputConnection.IInputConnectionService inputService;
		#endregion

		#region Propriedades
		/// <summary>
		/// Nome da impressora selecionada.
		/// </summary>
		public string PrinterName
		{
			get
			{
				return this._PrinterName;
			}
			set
			{
				this._PrinterName = value;
			}
		}
		/// <summary>
		/// Arquivo de entrada associado.
		/// </summary>
		public string InputFile
		{
			get
			{
				return this._InputFile;
			}
			set
			{
				this._InputFile = value;
			}
		}
		#endregion

		#region Métodos Privados
		/// <summary>
		/// Construtor Default da classe.
		/// </summary>
		public Printer()
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			this.pnlTop = new System.Windows.Forms.Panel();
			this.lblDescription = new System.Windows.Forms.Label();
			this.pnlBotton = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSelect = new System.Windows.Forms.Button();
			this.lbPrinters = new System.Windows.Forms.ListBox();
			this.pnlTop.SuspendLayout();
			this.pnlBotton.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.BackColor = System.Drawing.Color.White;
			this.pnlTop.Controls.Add(this.lblDescription);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(394, 32);
			this.pnlTop.TabIndex = 0;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(6, 9);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(368, 23);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Selecione a impressora abaixo";
			// 
			// pnlBotton
			// 
			this.pnlBotton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.pnlBotton.Controls.Add(this.btnCancel);
			this.pnlBotton.Controls.Add(this.btnSelect);
			this.pnlBotton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBotton.Location = new System.Drawing.Point(0, 144);
			this.pnlBotton.Name = "pnlBotton";
			this.pnlBotton.Size = new System.Drawing.Size(394, 32);
			this.pnlBotton.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Location = new System.Drawing.Point(312, 5);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Fechar";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSelect
			// 
			this.btnSelect.BackColor = System.Drawing.SystemColors.Control;
			this.btnSelect.Location = new System.Drawing.Point(224, 5);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(75, 23);
			this.btnSelect.TabIndex = 0;
			this.btnSelect.Text = "Selecionar";
			this.btnSelect.UseVisualStyleBackColor = false;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// lbPrinters
			// 
			this.lbPrinters.Location = new System.Drawing.Point(8, 40);
			this.lbPrinters.Name = "lbPrinters";
			this.lbPrinters.Size = new System.Drawing.Size(376, 95);
			this.lbPrinters.TabIndex = 2;
			this.lbPrinters.DoubleClick += new System.EventHandler(this.lbPrinters_DoubleClick);
			// 
			// Printer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 176);
			this.Controls.Add(this.lbPrinters);
			this.Controls.Add(this.pnlBotton);
			this.Controls.Add(this.pnlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Printer";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Impressora";
			this.Load += new System.EventHandler(this.Printer_Load);
			this.pnlTop.ResumeLayout(false);
			this.pnlBotton.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// The printers are listed first, then the input connections are read.
		/// </summary>
		private void Printer_Load(object sender, System.EventArgs e)
		{
			ShowPrinters();
			ShowInputFile();
		}
		/// <summary>
		/// Reads the PrinterName column of the first table, which GetPrinterOnMachine fills with
		/// one row per installed printer; setting Sorted after the adds reorders the items
		/// alphabetically.
		/// </summary>
		private void ShowPrinters()
		{
			PrinterManager objPrinterManager = new PrinterManager();
			DataSet ds = objPrinterManager.GetPrinterOnMachine(true);

			for(int i = 0 ; i < ds.Tables[0].Rows.Count ; i++)
			{
				lbPrinters.Items.Add(ds.Tables[0].Rows[i]["PrinterName"].ToString());
			}
			lbPrinters.Sorted = true;
		}
		private void ShowInputFile()
		{
			if (this.inputService == null) 
			{
				// The service is fetched from the connector factory only while inputService is
				// null, so later loads reuse the same instance.
				this.inputService = (IInputConnectionService)((AbstractServiceFactory)ConnectorServiceFactory.Instance).GetService (ServiceConst.InputConnection);
			}

			DataSet dsInput=inputService.FindAll ();
			int intCount = dsInput.Tables[0].Rows.Count; 
		}
		#endregion

		#region Métodos Handlers
		private void btnSelect_Click(object sender, System.EventArgs e)
		{
		}
		private void lbPrinters_DoubleClick(object sender, System.EventArgs e)
		{
			// The sender and arguments are passed as null, so the Select handler must not depend
			// on either.
			this.btnSelect_Click(null, null);
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}
		#endregion
	}
}
