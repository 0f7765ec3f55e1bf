/*
 * Lets the user pick or clear the job's CTe DFe output connection, keeping the connection object,
 * its id in the XML config and the text box in step, then calling DoOperation.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Services.Business.OutputConnection;
using System;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
    public partial class TORRELIOEntryCTeOSJobDialog : Form
    {
        private void btnDFeOutput_Click(object sender, EventArgs e)
        {
            // OnlyCTe limits the choice to CTe connections, which the cast to CteConnectionVO
            // below depends on.
            var dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyCTe, false, false, false, null);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _job.CTeDfeConnection = (CteConnectionVO)dialog.Connection;
                _job.XMLConfig.CTeConnectionDFeID = dialog.Connection.id;
                this.txtDFeOutput.Text = dialog.Connection.name;
                DoOperation();
            }
        }

        private void btnCleanDFeOutput_Click(object sender, EventArgs e)
        {
            _job.CTeDfeConnection = null;
            // The id is reset to 0 alongside the null connection so both stay consistent.
            _job.XMLConfig.CTeConnectionDFeID = 0;
            this.txtDFeOutput.Text = "";
            DoOperation();
        }

    }
}
