/*
 * Lists every DF-e instance the service returns, shows each one by name and selects the first. OK
 * is refused while nothing is selected, and otherwise OK stores the chosen instance's id before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Business;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Picks the DF-e instance that queries the CNPJs a job adds to the DF-e service (DFeHelper); the chosen
    /// instance's id is in SelectedInstanceId when the dialog closes with OK.
    /// </summary>
    public class DfeInstanceSelectionDialog : Form
    {
        private UltraLabel lblCnpjs;
        private ListBox lstInstances;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public DfeInstanceSelectionDialog(List<string> cnpjs)
        {
            InitializeComponent();
            // The label shows the CNPJs joined with commas, for example "CNPJs: A, B".
            lblCnpjs.Text = "CNPJs: " + string.Join(", ", cnpjs);
            var service = (IDFeInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DFeInstanceService);
            foreach (var instance in service.FindAllDFeInstances())
                lstInstances.Items.Add(instance);
            // The list items are the instance objects themselves, so SelectedItem can be cast back
            // in btnOk_Click.
            lstInstances.DisplayMember = "Name";
            // The first entry is preselected so that OK works without a click. With no instances
            // the list stays empty, and OK shows an error.
            if (lstInstances.Items.Count > 0)
                lstInstances.SelectedIndex = 0;
        }

        /// <summary>
        /// This stays 0 unless OK is accepted with an instance selected.
        /// </summary>
        public long SelectedInstanceId { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var instance = lstInstances.SelectedItem as DFeInstanceVO;
            if (instance == null)
            {
                ConnectorMain.Instance.ShowMessage("Selecione a instância DF-e.", MessageEnum.Error);
                return;
            }

            SelectedInstanceId = instance.Id;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblCnpjs = new UltraLabel { Name = "lblCnpjs", Location = new Point(12, 12), Size = new Size(300, 30) };
            lstInstances = new ListBox { Name = "lstInstances", Location = new Point(12, 45), Size = new Size(300, 170), TabIndex = 0 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(156, 222), Size = new Size(75, 23), TabIndex = 1 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(237, 222), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblCnpjs, lstInstances, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(324, 257);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Instância DF-e";
        }
    }
}
