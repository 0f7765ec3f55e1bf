/*
 * A WinForms dialog for editing one printer: its name, its driver, and a list of keys, each of
 * which may be tied to a user. Assigning the Printer property fills the controls. After that,
 * every edit changes the same PrinterVO in place and then calls DoOperation, which runs the
 * printer service check and shows the result in the main window's message area. The keys grid
 * reads only from the dtKeys table, which SetPrinterKeys rebuilds from a list of keys. Save runs
 * the service checks again before it returns OK.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.eForms.Connector.Settings.Controls.Printer;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.User;


namespace JalvaTec.Connector.Settings.Controls.Printer
{
	public class PrinterDialog : Form
	{
		private PrinterVO _printer;
		private IPrinterService _service;
		private bool _setting;
		private DriverVO _driver;
		private bool _confirmFormClosing;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraButton btnClose;
		private Infragistics.Win.Misc.UltraButton btnSave;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDriver;
		private Infragistics.Win.Misc.UltraButton btnDriver;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinGrid.UltraGrid gridKeys;
		private System.Windows.Forms.ToolStrip toolStrip3;
		private System.Windows.Forms.ToolStripButton btnAdd;
		private System.Windows.Forms.ToolStripButton btnSelectUsers;
		private System.Windows.Forms.ToolStripButton btnRemove;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripTextBox txtFilter;
		private System.Data.DataSet dsPrinterKeys;
		private System.Data.DataTable dtKeys;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;


		public PrinterDialog()
		{
			InitializeComponent();
			// The printer service comes from the application-wide factory, so
			// ConnectorMain.Instance must be ready before this dialog is created.
			_service = (IPrinterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Printer);
		}

		/// <summary>
		/// The setter dereferences the value, so it must not be null. It should be assigned before
		/// the dialog is shown, because the handlers read Printer.
		/// </summary>
		public PrinterVO Printer
		{
			get { return _printer; }
			set
			{
				// While _setting is true, control change events neither mark the form dirty nor
				// trigger validation. The single DoOperation call at the end then validates the
				// loaded state once.
				_setting = true;
				_printer = value;

				if (_printer.id > 0)
					txtId.Text = _printer.id.ToString();
				// A DriverId of 0 means no driver, so the service is not queried. btnDriver_Click
				// stores 0 in the same way.
				if (_printer.DriverId != 0)
				{
					_driver = _service.FindDriverById(_printer.DriverId);
					txtDriver.Value = _driver == null ? string.Empty : _driver.Name;
				}
				txtName.Text = _printer.name;
				if (_printer.PrinterKeys.Count > 0)
					SetPrinterKeys(_printer.PrinterKeys);
				_setting = false;
				DoOperation();
			}
		}

		/// <summary>
		/// Rebuilds the grid rows from the given list. Selecting the first row lets SelectedKey
		/// work without the user clicking a row.
		/// </summary>
		private void SetPrinterKeys(List<PrinterKeyVO> keys)
		{
			dtKeys.Rows.Clear();
			if (keys.Count > 0)
			{
				foreach (var key in keys)
				{
					dtKeys.Rows.Add(new object[] { key.userId, key.printerKey });
				}
			}
			if (gridKeys.Rows.Count > 0)
				gridKeys.Rows[0].Selected = true;
		}

		/// <summary>
		/// Copies the name into _printer before the check, so the service validates the current
		/// text. A BusinessException becomes an error message and is not rethrown.
		/// </summary>
		private void DoOperation()
		{
			if (_setting) return;
			_printer.name = txtName.Text;
			try
			{
				_service.CheckPrinter(_printer);
				ConnectorMain.Instance.ShowMessage("A impressora já pode ser gravada", MessageEnum.Information);
			}
			catch (BusinessException be)
			{
				ConnectorMain.Instance.ShowMessage(be.Message, MessageEnum.Error);
			}
		}

		private void ValueChangedControl(object sender, EventArgs e)
		{
			if (!_setting)
				_confirmFormClosing = true;
			DoOperation();
		}

		/// <summary>
		/// A close that is not OK on a dirty form is handed to the shared confirmation helper, and
		/// the status message is left as it is. Any other close clears the message.
		/// </summary>
		private void PrinterDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
			{
				if (_confirmFormClosing)
				{
					Util.Utility.ConfirmFormClosing(e);
					return;
				}
			}
			ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
		}

		private void btnDriver_Click(object sender, EventArgs e)
		{
			var driver = new DriverSelectionDialog();
			if (driver.ShowDialog() == DialogResult.OK)
			{
				_printer.DriverId = driver.Driver == null ? 0 : driver.Driver.Id;
				_driver = driver.Driver;
				_printer.Driver = _driver;
				txtDriver.Value = _driver == null ? string.Empty : _driver.Name;
                _confirmFormClosing = true;
			}
			DoOperation();
		}

		/// <summary>
		/// The filter only changes which rows the grid shows, and Printer.PrinterKeys stays whole.
		/// The match is a case-insensitive substring match, so the filter "lab" keeps "Lab-01". An
		/// empty filter matches every key.
		/// </summary>
		private void txtFilter_TextChanged(object sender, EventArgs e)
		{
			var filter = txtFilter.Text;
			if (string.IsNullOrWhiteSpace(filter))
				SetPrinterKeys(Printer.PrinterKeys);

			var keys = new List<PrinterKeyVO>();
			foreach (var key in Printer.PrinterKeys)
			{
				if (key.printerKey.ToLower().IndexOf(filter.ToLower(), StringComparison.InvariantCultureIgnoreCase) > -1)
					keys.Add(key);
			}
			SetPrinterKeys(keys);
		}

		/// <summary>
		/// Returns false and shows the reason when the key is blank, when it already exists in this
		/// printer's list (ignoring case), or when the service rejects it for this printer id.
		/// </summary>
		public bool CheckPrinterKey(string key)
		{
			if (!string.IsNullOrEmpty(key))
			{
                if (Printer.PrinterKeys.Select(x => x.printerKey.ToLower()).ToList().Exists(s => s == key.ToLower()))
                {
                    ConnectorMain.Instance.ShowMessage(
                        "Está chave já foi adicionada para está impressora.", MessageEnum.Error);
                    return false;
                }

				try
				{
					var keys = new List<PrinterKeyVO> {new PrinterKeyVO {printerKey = key}};
					_service.CheckPrinterKey(keys, Printer.id);
				}
				catch (BusinessException be)
				{
					ConnectorMain.Instance.ShowMessage(be.Message, MessageEnum.Error);
					return false;
				}
			}
			else
			{
				ConnectorMain.Instance.ShowMessage("A chave não pode ser em branco.", MessageEnum.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns null when no row is selected. Otherwise it returns the key text of the first
		/// selected row.
		/// </summary>
		internal string SelectedKey()
		{
			var selecteds = Util.Utility.RowsSelecteds(gridKeys);
			if (selecteds.Count == 0)
				return null;
			var row = (UltraGridRow)selecteds[0];
			if (row.Cells == null)
				return null;
			return row.Cells["printerkey"].Value.ToString();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			var dialog = new AddPrinterKeyDialog(this);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				_confirmFormClosing = true;
				var key = new PrinterKeyVO {printerKey = dialog.Key};
				Printer.PrinterKeys.Add(key);
                SetPrinterKeys(Printer.PrinterKeys);
			    // Clearing the filter fires txtFilter_TextChanged, which rebuilds the grid with
			    // every key.
			    txtFilter.Text = string.Empty;
			}
			DoOperation();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			var key = SelectedKey();
			if (string.IsNullOrWhiteSpace(key))
				return;
			_confirmFormClosing = true;
			// Removes the first key that matches the selected text, ignoring case.
			Printer.PrinterKeys.Remove(Printer.PrinterKeys.Find(x => x.printerKey.ToLower() == key.ToLower()));
			SetPrinterKeys(Printer.PrinterKeys);
            txtFilter.Text = string.Empty;
			DoOperation();
		}

		private void btnSelectUsers_Click(object sender, EventArgs e)
		{
			// User ids already linked through the service, plus those on local keys with a
			// positive userId, are passed to the selection dialog as a list to exclude.
			var userIds = _service.GetUserIdsRelatedsOnPrinterKey(Printer.id);
			userIds.AddRange(
				Printer.PrinterKeys.Select(x => (int)x.userId).Where(x => x > 0).ToList());
			var dialog = new User.SelectUserDialog(userIds, false);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				var userAlreadyExist = new List<string>();
				if (dialog.Users != null && dialog.Users.Count > 0)
				{
					foreach (var user in dialog.Users)
					{
						var key = new PrinterKeyVO();
						key.userId = user.ID;
						key.printerKey = user.Name;
						// A user whose name already exists as a key, ignoring case, is skipped.
						// All skipped names are reported together in one message.
						if ((Printer.PrinterKeys.Select(x => x.printerKey.ToLower()).ToList()).Exists(s => s == key.printerKey.ToLower()))
						{
							userAlreadyExist.Add(key.printerKey);
							continue;
						}
						_confirmFormClosing = true;
						Printer.PrinterKeys.Add(key);
					}
					if (userAlreadyExist.Count > 0)
						Util.Utility.ShowInformation("Já existem chaves para está impressora com os nomes dos usuários (" + string.Join(", ", userAlreadyExist) + "), os mesmos não serão adicionados na lista.");
				}
				SetPrinterKeys(Printer.PrinterKeys);
                txtFilter.Text = string.Empty;
			}
			DoOperation();
		}

		/// <summary>
		/// Checks the printer and all its keys before closing. Setting DialogResult to OK makes the
		/// closing handler skip the unsaved-changes prompt.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				_service.CheckPrinter(Printer);
				_service.CheckPrinterKey(Printer.PrinterKeys, Printer.id);
			}
			catch (BusinessException ex)
			{
				ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
				return;
			}
			ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtKeys", -1);
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("userID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("printerKey");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterDialog));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.txtId = new UltraTextEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.btnClose = new Infragistics.Win.Misc.UltraButton();
			this.btnSave = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.txtDriver = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnDriver = new Infragistics.Win.Misc.UltraButton();
			this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.gridKeys = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.dsPrinterKeys = new System.Data.DataSet();
			this.dtKeys = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.btnAdd = new System.Windows.Forms.ToolStripButton();
			this.btnSelectUsers = new System.Windows.Forms.ToolStripButton();
			this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtFilter = new System.Windows.Forms.ToolStripTextBox();

			((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDriver)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPrinterKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtKeys)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();

			appearance8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance8;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtName.Location = new System.Drawing.Point(74, 47);
            this.txtName.MaxLength = 256;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(320, 21);
            this.txtName.TabIndex = 0;
			this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);

			this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(18, 50);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 19;
            this.ultraLabel2.Text = "Nome:";

			appearance16.BackColor = System.Drawing.Color.DarkSeaGreen;
			appearance16.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
			appearance16.ForeColorDisabled = System.Drawing.Color.White;
			appearance16.TextHAlignAsString = "Right";
			appearance16.TextVAlignAsString = "Middle";
			this.txtId.Appearance = appearance16;
			this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtId.Enabled = false;
			this.txtId.Location = new System.Drawing.Point(74, 19);
			this.txtId.Name = "txtId";
			this.txtId.ReadOnly = true;
			this.txtId.Size = new System.Drawing.Size(55, 21);
			this.txtId.TabIndex = 18;
			this.txtId.TabStop = false;
			this.txtId.ValueChanged += new System.EventHandler(this.ValueChangedControl);

			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(18, 22);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
			this.ultraLabel1.TabIndex = 17;
			this.ultraLabel1.Text = "Id:";

			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(266, 473);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Fechar";

			this.btnSave.Location = new System.Drawing.Point(347, 473);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 5;
			this.btnSave.Text = "Gravar";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);

			this.ultraLabel3.AutoSize = true;
			this.ultraLabel3.Location = new System.Drawing.Point(18, 79);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(38, 14);
			this.ultraLabel3.TabIndex = 22;
			this.ultraLabel3.Text = "Driver:";

			appearance9.BackColor = System.Drawing.Color.DarkSeaGreen;
			appearance9.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
			appearance9.ForeColorDisabled = System.Drawing.Color.White;
			this.txtDriver.Appearance = appearance9;
			this.txtDriver.BackColor = System.Drawing.Color.DarkSeaGreen;
			this.txtDriver.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
			this.txtDriver.Location = new System.Drawing.Point(74, 76);
			this.txtDriver.Name = "txtDriver";
			this.txtDriver.ReadOnly = true;
			this.txtDriver.Size = new System.Drawing.Size(290, 21);
			this.txtDriver.TabIndex = 2;
			this.txtDriver.ValueChanged += new System.EventHandler(this.ValueChangedControl);

			this.btnDriver.AutoSize = true;
			this.btnDriver.Location = new System.Drawing.Point(370, 74);
			this.btnDriver.Name = "btnDriver";
			this.btnDriver.Size = new System.Drawing.Size(24, 24);
			this.btnDriver.TabIndex = 3;
			this.btnDriver.Text = "...";
			this.btnDriver.Click += new System.EventHandler(this.btnDriver_Click);

			this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
			this.ultraGroupBox5.Controls.Add(this.txtDriver);
			this.ultraGroupBox5.Controls.Add(this.ultraLabel2);
			this.ultraGroupBox5.Controls.Add(this.btnDriver);
			this.ultraGroupBox5.Controls.Add(this.txtName);
			this.ultraGroupBox5.Controls.Add(this.txtId);
			this.ultraGroupBox5.Controls.Add(this.ultraLabel1);
			this.ultraGroupBox5.Controls.Add(this.ultraLabel3);
			this.ultraGroupBox5.Location = new System.Drawing.Point(10, 6);
			this.ultraGroupBox5.Name = "ultraGroupBox5";
			this.ultraGroupBox5.Size = new System.Drawing.Size(413, 110);
			this.ultraGroupBox5.TabIndex = 30;
			this.ultraGroupBox5.Text = "Impressora";

			this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
			this.ultraGroupBox1.Controls.Add(this.gridKeys);
			this.ultraGroupBox1.Controls.Add(this.toolStrip3);
			this.ultraGroupBox1.Location = new System.Drawing.Point(10, 115);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(413, 353);
			this.ultraGroupBox1.TabIndex = 31;
			this.ultraGroupBox1.Text = "Chaves";

			this.gridKeys.DataMember = "dtKeys";
			this.gridKeys.DataSource = this.dsPrinterKeys;
			appearance12.BackColor = System.Drawing.SystemColors.Window;
			appearance12.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.gridKeys.DisplayLayout.Appearance = appearance12;
			this.gridKeys.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Hidden = true;
			ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
			ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			ultraGridColumn2.Header.Caption = "Chave";
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
			ultraGridBand1.GroupHeadersVisible = false;
			ultraGridBand1.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.gridKeys.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.gridKeys.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
			this.gridKeys.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this.gridKeys.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridKeys.DisplayLayout.GroupByBox.BandLabelAppearance = appearance11;
			this.gridKeys.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
			this.gridKeys.DisplayLayout.GroupByBox.Hidden = true;
			this.gridKeys.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
			appearance14.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance14.BackColor2 = System.Drawing.SystemColors.Control;
			appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance14.ForeColor = System.Drawing.SystemColors.Highlight;
			this.gridKeys.DisplayLayout.GroupByBox.PromptAppearance = appearance14;
			this.gridKeys.DisplayLayout.MaxRowScrollRegions = 1;
			appearance6.BackColor = System.Drawing.SystemColors.Window;
			appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gridKeys.DisplayLayout.Override.ActiveCellAppearance = appearance6;
			appearance7.BackColor = System.Drawing.SystemColors.Highlight;
			appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.gridKeys.DisplayLayout.Override.ActiveRowAppearance = appearance7;
			this.gridKeys.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.gridKeys.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.gridKeys.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.gridKeys.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.gridKeys.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.gridKeys.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.gridKeys.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.gridKeys.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
			this.gridKeys.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridKeys.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.gridKeys.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.gridKeys.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.gridKeys.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.gridKeys.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.gridKeys.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.gridKeys.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.gridKeys.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridKeys.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance13.BackColor = System.Drawing.SystemColors.Window;
			this.gridKeys.DisplayLayout.Override.CardAreaAppearance = appearance13;
			appearance18.BorderColor = System.Drawing.Color.Silver;
			appearance18.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.gridKeys.DisplayLayout.Override.CellAppearance = appearance18;
			this.gridKeys.DisplayLayout.Override.CellPadding = 0;
			appearance17.BackColor = System.Drawing.SystemColors.Control;
			appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance17.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance17.BorderColor = System.Drawing.SystemColors.Window;
			this.gridKeys.DisplayLayout.Override.GroupByRowAppearance = appearance17;
			appearance4.TextHAlignAsString = "Left";
			this.gridKeys.DisplayLayout.Override.HeaderAppearance = appearance4;
			this.gridKeys.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.gridKeys.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.Color.Silver;
			this.gridKeys.DisplayLayout.Override.RowAppearance = appearance1;
			this.gridKeys.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
			this.gridKeys.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gridKeys.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.gridKeys.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance3.BackColor = System.Drawing.SystemColors.ControlLight;
			this.gridKeys.DisplayLayout.Override.TemplateAddRowAppearance = appearance3;
			this.gridKeys.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.gridKeys.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.gridKeys.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.gridKeys.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.gridKeys.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridKeys.ExitEditModeOnLeave = false;
			this.gridKeys.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridKeys.Location = new System.Drawing.Point(1, 49);
			this.gridKeys.Name = "gridKeys";
			this.gridKeys.Size = new System.Drawing.Size(411, 303);
			this.gridKeys.TabIndex = 28;
			this.gridKeys.Text = "ultraGrid1";

			this.dsPrinterKeys.DataSetName = "NewDataSet";
			this.dsPrinterKeys.Tables.AddRange(new System.Data.DataTable[] {
            this.dtKeys});

			this.dtKeys.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
			this.dtKeys.TableName = "dtKeys";

			this.dataColumn1.ColumnName = "userID";
			this.dataColumn1.DataType = typeof(long);
			this.dataColumn1.ReadOnly = true;

			this.dataColumn2.ColumnName = "printerKey";
			this.dataColumn2.ReadOnly = true;

			this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnSelectUsers,
            this.btnRemove,
			this.toolStripLabel1,
			this.txtFilter});
			this.toolStrip3.Location = new System.Drawing.Point(1, 16);
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Size = new System.Drawing.Size(411, 33);
			this.toolStrip3.TabIndex = 27;
			this.toolStrip3.Text = "toolStrip1";

			this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
			this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(23, 30);
			this.btnAdd.Text = "Adicionar chave";
			this.btnAdd.ToolTipText = "Adicionar chave";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

			this.btnSelectUsers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnSelectUsers.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Group;
			this.btnSelectUsers.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSelectUsers.Name = "btnSelectUsers";
			this.btnSelectUsers.Size = new System.Drawing.Size(23, 30);
			this.btnSelectUsers.Text = "Selecionar usuários";
			this.btnSelectUsers.Click += new System.EventHandler(this.btnSelectUsers_Click);

			this.btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnRemove.Image")));
			this.btnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(23, 30);
			this.btnRemove.Text = "Remover chave";
			this.btnRemove.ToolTipText = "Remover chave";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);

			this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(126, 1, 0, 2);
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(37, 30);
			this.toolStripLabel1.Text = "Filtrar";
			
            this.txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFilter.Margin = new System.Windows.Forms.Padding(1, 5, 1, 5);
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size(150, 23);
			this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(437, 506);
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.ultraGroupBox5);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Impressora";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrinterDialog_FormClosing);

			((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDriver)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsPrinterKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtKeys)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
