/*
 * Hosts a LogoControl filling the top panel and returns the logo the user selects through Logo.
 * Select asks the control for its selection. With none, it shows an error and keeps the dialog
 * open. Otherwise it closes with OK. Enter triggers the same check because Select is the
 * AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Logo;

namespace JalvaTec.Connector.Settings.Controls.Logos
{
    /// <summary>
    /// Lists the registered logos (LogoControl) to pick one for a job. Logo holds the one chosen
    /// when the dialog closes with OK.
    /// </summary>
    public class LogoSelectDialog : Form
    {
        private LogoControl _control;
        private Panel panControl;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public LogoSelectDialog()
        {
            InitializeComponent();
            _control = new LogoControl();
            _control.Width = panControl.Width;
            _control.Height = panControl.Height;
            _control.Dock = DockStyle.Fill;
            panControl.Controls.Add(_control);
        }

        public LogoVO Logo { get; private set; }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Logo is assigned before the null check, so a failed attempt leaves Logo null.
            Logo = _control.SelectLogo();
            if (Logo == null)
            {
                ConnectorMain.Instance.ShowMessage("Nenhum logo selecionado.", MessageEnum.Error);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            panControl = new Panel { Name = "panControl", Dock = DockStyle.Top, Location = new Point(0, 0), Size = new Size(612, 298), TabIndex = 0 };
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(529, 310), Size = new Size(75, 23), TabIndex = 2 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(448, 310), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };
            btnSelect.Click += btnSelect_Click;

            Controls.Add(btnSelect);
            Controls.Add(btnClose);
            Controls.Add(panControl);
            AcceptButton = btnSelect;
            CancelButton = btnClose;
            ClientSize = new Size(612, 343);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Selecionar Logo";
        }
    }
}
