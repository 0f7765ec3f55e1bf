/*
 * Shows printer drivers from the printer service in a two-level grid, with drivers on top and each
 * driver's commands as child rows, and opens an edit dialog on double-click. RefreshAll copies the
 * service's driver list into two related DataTables that the grid is bound to. GetSelectedControl
 * and Select map between grid rows and DriverVO objects by the id column, and outside code can
 * attach handlers for selection changes and double-clicks.
 */
using JalvaTec.Services.Business;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.Printer;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    public partial class DriverControl : UserControl
    {
        private IPrinterService printerService;

        public DriverControl()
            : base()
        {
            // InitializeComponent must run first, and the service must be set, because RefreshAll
            // fills the tables it creates and calls the service.
            InitializeComponent();
            this.printerService = (IPrinterService)((AbstractServiceFactory)ConnectorServiceFactory.Instance).GetService(ServiceConst.Printer);
          this.RefreshAll();
            driverGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

      public void RefreshAll()
      {
         Util.Utility.SetGlobalGridProperties(this.driverGrid);
         List<DriverVO> drivers = printerService.FindAllDrivers();
         // Command rows are cleared before driver rows because the foreign key on id makes
         // clearing the parent table fail while child rows still point at it.
         tbDriverCommand.Clear();
         tbDriver.Clear();
         foreach (DriverVO driver in drivers)
         {
            tbDriver.Rows.Add(new object[] { driver.Id, driver.Name });

            foreach (DriverCommandVO command in driver.Commands)
            {
               // Each command row stores its driver's id rather than an id of its own, which links
               // it to its parent row through the relation on id.
               tbDriverCommand.Rows.Add(new object[] { driver.Id, command.Name, command.Command });
            }
         }
      }

        internal DriverVO GetSelectedControl()
        {
            if (this.driverGrid.Selected.Rows.Count == 0) { return null; }

            Infragistics.Win.UltraWinGrid.UltraGridRow row = this.driverGrid.Selected.Rows[0];

            // A selected command row sits in the child band, so the code climbs to its driver row
            // to read the driver id.
            if (row.ParentRow != null)
            {
                row = row.ParentRow;
            }

            long id = CoreUtil.GetLong(row.Cells["id"].Value);

            return printerService.FindDriverById(id);
        }

        internal void AddSelectionEvent(Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler handler)
        {
            this.driverGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.driverGrid.MouseDoubleClick += handler;
        }


        internal void Select(DriverVO driver)
        {
            this.driverGrid.BeginUpdate();

            try {
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.driverGrid.Rows)
                {
                    long driverId = (long)row.Cells["id"].Value;
                    if (driverId == driver.Id)
                    {
                        this.driverGrid.Selected.Rows.Add(row);
                        break;
                    }
                }
            }
            finally { this.driverGrid.EndUpdate(); }
        }

        private void driverGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Editing on double-click happens only when the control sits on MainForm; on any other
            // form the click does nothing here.
            if (this.ParentForm is MainForm)
            {
                DriverVO driver = this.GetSelectedControl();

                if (driver != null)
                {
                    DriverDialog dialog = new DriverDialog();
                    dialog.Driver = driver;

                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this.printerService.UpdateDriver(dialog.Driver);
                        this.RefreshAll();
                    }
                }
            }
        }
    }
}
