/*
 * Shows every DF-e instance except the given one in a list box and returns the chosen instance's
 * id. The constructor fills the list from the DF-e instance service. The OK handler copies the
 * selected item's Id into SelectedInstanceId and then closes with OK, while Cancel closes through
 * the button's DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Picks the DF-e instance a CNPJ moves to, among the instances other than the current one.
    /// SelectedInstanceId holds its id when the dialog closes with OK.
    /// </summary>
    public class MoveCNPJDFeInstanceDialog : Form
    {
        private ListBox lstInstances;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public MoveCNPJDFeInstanceDialog(DFeInstanceVO currentInstance)
        {
            InitializeComponent();
            var service = (IDFeInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DFeInstanceService);
            foreach (var instance in service.FindAllDFeInstances())
            {
                // A null current instance lists every instance; otherwise instances are skipped by
                // matching Id, not by reference.
                if (currentInstance == null || instance.Id != currentInstance.Id)
                    lstInstances.Items.Add(instance);
            }
            // The items are the instance objects themselves, so btnOk_Click can cast SelectedItem
            // back to DFeInstanceVO; Name is used only for display.
            lstInstances.DisplayMember = "Name";
        }

        public long SelectedInstanceId { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var instance = lstInstances.SelectedItem as DFeInstanceVO;
            if (instance == null)
            {
                ConnectorMain.Instance.ShowMessage("Selecione a instância de destino.", MessageEnum.Error);
                return;
            }

            SelectedInstanceId = instance.Id;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lstInstances = new ListBox { Name = "lstInstances", Location = new Point(12, 12), Size = new Size(300, 200), TabIndex = 0 };
            btnOk = new UltraButton { Name = "btnOk", Text = "Mover", Location = new Point(156, 222), Size = new Size(75, 23), TabIndex = 1 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(237, 222), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lstInstances, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(324, 257);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Mover CNPJ para outra instância";
        }
    }
}
