/*
 * Shows a job's e-mail notifications in a read-only grid and keeps them in step with the job's XML
 * configuration. SetJob loads the notifications stored in the job's config into the control's
 * list. AddEvent, RemoveEvent and the Notifications setter change that list, and each of them ends
 * in RefreshAll. RefreshAll rebuilds the DataSet rows, resolving each subject id to a name through
 * the e-mail service, rebinds the grid, and then copies the list back into the job's config.
 * Because RefreshAll reads the job, SetJob must run before any other change to the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using log4net;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Core.Exceptions;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Connector.Settings.Util;
using Infragistics.Win.UltraWinMaskedEdit;
using JalvaTec.eForms.VO;
using JalvaTec.Connector.Settings.Component.Mask;
using JalvaTec.Core.Exception;
using JalvaTec.Core.Remoting;
using JalvaTec.eForms.Core.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.TorrelioDocType;
using JalvaTec.Services.Business.Email.Domain;
using JalvaTec.Services.Business.Entry;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public partial class EntryEventEmailControl : UserControl
    {
        #region Attributes

        /// <summary>
        /// Holds the single table "eventtable" that the grid binds to; its rows are rebuilt on each
        /// RefreshAll.
        /// </summary>
        private DataSet _eventDataset;
        /// <summary>
        /// This is the working list shown in the grid and written back into the job's config. It
        /// starts empty so SetJob can append to it.
        /// </summary>
        private List<Notifications> _notifications = new List<Notifications>();
        private TorrelioEntryJobVO _job;
        /// <summary>
        /// Resolves each notification's subject id to the name shown in the Assunto/Corpo column.
        /// </summary>
        private IEmailService _service;
        #endregion

        #region Properties
        public List<Notifications> Notifications
        {
            get { return _notifications; }
            // Replacing the list triggers a full refresh, which also overwrites the job's stored
            // notifications with the new list.
            set 
            {
                _notifications = value;
                RefreshAll();
            }
        }
        #endregion

        #region Constructor
        public EntryEventEmailControl()
        {
            InitializeComponent();
            // The service is fetched once here and reused by RefreshAll for every row.
            _service = (IEmailService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Email);
            CreateEventDataset();
            // Applies column settings to the designer's columns; RefreshAll applies them again
            // after each bind.
            LayoutGrid();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to associate the event doubleclickrow to the description grid 
        /// </summary>
        /// <param name="handler"></param>
        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
        {
            this.eventGrid.DoubleClickRow += handler;
        }

        /// <summary>
        /// Returns the selected event
        /// </summary>
        /// <returns></returns>
        internal Notifications SelectedEvent()
        {
            //Grab the rows selected in tableview grid
            ArrayList rowsSelected = Utility.RowsSelecteds(this.eventGrid);
            // With no selected row there is nothing to return.
            if (rowsSelected.Count == 0)
            {
                return null;
            }

            // Only the first selected row is used, even if several are selected.
            UltraGridRow selectedRow = (UltraGridRow)rowsSelected[0];

            // A new object is built from the cell values, so changing it does not touch the list
            // entry the row came from.
            Notifications not = new Notifications();
            if (selectedRow.Cells.Exists("tipoevento"))
            {
                not.EventType = selectedRow.Cells["tipoevento"].Value.ToString();
            }
            if (selectedRow.Cells.Exists("dest"))
            {
                not.Dest = selectedRow.Cells["dest"].Value.ToString();
            }
            if (selectedRow.Cells.Exists("assunto"))
            {
                // The subject id is read from the hidden assuntoId column, but only when the
                // assunto cell exists.
                not.BodySubjectID = Convert.ToInt32(selectedRow.Cells["assuntoId"].Value.ToString());
            }

            // An id of -1 or below is treated as no usable selection and yields null.
            if (not.BodySubjectID <= -1)
            {
                return null;
            }

            return not;
        }        

        /// <summary>
        /// Set the TorrelioEntryJobVO to the component
        /// </summary>
        /// <param name="job"></param>
        internal void SetJob(TorrelioEntryJobVO job)
        {
            _job = job;
            // kind is compared with each job type's hash code to choose the concrete job class for
            // the cast. A kind that matches none of the three adds nothing.
            if (_job.kind == TorrelioJobType.EntryNFe.GetHashCode())
            {
                TorrelioEntryNFeJobVO nfejob = (TorrelioEntryNFeJobVO)job;
                // Stored notifications are appended, not substituted, so anything the list already
                // holds stays in front of them.
                this.Notifications.AddRange(nfejob.XMLConfig.EventsNotifications.notifications);
            }
            else if (_job.kind == TorrelioJobType.EntryCTe.GetHashCode())
            {
                TorrelioEntryCTeJobVO ctejob = (TorrelioEntryCTeJobVO)job;
                this.Notifications.AddRange(ctejob.XMLConfig.EventsNotifications.notifications);
            }
            else if (_job.kind == TorrelioJobType.EntryCTeOS.GetHashCode())
            {
                TorrelioEntryCTeOSJobVO ctejob = (TorrelioEntryCTeOSJobVO)job;
                this.Notifications.AddRange(ctejob.XMLConfig.EventsNotifications.notifications);
            }
            // Refreshing here also writes the combined list back into the job's config.
            this.RefreshAll();
        }

        /// <summary>
        /// Creates the Dataset containing the information about the events types and the grid related to it
        /// </summary>
        private void CreateEventDataset()
        {
            //Creates the data set 
            _eventDataset = new DataSet();

            //Creates the data tables with the columns and rows of the dataset
            DataTable eventDataTable = _eventDataset.Tables.Add("eventtable");

            DataColumn descriptionEvent = new DataColumn("tipoEvento");
            descriptionEvent.ColumnName = "tipoEvento";
            descriptionEvent.Caption = "Tipo de evento";
            descriptionEvent.DataType = Type.GetType("System.String");

            DataColumn dest = new DataColumn("dest");
            dest.ColumnName = "dest";
            dest.Caption = "Destinatários";
            dest.DataType = Type.GetType("System.String");

            DataColumn content = new DataColumn("assunto");
            content.ColumnName = "assunto";
            content.Caption = "Assunto/Corpo";
            content.DataType = Type.GetType("System.String");

            // Holds the numeric subject id. LayoutGrid hides this column by its caption
            // "AssuntoId", so the caption and that check must stay equal.
            DataColumn assuntoId = new DataColumn("assuntoId");
            assuntoId.ColumnName = "assuntoId";
            assuntoId.Caption = "AssuntoId";
            assuntoId.DataType = Type.GetType("System.Int32");

            // Columns are added in the order tipoEvento, dest, assunto, assuntoId, which is the
            // order of the values in each row array built by RefreshAll.
            eventDataTable.Columns.Add(descriptionEvent);
            eventDataTable.Columns.Add(dest);
            eventDataTable.Columns.Add(content);
            eventDataTable.Columns.Add(assuntoId);
        }

        private void LayoutGrid()
        {
            foreach (UltraGridColumn column in eventGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.RowSelect;
                column.CellActivation = Activation.NoEdit;
                // Every column, the hidden id column included, gets a third of the grid width. At
                // the designer size of 510 pixels that is 170 each, so the three visible columns
                // fill the grid.
                column.Width = eventGrid.Width / 3;
                column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;

                if (column.Header.Caption == "AssuntoId")
                {
                    column.Hidden = true;
                }
            }
        }

        internal void RefreshAll()
        {
            DataTable mailTable = _eventDataset.Tables["eventtable"];
            // Rows are cleared first so each refresh shows only the current list, with no leftover
            // rows.
            mailTable.Rows.Clear();
            foreach (Notifications not in this.Notifications)
            {
                // Makes one service lookup per notification. The value order matches the column
                // order set in CreateEventDataset.
                mailTable.Rows.Add(new object[]{ not.EventType,
                                                not.Dest,
                                                _service.FindBodySubjectById(not.BodySubjectID).Name,
                                                not.BodySubjectID});
            }
            this.eventGrid.DataSource = this._eventDataset;
            this.eventGrid.DataBind();
            // Layout is applied again after binding so the bound columns are read-only and select
            // whole rows, and the id column stays hidden.
            LayoutGrid();
            // Selection is cleared so SelectedEvent returns null until the user picks a row again.
            this.eventGrid.Selected.Rows.Clear();

            if (_job.kind == TorrelioJobType.EntryNFe.GetHashCode())
            {
                TorrelioEntryNFeJobVO nfejob = (TorrelioEntryNFeJobVO)_job;
                // For the three entry job kinds, the config list is cleared and refilled from the
                // working list, so the job mirrors what the grid shows.
                nfejob.XMLConfig.EventsNotifications.notifications.Clear();
                nfejob.XMLConfig.EventsNotifications.notifications.AddRange(this.Notifications);
            }
            else if (_job.kind == TorrelioJobType.EntryCTe.GetHashCode())
            {
                TorrelioEntryCTeJobVO ctejob = (TorrelioEntryCTeJobVO)_job;
                ctejob.XMLConfig.EventsNotifications.notifications.Clear();
                ctejob.XMLConfig.EventsNotifications.notifications.AddRange(this.Notifications);
            }
            else if (_job.kind == TorrelioJobType.EntryCTeOS.GetHashCode())
            {
                TorrelioEntryCTeOSJobVO ctejob = (TorrelioEntryCTeOSJobVO)_job;
                ctejob.XMLConfig.EventsNotifications.notifications.Clear();
                ctejob.XMLConfig.EventsNotifications.notifications.AddRange(this.Notifications);
            }
        }

        internal void AddEvent(Notifications not)
        {
            // There is no duplicate check, so adding a notification whose event type already
            // exists keeps both.
            this.Notifications.Add(not);
            this.RefreshAll();
        }

        internal void RemoveEvent(Notifications not)
        {
            int index = -1;
            int position = -1;
            foreach (Notifications myNotif in Notifications)
            {
                position++;
                // Matching is by event type only, and the first match wins. With types [A, B, B],
                // removing B deletes index 1 and leaves the second B.
                if (not.EventType == myNotif.EventType)
                {
                    index = position;
                    break;
                }
            }
            // When no type matches, the list is unchanged, but the grid and config are still
            // refreshed.
            if (index > -1)
            {
                this.Notifications.RemoveAt(index);
            }
            this.RefreshAll();
        }
        #endregion
    }
}
