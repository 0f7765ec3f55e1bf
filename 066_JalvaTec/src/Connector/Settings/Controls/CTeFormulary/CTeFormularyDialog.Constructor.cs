/*
 * Builds the CTe formulary dialog's controls and services, then opens it at 720 by 470 showing
 * only the fractioned-burden group box.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : System.Windows.Forms.Form
    {
        public CTeFormularyDialog()
        {
            // Creates the designer controls, so it must run before the group boxes below are
            // touched.
            InitializeComponent();
            InitializeComponentValues();
            _cteFormularyService = CteFormularyServicesFactory.Create();
            // The cast throws InvalidCastException if the returned service isn't an
            // IFormularyService.
            service = (IFormularyService)ConnectorMain.Instance
                .Factory.GetService(ServiceConst.Formulary);

            // Of the eight burden group boxes, only this one starts visible.
            gbFractionedBurden.Visible = true;
            gbClosedBurden.Visible = false;
            gbDangerousBurden.Visible = false;
            gbFractionedDangerousBurden.Visible = false;
            gbNewVehiclesClosedBurden.Visible = false;
            gbNewVehiclesFractionedBurden.Visible = false;
            gbNewVehiclesBurden300.Visible = false;
            gbPlaneDangerousBurden.Visible = false;
            this.Size = new System.Drawing.Size(720, 470);
        }
    }
}
