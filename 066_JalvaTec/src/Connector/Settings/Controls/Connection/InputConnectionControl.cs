/*
 * Lists input connections in three grids (file, spool and database) inside an explorer bar. Rows
 * come from the input connection service and are copied into designer-built DataTables, and a text
 * box can filter them by name. RefreshAll stores the filter flag and connection id in fields, so
 * later refreshes and filter-box edits reuse them. Selection, in-place update and deletion all act
 * on the first selected row of a grid. Double-clicking a row opens an edit dialog, saves the
 * result through the service and reloads the lists. Database connection strings are shown with the
 * password value replaced by asterisks.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
	public class InputConnectionControl : UserControl
	{
		/// <summary>
		/// The constructor gets this from the connector's factory. Every load, lookup and update in
		/// this control goes through it.
		/// </summary>
		private IInputConnectionService inputService;
		/// <summary>
		/// Set by the RefreshAll overloads and reused by the parameterless RefreshAll and by both
		/// filter text handlers.
		/// </summary>
		private bool _withFilter;
		/// <summary>
		/// Read by the "not used" service queries inside the refresh helpers rather than passed to
		/// them. RefreshAll must therefore store it before calling them.
		/// </summary>
		private int _currentConnectionId;

		public InputConnectionControl()
		{
			// Must run first, because RemoveSplitters and all later calls use the grids it
			// creates.
			InitializeComponent();
			inputService = (IInputConnectionService) ConnectorMain.Instance.Factory.GetService(ServiceConst.InputConnection);
			RemoveSplitters();
		}

		private void RemoveSplitters()
		{
			// Limiting each grid to one row scroll region stops the user from splitting the grid's
			// rows into separate scrolling panes.
			inputFileGrid.DisplayLayout.MaxRowScrollRegions = 1;
			inputSpoolGrid.DisplayLayout.MaxRowScrollRegions = 1;
			inputDatabaseGrid.DisplayLayout.MaxRowScrollRegions = 1;
		}

		/// <summary>
		/// Loads all three lists through the "all" queries, not the "not used" ones, and records
		/// the given connection id.
		/// </summary>
		public InputConnectionControl(bool executing, int currentConnectionId)
			: this()
		{
			RefreshAll(false, currentConnectionId);
		}

		/// <summary>
		/// Reloads the lists as they are shown, with the filter and connection of the last load (the data manager's
		/// refresh after an add, edit or removal).
		/// </summary>
		internal void RefreshAll()
		{
			RefreshAll(_withFilter, _currentConnectionId);
		}

		internal void RefreshAll(bool withFilter, int currentConnectionId, bool isNFe = false, bool isEvent = false, bool isEntry = false)
		{
			// Both fields are stored before the refreshes run, because the file and spool helpers
			// read _currentConnectionId from the field.
			_withFilter = withFilter;
			_currentConnectionId = currentConnectionId;

			RefreshInputFileConnections(withFilter, txtFilterRegistersFile.Text, isNFe, isEvent, isEntry);
			// The database list is always loaded with the "all" query here, whatever withFilter
			// is. Only the name text filter narrows it.
			RefreshInputDatabaseConnections(false, txtFilterRegistersDB.Text);
			RefreshInputSpoolConnections(withFilter);
		}

		/// <summary>
		/// Same as the overload above, but the job is passed to the service's "not used" file
		/// query.
		/// </summary>
		internal void RefreshAll(bool withFilter, int currentConnectionId, eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO job, bool isNFe = false, bool isEvent = false, bool isEntry = false)
		{
			_withFilter = withFilter;
			_currentConnectionId = currentConnectionId;

			RefreshInputFileConnections(withFilter, txtFilterRegistersFile.Text, job, isNFe, isEvent, isEntry);
			RefreshInputDatabaseConnections(false, txtFilterRegistersDB.Text);
			RefreshInputSpoolConnections(withFilter);
		}

		internal InputConnectionType ConnectionSelected()
		{
			// Relies on each group's Tag being a number string. InitializeComponent sets these to
			// "0" for file, "1" for spool and "2" for database.
			return (InputConnectionType) int.Parse(expInputConnection.SelectedGroup.Tag.ToString());
		}

		/// <summary>
		/// When withFilter is true, the service returns only connections it reports as not used for
		/// _currentConnectionId. Otherwise every file connection is returned. The name filter is a
		/// case-insensitive substring match, so "nf" keeps "Import NFe", and an empty or null
		/// filter keeps every row.
		/// </summary>
		private void RefreshInputFileConnections(bool withFilter, string filterName, bool isNFe = false, bool isEvent = false, bool isEntry = false)
		{
			DataSet ds = null;
			if (withFilter)
			{
				ds = inputService.FindAllNotUsedsFileInputConnection(isNFe, _currentConnectionId, isEvent, isEntry);
			}
			else
			{
				ds = inputService.FindAllFileInputConnection();
			}

			// The bound table is cleared and refilled in place, so the grid stays bound to the
			// same DataTable.
			dtInputFileConnection.Rows.Clear();
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				string name = dr["name"].ToString();
				if (string.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
				{
					dtInputFileConnection.Rows.Add(new object[] {dr["id"].ToString(), name, dr["inputfilepath"].ToString(), dr["numberoflines"].ToString()});
				}
			}
			Utility.SetGlobalGridProperties(inputFileGrid);
		}

		/// <summary>
		/// Duplicate of the file refresh above, except that the job goes to the service's "not
		/// used" query.
		/// </summary>
		private void RefreshInputFileConnections(bool withFilter, string filterName, eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO job, bool isNFe = false, bool isEvent = false, bool isEntry = false)
		{
			DataSet ds = null;
			if (withFilter)
			{
				ds = inputService.FindAllNotUsedsFileInputConnection(isNFe, _currentConnectionId, job, isEvent,isEntry);
			}
			else
			{
				ds = inputService.FindAllFileInputConnection();
			}

			dtInputFileConnection.Rows.Clear();
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				string name = dr["name"].ToString();
				if (string.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
				{
						dtInputFileConnection.Rows.Add(new object[] { dr["id"].ToString(), name, dr["inputfilepath"].ToString(), dr["numberoflines"].ToString() });

				}
			}
			Utility.SetGlobalGridProperties(inputFileGrid);
		}

		/// <summary>
		/// Applies the same name filter as the file list. Each row's provider number becomes a
		/// display name, and its connection string is masked before display.
		/// </summary>
		private void RefreshInputDatabaseConnections(bool withFilter, string filterName)
		{
			DataSet ds = withFilter ? inputService.FindAllNotUsedsDataBaseInputConnection(_currentConnectionId) : inputService.FindAllDataBaseInputConnection();

			dtInputDatabaseConnection.Rows.Clear();
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				string name = dr["name"].ToString();
				if (string.IsNullOrEmpty(filterName) || name.ToLower().Contains(filterName.ToLower()))
				{
					// A provider kind that getProvider does not list shows as an empty string in
					// the grid.
					DBProviders kind = (DBProviders) Convert.ToInt16(dr["providerkind"]);
					dtInputDatabaseConnection.Rows.Add(new object[] { dr["id"].ToString(), name, getProvider(kind), MaskPassword(dr["connectionstring"].ToString()), dr["tablename"].ToString() });
				}
			}
			Utility.SetGlobalGridProperties(inputDatabaseGrid);
		}

		/// <summary>
		/// Maps the five listed providers to display text; any other value returns an empty string.
		/// </summary>
		private string getProvider(DBProviders type)
		{
			switch (type)
			{
				case DBProviders.SQLServer:
					return "SQL Server";
				case DBProviders.Oracle:
					return "Oracle";
				case DBProviders.DB2:
					return "DB2";
				case DBProviders.Informix:
					return "Informix";
				case DBProviders.MySql:
					return "MySql";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Has no name filter. withFilter alone picks between the "not used" query and the full
		/// list.
		/// </summary>
		private void RefreshInputSpoolConnections(bool withFilter)
		{
			DataSet ds = withFilter ? inputService.FindAllNotUsedsSpoolInputConnection(_currentConnectionId) : inputService.FindAllSpoolInputConnection();

			dtInputSpoolConnection.Rows.Clear();
			foreach (DataRow dr in ds.Tables[0].Rows)
				dtInputSpoolConnection.Rows.Add(new object[] { dr["id"].ToString(), dr["name"].ToString(), dr["inputfilepath"].ToString(), dr["numberoflines"].ToString() });
			Utility.SetGlobalGridProperties(inputSpoolGrid);
		}

		private string MaskPassword(string databaseConnection)
		{
			// Worked example: "Server=x;Password=abc;User=y" has "Password" at 9, so npwd is 18
			// and the next ";" is at 21, giving "abc". The 9 is the length of "Password=". If
			// "Password" is absent, IndexOf is -1 and npwd is 8, so eight characters are taken and
			// masked wherever they also appear after "Password=". The key is found in any letter case.
			int npwd = 9 + databaseConnection.IndexOf("Password", StringComparison.OrdinalIgnoreCase);
			// Math.Min keeps the start index no greater than the string length, which IndexOf
			// accepts.
			int pos = databaseConnection.IndexOf(";", Math.Min(npwd, databaseConnection.Length));
			if (pos < 0)
				pos = databaseConnection.Length;
			string passMask = string.Empty;
			// An empty connection string yields an empty password, and the method returns "".
			var password = string.IsNullOrEmpty(databaseConnection) ? "" : databaseConnection.Substring(npwd , pos - npwd);

			for (int i = 0; i < password.Length; i++)
				passMask += "*";
			// Only the key as written, followed by the exact password, is replaced, so the mask
			// keeps the password length and the rest of the string is unchanged.
			string key = npwd < 9 ? "Password=" : databaseConnection.Substring(npwd - 9, 9);
			// Replace changes every occurrence of key plus password. For example,
			// "Server=x;Password=abc;User=y" becomes "Server=x;Password=***;User=y".
			if (!string.IsNullOrEmpty(databaseConnection))
				return databaseConnection.Replace(key + password, key + passMask);
			return "";
			
		}

		/// <summary>
		/// Picks the grid for the type, takes the first selected row, reads its id and loads the
		/// full connection from the service. It returns null when no row is selected or the row has
		/// no cells. It also returns null for a type other than the three handled, because
		/// selecteds stays null.
		/// </summary>
		internal InputConnectionVO SelectedConnection(InputConnectionType type)
		{
			System.Collections.ArrayList selecteds = null;
			switch (type)
			{
				case InputConnectionType.FileInput:
					selecteds = Utility.RowsSelecteds(inputFileGrid);
					break;
				case InputConnectionType.SpoolInput:
					selecteds = Utility.RowsSelecteds(inputSpoolGrid);
					break;
				case InputConnectionType.DataBaseInput:
					selecteds = Utility.RowsSelecteds(inputDatabaseGrid);
					break;
			}

			if (selecteds == null || selecteds.Count == 0) return null;

			UltraGridRow row = (UltraGridRow) selecteds[0];
			if(row.Cells == null) return null; 

			int id = Convert.ToInt32(row.Cells["id"].Value);

			return inputService.GetInputConnection(id);
		}

		/// <summary>
		/// Reads only the file grid. It returns the id of every selected row, in the order
		/// RowsSelecteds gives them.
		/// </summary>
		internal int[] AllSelecteds()
		{
			System.Collections.ArrayList selecteds = Utility.RowsSelecteds(inputFileGrid);
			int[] vet = new int[selecteds.Count];
			for (int i = 0; i < selecteds.Count; i++)
			{
				UltraGridRow row = (UltraGridRow) selecteds[i];
				vet[i] = Convert.ToInt32(row.Cells["id"].Value);
			}
			return vet;
		}

		/// <summary>
		/// NFe, CTe and MDFe show the file and database groups and hide spool. For any other type,
		/// group visibility is left as it was and only the file grid colours change.
		/// </summary>
		internal void ConfigureDialogSettings(OutputConnectionEnum type)
		{
			inputFileGrid.DisplayLayout.Appearance.BackColor = System.Drawing.SystemColors.Control;
			inputFileGrid.DisplayLayout.GroupByBox.Appearance.BackColor = System.Drawing.SystemColors.Control;
			if (type.IsEqualsAny(OutputConnectionEnum.NFe, OutputConnectionEnum.CTe, OutputConnectionEnum.MDFe))
			{
				expInputConnection.Groups["file"].Visible = true;
				expInputConnection.Groups["spool"].Visible = false;
				expInputConnection.Groups["database"].Visible = true;
			}

		}

		/// <summary>
		/// OnlyFileAndDB is treated like the document types. Database shows only the database group
		/// and makes it the selected group. For every other type, spool and database are hidden
		/// when kind is 10, 11 or 12 and shown otherwise. The file group is not touched in that
		/// case.
		/// </summary>
		internal void ConfigureDialogSettings(OutputConnectionEnum type, int kind)
		{
			inputFileGrid.DisplayLayout.Appearance.BackColor = System.Drawing.SystemColors.Control;
			inputFileGrid.DisplayLayout.GroupByBox.Appearance.BackColor = System.Drawing.SystemColors.Control;
			switch (type)
			{
				case OutputConnectionEnum.NFe:
				case OutputConnectionEnum.CTe:
				case OutputConnectionEnum.OnlyFileAndDB:
				case OutputConnectionEnum.MDFe:
					expInputConnection.Groups["file"].Visible = true;
					expInputConnection.Groups["spool"].Visible = false;
					expInputConnection.Groups["database"].Visible = true;
					break;
				case OutputConnectionEnum.Database:
					expInputConnection.Groups["file"].Visible = false;
					expInputConnection.Groups["spool"].Visible = false;
					expInputConnection.Groups["database"].Visible = true;
					expInputConnection.SelectedGroup = expInputConnection.Groups["database"];
					break;
				default:
					expInputConnection.Groups["spool"].Visible = kind != 10 && kind != 11 && kind != 12;
					expInputConnection.Groups["database"].Visible = kind != 10 && kind != 11 && kind != 12;
					break;
			}
		}

		/// <summary>
		/// The same handler is attached to all three grids. A handler that needs to know which list
		/// fired must inspect the sender.
		/// </summary>
		internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
		{
			inputFileGrid.AfterSelectChange += handler;
			inputDatabaseGrid.AfterSelectChange += handler;
			inputSpoolGrid.AfterSelectChange += handler;
		}

		internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
		{
			inputFileGrid.MouseDoubleClick += handler;
			inputDatabaseGrid.MouseDoubleClick += handler;
			inputSpoolGrid.MouseDoubleClick += handler;
		}

		/// <summary>
		/// Copies the connection's values into the first selected row of the matching grid, so the
		/// display reflects an edit without a reload. It relies on that grid having a selected row.
		/// </summary>
		internal void Select(InputConnectionVO input)
		{
			// This placeholder lets the finally block call EndUpdate even when input matches none
			// of the three connection types.
			UltraGrid grid = new UltraGrid();

			grid.BeginUpdate();
			try
			{
				if (input is FileInputConnectionVO)
				{
					grid = inputFileGrid;

					UltraGridRow row = grid.Selected.Rows[0];
					row.Cells["name"].Value = input.name;
					row.Cells["input_file"].Value = input.inputFilePath;
					row.Cells["number_lines"].Value = input.numberOfLines;
				}
				else if (input is SpoolInputConnectionVO)
				{
					grid = inputSpoolGrid;

					UltraGridRow row = grid.Selected.Rows[0];
					row.Cells["name"].Value = input.name;
					row.Cells["input_file"].Value = input.inputFilePath;
					row.Cells["number_lines"].Value = input.numberOfLines;
				}
				else if (input is DataBaseInputConnectionVO)
				{
					grid = inputDatabaseGrid;

					UltraGridRow row = grid.Selected.Rows[0];
					row.Cells["name"].Value = input.name;
					row.Cells["sgbd"].Value = ((DataBaseInputConnectionVO) input).DataBaseProvider;
					// Masked the same way as rows loaded by RefreshInputDatabaseConnections.
					row.Cells["connection_string"].Value = MaskPassword(((DataBaseInputConnectionVO) input).ConnectionString);
					row.Cells["table_name"].Value = ((DataBaseInputConnectionVO) input).TableName;
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		
			if (input is FileInputConnectionVO)
				inputFileGrid = grid;
			else if (input is SpoolInputConnectionVO)
				inputSpoolGrid = grid;
			else if (input is DataBaseInputConnectionVO)
				inputDatabaseGrid = grid;
		}

		/// <summary>
		/// Removes the selected row from the grid and its bound table only. The service is not
		/// called here. Afterwards the next row is selected, or the previous one if the deleted row
		/// was last, so the list keeps a selection while rows remain.
		/// </summary>
		internal void Delete(InputConnectionType type)
		{
			UltraGrid grid = new UltraGrid();

			switch (type)
			{
				case InputConnectionType.FileInput:
					grid = inputFileGrid;
					break;
				case InputConnectionType.SpoolInput:
					grid = inputSpoolGrid;
					break;
				case InputConnectionType.DataBaseInput:
					grid = inputDatabaseGrid;
					break;
			}

			grid.BeginUpdate();
			try
			{
				UltraGridRow row = grid.Selected.Rows[0];
				// The neighbour is found before the delete, while the row is still in the
				// collection.
				UltraGridRow sibling = row.GetSibling(SiblingRow.Next) ?? row.GetSibling(SiblingRow.Previous);
				// Passing false deletes the row without showing the grid's confirmation prompt.
				row.Delete(false);
				if (sibling != null)
				{
					grid.ActiveRow = sibling;
					grid.ActiveRow.Selected = true;
				}
			}
			finally
			{
				grid.EndUpdate();
			}
		}

		/// <summary>
		/// Acts only when the control sits on MainForm. On OK the edited connection is saved
		/// through the service and the row is updated. The lists are then reloaded with the "all"
		/// queries, which also sets _withFilter to false.
		/// </summary>
		private void inputFileGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.ParentForm is MainForm)
			{
				InputConnectionVO input = SelectedConnection(InputConnectionType.FileInput);
				if (input != null)
				{
					InputConnectionDialog ItemDialog = new InputConnectionDialog(InputConnectionType.FileInput);
					ItemDialog.InputConnection = input;

					if (ItemDialog.ShowDialog(this) == DialogResult.OK)
					{
						inputService.UpdateInputConnection(ItemDialog.InputConnection);
						Select(input);

						// Uses the stored connection id, so filter edits that follow also use the
						// "all" queries.
						RefreshAll(false, _currentConnectionId);
					}
				}
			}
		}

		/// <summary>
		/// Same flow as the file grid handler, using the spool dialog type.
		/// </summary>
		private void inputSpoolGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.ParentForm is MainForm)
			{
				InputConnectionVO input = SelectedConnection(InputConnectionType.SpoolInput);
				if (input != null)
				{
					InputConnectionDialog ItemDialog = new InputConnectionDialog(InputConnectionType.SpoolInput);
					ItemDialog.InputConnection = input;

					if (ItemDialog.ShowDialog(this) == DialogResult.OK)
					{
						inputService.UpdateInputConnection(ItemDialog.InputConnection);
						Select(input);

						RefreshAll(false, _currentConnectionId);
					}
				}
			}
		}

		/// <summary>
		/// Uses the database dialog. InitializeComponent also attaches this handler to the explorer
		/// bar's MouseDoubleClick, so it can run from outside the database grid. It still reads
		/// only the database grid's selection.
		/// </summary>
		private void inputDatabaseGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.ParentForm is MainForm)
			{
				InputConnectionVO input = SelectedConnection(InputConnectionType.DataBaseInput);
				if (input != null)
				{
					InputConnectionDatabaseDialog ItemDialog = new InputConnectionDatabaseDialog();
					ItemDialog.InputConnection = input;

					if (ItemDialog.ShowDialog(this) == DialogResult.OK)
					{
						inputService.UpdateInputConnection(ItemDialog.InputConnection);
						Select(input);

						RefreshAll(false, _currentConnectionId);
					}
				}
			}
		}

		/// <summary>
		/// Reloads only the file list, with the stored _withFilter. isNFe, isEvent and isEntry take
		/// their false defaults, and no job is passed.
		/// </summary>
		private void txtFilterRegistersFile_ValueChanged(object sender, EventArgs e)
		{
			RefreshInputFileConnections(_withFilter, txtFilterRegistersFile.Text);
		}

		/// <summary>
		/// Passes the stored _withFilter, unlike RefreshAll, which always loads this list with the
		/// "all" query.
		/// </summary>
		private void txtFilterRegistersDB_ValueChanged(object sender, EventArgs e)
		{
			RefreshInputDatabaseConnections(_withFilter, txtFilterRegistersDB.Text);
		}

		#region Component Designer generated code

		/// <summary>
		/// Holds designer components and is disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar expInputConnection;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
		private Infragistics.Win.UltraWinGrid.UltraGrid inputFileGrid;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
		private Infragistics.Win.UltraWinGrid.UltraGrid inputDatabaseGrid;
		/// <summary>
		/// Holds the three tables the grids bind to through DataMember. The column keys id, name,
		/// input_file, number_lines, sgbd, connection_string and table_name are the names that
		/// Select and SelectedConnection look up.
		/// </summary>
		private System.Data.DataSet dsInputConnetion;
		private System.Data.DataTable dtInputFileConnection;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataTable dtInputDatabaseConnection;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn7;
		private System.Data.DataColumn dataColumn8;
		private System.Data.DataColumn dataColumn9;
		private System.Data.DataColumn dataColumn10;
		private System.Data.DataColumn dataColumn11;
		private System.Data.DataTable dtInputSpoolConnection;
		private System.Data.DataColumn dataColumn13;
		private System.Data.DataColumn dataColumn14;
		private System.Data.DataColumn dataColumn16;
		private System.Data.DataColumn dataColumn5;
		private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
		private Infragistics.Win.UltraWinGrid.UltraGrid inputSpoolGrid;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegistersFile;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegistersDB;

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base class
		/// release the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grids, tables and explorer bar groups. The group keys "file", "spool" and
		/// "database" are read by ConfigureDialogSettings, and the Tags "0" to "2" by
		/// ConnectionSelected. The file and database containers start hidden off-screen, and the
		/// explorer bar places the container of whichever group is shown.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtInputFileConnection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("input_file");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("number_lines");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtInputSpoolConnection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("input_file");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("number_lines");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtInputDatabaseConnection", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sgbd");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("connection_string");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("table_name");
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputConnectionControl));
			this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.txtFilterRegistersFile = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.inputFileGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.dsInputConnetion = new System.Data.DataSet();
			this.dtInputFileConnection = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.dtInputDatabaseConnection = new System.Data.DataTable();
			this.dataColumn7 = new System.Data.DataColumn();
			this.dataColumn8 = new System.Data.DataColumn();
			this.dataColumn9 = new System.Data.DataColumn();
			this.dataColumn10 = new System.Data.DataColumn();
			this.dataColumn11 = new System.Data.DataColumn();
			this.dtInputSpoolConnection = new System.Data.DataTable();
			this.dataColumn13 = new System.Data.DataColumn();
			this.dataColumn14 = new System.Data.DataColumn();
			this.dataColumn16 = new System.Data.DataColumn();
			this.dataColumn5 = new System.Data.DataColumn();
			this.ultraExplorerBarContainerControl4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.inputSpoolGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.txtFilterRegistersDB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.inputDatabaseGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.expInputConnection = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.ultraExplorerBarContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inputFileGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsInputConnetion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtInputFileConnection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtInputDatabaseConnection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtInputSpoolConnection)).BeginInit();
			this.ultraExplorerBarContainerControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inputSpoolGrid)).BeginInit();
			this.ultraExplorerBarContainerControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersDB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inputDatabaseGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.expInputConnection)).BeginInit();
			this.expInputConnection.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraExplorerBarContainerControl1
			// 
			this.ultraExplorerBarContainerControl1.Controls.Add(this.txtFilterRegistersFile);
			this.ultraExplorerBarContainerControl1.Controls.Add(this.inputFileGrid);
			this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
			this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(585, 239);
			this.ultraExplorerBarContainerControl1.TabIndex = 0;
			this.ultraExplorerBarContainerControl1.Visible = false;
			// 
			// txtFilterRegistersFile
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			this.txtFilterRegistersFile.Appearance = appearance1;
			this.txtFilterRegistersFile.BackColor = System.Drawing.Color.White;
			this.txtFilterRegistersFile.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFilterRegistersFile.Location = new System.Drawing.Point(258, 8);
			this.txtFilterRegistersFile.Name = "txtFilterRegistersFile";
			this.txtFilterRegistersFile.NullText = "Digite o nome da configuração para filtrar os registros...";
			appearance2.ForeColor = System.Drawing.Color.DarkGray;
			this.txtFilterRegistersFile.NullTextAppearance = appearance2;
			this.txtFilterRegistersFile.Size = new System.Drawing.Size(323, 21);
			this.txtFilterRegistersFile.TabIndex = 8;
			this.txtFilterRegistersFile.ValueChanged += new System.EventHandler(this.txtFilterRegistersFile_ValueChanged);
			// 
			// inputFileGrid
			// 
			this.inputFileGrid.DataMember = "dtInputFileConnection";
			this.inputFileGrid.DataSource = this.dsInputConnetion;
			this.inputFileGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Width = 46;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 172;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.Width = 233;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Width = 103;
			ultraGridBand1.Columns.AddRange(new object[] {
			ultraGridColumn1,
			ultraGridColumn2,
			ultraGridColumn3,
			ultraGridColumn4});
			this.inputFileGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.inputFileGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.inputFileGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
			this.inputFileGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.inputFileGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.inputFileGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.inputFileGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.inputFileGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
			this.inputFileGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.inputFileGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.inputFileGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
			this.inputFileGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.inputFileGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.inputFileGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.inputFileGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.inputFileGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.inputFileGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.inputFileGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.inputFileGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.inputFileGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.inputFileGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
			this.inputFileGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			this.inputFileGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.inputFileGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.inputFileGrid.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			this.inputFileGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			this.inputFileGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.inputFileGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputFileGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.inputFileGrid.Location = new System.Drawing.Point(0, 0);
			this.inputFileGrid.Name = "inputFileGrid";
			this.inputFileGrid.Size = new System.Drawing.Size(585, 239);
			this.inputFileGrid.TabIndex = 1;
			this.inputFileGrid.Text = "ultraGrid1";
			this.inputFileGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.inputFileGrid_MouseDoubleClick);
			// 
			// dsInputConnetion
			// 
			this.dsInputConnetion.DataSetName = "NewDataSet";
			this.dsInputConnetion.Tables.AddRange(new System.Data.DataTable[] {
			this.dtInputFileConnection,
			this.dtInputDatabaseConnection,
			this.dtInputSpoolConnection});
			// 
			// dtInputFileConnection
			// 
			this.dtInputFileConnection.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn1,
			this.dataColumn2,
			this.dataColumn4,
			this.dataColumn6});
			this.dtInputFileConnection.TableName = "dtInputFileConnection";
			// 
			// dataColumn1
			// 
			this.dataColumn1.Caption = "Id";
			this.dataColumn1.ColumnName = "id";
			this.dataColumn1.DataType = typeof(long);
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "Nome";
			this.dataColumn2.ColumnName = "name";
			// 
			// dataColumn4
			// 
			this.dataColumn4.Caption = "Caminho de entrada";
			this.dataColumn4.ColumnName = "input_file";
			// 
			// dataColumn6
			// 
			this.dataColumn6.Caption = "Número de linhas";
			this.dataColumn6.ColumnName = "number_lines";
			// 
			// dtInputDatabaseConnection
			// 
			this.dtInputDatabaseConnection.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn7,
			this.dataColumn8,
			this.dataColumn9,
			this.dataColumn10,
			this.dataColumn11});
			this.dtInputDatabaseConnection.TableName = "dtInputDatabaseConnection";
			// 
			// dataColumn7
			// 
			this.dataColumn7.Caption = "Id";
			this.dataColumn7.ColumnName = "id";
			this.dataColumn7.DataType = typeof(long);
			// 
			// dataColumn8
			// 
			this.dataColumn8.Caption = "Nome";
			this.dataColumn8.ColumnName = "name";
			// 
			// dataColumn9
			// 
			this.dataColumn9.Caption = "SGBD";
			this.dataColumn9.ColumnName = "sgbd";
			// 
			// dataColumn10
			// 
			this.dataColumn10.Caption = "Conexão com o banco";
			this.dataColumn10.ColumnName = "connection_string";
			// 
			// dataColumn11
			// 
			this.dataColumn11.Caption = "Nome da tabela";
			this.dataColumn11.ColumnName = "table_name";
			// 
			// dtInputSpoolConnection
			// 
			this.dtInputSpoolConnection.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn13,
			this.dataColumn14,
			this.dataColumn16,
			this.dataColumn5});
			this.dtInputSpoolConnection.TableName = "dtInputSpoolConnection";
			// 
			// dataColumn13
			// 
			this.dataColumn13.Caption = "Id";
			this.dataColumn13.ColumnName = "id";
			this.dataColumn13.DataType = typeof(long);
			// 
			// dataColumn14
			// 
			this.dataColumn14.Caption = "Nome";
			this.dataColumn14.ColumnName = "name";
			// 
			// dataColumn16
			// 
			this.dataColumn16.Caption = "Caminho de entrada";
			this.dataColumn16.ColumnName = "input_file";
			// 
			// dataColumn5
			// 
			this.dataColumn5.Caption = "Número de linhas";
			this.dataColumn5.ColumnName = "number_lines";
			// 
			// ultraExplorerBarContainerControl4
			// 
			this.ultraExplorerBarContainerControl4.Controls.Add(this.inputSpoolGrid);
			this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(1, 26);
			this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
			this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(585, 239);
			this.ultraExplorerBarContainerControl4.TabIndex = 3;
			// 
			// inputSpoolGrid
			// 
			this.inputSpoolGrid.DataMember = "dtInputSpoolConnection";
			this.inputSpoolGrid.DataSource = this.dsInputConnetion;
			this.inputSpoolGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.Width = 38;
			ultraGridColumn6.Header.VisiblePosition = 1;
			ultraGridColumn6.Width = 188;
			ultraGridColumn7.Header.VisiblePosition = 2;
			ultraGridColumn7.Width = 224;
			ultraGridColumn8.Header.VisiblePosition = 3;
			ultraGridBand2.Columns.AddRange(new object[] {
			ultraGridColumn5,
			ultraGridColumn6,
			ultraGridColumn7,
			ultraGridColumn8});
			this.inputSpoolGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.inputSpoolGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.inputSpoolGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
			this.inputSpoolGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.inputSpoolGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.inputSpoolGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.inputSpoolGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.inputSpoolGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
			this.inputSpoolGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.inputSpoolGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.inputSpoolGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
			this.inputSpoolGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.inputSpoolGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.inputSpoolGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.inputSpoolGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.inputSpoolGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.inputSpoolGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.inputSpoolGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.inputSpoolGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.inputSpoolGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.inputSpoolGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
			this.inputSpoolGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			this.inputSpoolGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.inputSpoolGrid.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			this.inputSpoolGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			this.inputSpoolGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.inputSpoolGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputSpoolGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.inputSpoolGrid.Location = new System.Drawing.Point(0, 0);
			this.inputSpoolGrid.Name = "inputSpoolGrid";
			this.inputSpoolGrid.Size = new System.Drawing.Size(585, 239);
			this.inputSpoolGrid.TabIndex = 2;
			this.inputSpoolGrid.Text = "ultraGrid1";
			this.inputSpoolGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.inputSpoolGrid_MouseDoubleClick);
			// 
			// ultraExplorerBarContainerControl2
			// 
			this.ultraExplorerBarContainerControl2.Controls.Add(this.txtFilterRegistersDB);
			this.ultraExplorerBarContainerControl2.Controls.Add(this.inputDatabaseGrid);
			this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
			this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(585, 239);
			this.ultraExplorerBarContainerControl2.TabIndex = 1;
			this.ultraExplorerBarContainerControl2.Visible = false;
			// 
			// txtFilterRegistersDB
			// 
			appearance3.BackColor = System.Drawing.Color.White;
			this.txtFilterRegistersDB.Appearance = appearance3;
			this.txtFilterRegistersDB.BackColor = System.Drawing.Color.White;
			this.txtFilterRegistersDB.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFilterRegistersDB.Location = new System.Drawing.Point(258, 8);
			this.txtFilterRegistersDB.Name = "txtFilterRegistersDB";
			this.txtFilterRegistersDB.NullText = "Digite o nome da configuração para filtrar os registros...";
			appearance4.ForeColor = System.Drawing.Color.DarkGray;
			this.txtFilterRegistersDB.NullTextAppearance = appearance4;
			this.txtFilterRegistersDB.Size = new System.Drawing.Size(323, 21);
			this.txtFilterRegistersDB.TabIndex = 9;
			this.txtFilterRegistersDB.ValueChanged += new System.EventHandler(this.txtFilterRegistersDB_ValueChanged);
			// 
			// inputDatabaseGrid
			// 
			this.inputDatabaseGrid.DataMember = "dtInputDatabaseConnection";
			this.inputDatabaseGrid.DataSource = this.dsInputConnetion;
			this.inputDatabaseGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
			ultraGridColumn9.Header.VisiblePosition = 0;
			ultraGridColumn9.Width = 36;
			ultraGridColumn10.Header.VisiblePosition = 1;
			ultraGridColumn11.Header.VisiblePosition = 2;
			ultraGridColumn11.Width = 79;
			ultraGridColumn12.Header.VisiblePosition = 3;
			ultraGridColumn13.Header.VisiblePosition = 4;
			ultraGridBand3.Columns.AddRange(new object[] {
			ultraGridColumn9,
			ultraGridColumn10,
			ultraGridColumn11,
			ultraGridColumn12,
			ultraGridColumn13});
			this.inputDatabaseGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.inputDatabaseGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.inputDatabaseGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
			this.inputDatabaseGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.inputDatabaseGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.inputDatabaseGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.inputDatabaseGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
			this.inputDatabaseGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			this.inputDatabaseGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.inputDatabaseGrid.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			this.inputDatabaseGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
			this.inputDatabaseGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.inputDatabaseGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inputDatabaseGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.inputDatabaseGrid.Location = new System.Drawing.Point(0, 0);
			this.inputDatabaseGrid.Name = "inputDatabaseGrid";
			this.inputDatabaseGrid.Size = new System.Drawing.Size(585, 239);
			this.inputDatabaseGrid.TabIndex = 2;
			this.inputDatabaseGrid.Text = "ultraGrid1";
			this.inputDatabaseGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.inputDatabaseGrid_MouseDoubleClick);
			// 
			// expInputConnection
			// 
			this.expInputConnection.Controls.Add(this.ultraExplorerBarContainerControl1);
			this.expInputConnection.Controls.Add(this.ultraExplorerBarContainerControl2);
			this.expInputConnection.Controls.Add(this.ultraExplorerBarContainerControl4);
			this.expInputConnection.Dock = System.Windows.Forms.DockStyle.Fill;
			ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
			ultraExplorerBarGroup1.Key = "file";
			ultraExplorerBarGroup1.Tag = "0";
			ultraExplorerBarGroup1.Text = "Conexões de entrada baseadas em arquivo";
			ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl4;
			ultraExplorerBarGroup2.Key = "spool";
			ultraExplorerBarGroup2.Tag = "1";
			ultraExplorerBarGroup2.Text = "Conexões de entrada baseadas em spool";
			ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl2;
			ultraExplorerBarGroup3.Key = "database";
			ultraExplorerBarGroup3.Tag = "2";
			ultraExplorerBarGroup3.Text = "Conexões de entrada baseadas em banco de dados";
			this.expInputConnection.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
			ultraExplorerBarGroup1,
			ultraExplorerBarGroup2,
			ultraExplorerBarGroup3});
			appearance5.Image = resources.GetObject("appearance5.Image");
			this.expInputConnection.GroupSettings.AppearancesLarge.SelectedHeaderAppearance = appearance5;
			this.expInputConnection.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
			this.expInputConnection.ImageSizeLarge = new System.Drawing.Size(20, 20);
			this.expInputConnection.Location = new System.Drawing.Point(0, 0);
			this.expInputConnection.Name = "expInputConnection";
			this.expInputConnection.NavigationOverflowButtonAreaVisible = false;
			this.expInputConnection.ShowDefaultContextMenu = false;
			this.expInputConnection.Size = new System.Drawing.Size(587, 354);
			this.expInputConnection.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
			this.expInputConnection.TabIndex = 0;
			this.expInputConnection.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.inputDatabaseGrid_MouseDoubleClick);
			// 
			// InputConnectionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.expInputConnection);
			this.Name = "InputConnectionControl";
			this.Size = new System.Drawing.Size(587, 354);
			this.ultraExplorerBarContainerControl1.ResumeLayout(false);
			this.ultraExplorerBarContainerControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inputFileGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsInputConnetion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtInputFileConnection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtInputDatabaseConnection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtInputSpoolConnection)).EndInit();
			this.ultraExplorerBarContainerControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.inputSpoolGrid)).EndInit();
			this.ultraExplorerBarContainerControl2.ResumeLayout(false);
			this.ultraExplorerBarContainerControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtFilterRegistersDB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inputDatabaseGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.expInputConnection)).EndInit();
			this.expInputConnection.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
