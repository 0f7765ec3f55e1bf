/*
 * Lets the user pick one input connection from an embedded InputConnectionControl and hands it
 * back through Connection. Each constructor builds the designer layout, subscribes to the
 * control's grid selection and double-click events, and loads the list through RefreshAll; some
 * also pass the output type, and sometimes a kind, to ConfigureDialogSettings. Selecting a data
 * row enables the Select button, whose designer DialogResult is OK. Its click handler copies the
 * chosen connection into _connection, and a double-click takes the same path through that button.
 */
using System;
using System.Windows.Forms;

using JalvaTec.eForms.VO.Connection.InputConnection;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class SelectInputConnectionDialog : Form
    {
        /// <summary>
        /// Stays null until btnSelect_Click runs, so callers should read Connection only after the
        /// dialog closes with OK.
        /// </summary>
        private InputConnectionVO _connection = null;

        public SelectInputConnectionDialog( int currentConnectionId )
        {
            this.InitializeComponent( ) ;
            this.inputConnection.AddSelectionEvent(new AfterSelectChangeEventHandler(AfterSelectChange));
            inputConnection.AddMouseDoubleClickEvent(new MouseEventHandler(MouseDoubleClicked));
            // Loads the list with filtering on and the NFe, event and entry flags all false.
            inputConnection.RefreshAll(true, currentConnectionId, false, false, false);
        }
        public SelectInputConnectionDialog(OutputConnectionEnum type, int currentConnectionId)
            : this(currentConnectionId)
        {
           inputConnection.ConfigureDialogSettings(type);
        }

        /// <summary>
        /// Runs the chained constructor first, so RefreshAll is called twice: once there with its
        /// defaults, and again here with the caller's withFilter and isNFe.
        /// </summary>
        public SelectInputConnectionDialog(OutputConnectionEnum type, bool withFilter, int currentConnectionId, bool isNFe)
            : this(currentConnectionId)
        {
            inputConnection.RefreshAll(withFilter, currentConnectionId, isNFe, false, false);
        }

        /// <summary>
        /// Repeats the event wiring instead of chaining, so RefreshAll runs only once, with isEvent
        /// and isEntry taken from the caller.
        /// </summary>
        public SelectInputConnectionDialog(OutputConnectionEnum type, bool withFilter, int kind, int currentConnectionId, bool isEvent = false, bool isEntry = false)
        {
            InitializeComponent();
            this.inputConnection.AddSelectionEvent(new AfterSelectChangeEventHandler(AfterSelectChange));
            inputConnection.AddMouseDoubleClickEvent(new MouseEventHandler(MouseDoubleClicked));
            inputConnection.RefreshAll(withFilter, currentConnectionId, false, isEvent, isEntry);
            inputConnection.ConfigureDialogSettings(type, kind);
        }

        /// <summary>
        /// Same as the previous constructor, but it uses the RefreshAll overload that also takes
        /// the job.
        /// </summary>
        public SelectInputConnectionDialog(OutputConnectionEnum type, bool withFilter, int kind, int currentConnectionId, TorrelioEntryJobVO job, bool isEvent = false, bool isEntry = false)
        {
            InitializeComponent();
            this.inputConnection.AddSelectionEvent(new AfterSelectChangeEventHandler(AfterSelectChange));
            inputConnection.AddMouseDoubleClickEvent(new MouseEventHandler(MouseDoubleClicked));
            inputConnection.RefreshAll(withFilter, currentConnectionId, job, false, isEvent, isEntry);
            inputConnection.ConfigureDialogSettings(type, kind);

        }

        public InputConnectionVO Connection
        {
            get
            {
                return _connection;
            }
        }

        /// <summary>
        /// Enables Select as soon as one selected row is a data row. An empty selection, or one
        /// holding only non-data rows such as group-by rows, leaves it disabled.
        /// </summary>
        private void AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            foreach (UltraGridRow row in Utility.RowsSelecteds((UltraGrid)sender))
            {
                if (row.IsDataRow)
                {
                    btnSelect.Enabled = true;
                    return;
                }
            }

            btnSelect.Enabled = false;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Each of the three known types fetches the connection of that type. Any other value
            // leaves _connection as it was.
            switch (inputConnection.ConnectionSelected())
            {
                case InputConnectionType.FileInput:
                    _connection = inputConnection.SelectedConnection(InputConnectionType.FileInput);
                    break;
                case InputConnectionType.SpoolInput:
                    _connection = inputConnection.SelectedConnection(InputConnectionType.SpoolInput);
                    break;
                case InputConnectionType.DataBaseInput:
                    _connection = inputConnection.SelectedConnection(InputConnectionType.DataBaseInput);
                    break;
            }
        }

        /// <summary>
        /// Reuses the button's click path, so a double-click sets Connection and the OK result in
        /// the same way.
        /// </summary>
        private void MouseDoubleClicked(object sender, MouseEventArgs e)
        {
            btnSelect.PerformClick();
        }


    }
}
