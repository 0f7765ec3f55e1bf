/*
 * Edits one DocumentLayoutVO. A layout passed in through DocumentLayout is updated in place, while
 * a null one makes OK build a new layout, which then needs a file. On OK the name is trimmed and
 * must not be empty. When it is new, or differs from the current name ignoring case, it is refused
 * if another pending layout or the Cold database at the given connection string and provider
 * already holds it. The chosen file's bytes and the current time go into the layout only when a
 * file was picked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Adds or edits a Cold mask (G4): its name, description and the mask file read into the layout. A new
    /// name must be free both among the masks still waiting to be saved and in the Cold database the mask
    /// dialog works on; a compiled mask keeps its name.
    /// </summary>
    public class ColdMaskFileDialog : Form
    {
        private readonly string _connectionString;
        private readonly DBProviders _provider;
        /// <summary>
        /// Layouts the caller holds unsaved. A null list is replaced by an empty one, so the
        /// duplicate check can always run.
        /// </summary>
        private readonly List<DocumentLayoutVO> _pending;
        private readonly bool _edit;
        private DocumentLayoutVO _layout;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblDescription;
        private UltraTextEditor txtDescription;
        private UltraLabel lblFile;
        private UltraTextEditor txtFile;
        private UltraButton btnFile;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public ColdMaskFileDialog(string connectionString, DBProviders provider, List<DocumentLayoutVO> pending, bool edit)
        {
            _connectionString = connectionString;
            _provider = provider;
            _pending = pending ?? new List<DocumentLayoutVO>();
            _edit = edit;
            InitializeComponent();
        }

        /// <summary>
        /// Read only by the DocumentLayout setter, so it must be set before DocumentLayout for an
        /// edited compiled mask to have its name box locked.
        /// </summary>
        public bool Compiled { get; set; }

        public DocumentLayoutVO DocumentLayout
        {
            get { return _layout; }
            set
            {
                _layout = value;
                txtName.Text = value == null ? string.Empty : value.Name;
                txtDescription.Text = value == null ? string.Empty : value.Description;
                txtName.Enabled = !(_edit && Compiled);
            }
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = "Arquivo da máscara" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = (txtName.Text ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(name))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome da máscara.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            bool newLayout = _layout == null;
            if (newLayout && string.IsNullOrEmpty(txtFile.Text))
            {
                ConnectorMain.Instance.ShowMessage("Selecione o arquivo da máscara.", MessageEnum.Error);
                txtFile.Focus();
                return;
            }

            // A name that matches the current one apart from case counts as unchanged and skips
            // both duplicate checks. For example, changing "Nota" to "NOTA" is never looked up.
            bool renamed = newLayout || !string.Equals(_layout.Name, name, StringComparison.OrdinalIgnoreCase);
            // ReferenceEquals keeps the layout being edited out of the pending check. The database
            // lookup runs only when no other pending layout already has the name.
            if (renamed && (_pending.Any(x => !ReferenceEquals(x, _layout) && string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase))
                            || !NameFreeInDatabase(name)))
            {
                ConnectorMain.Instance.ShowMessage("Já existe uma máscara com este nome.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            DocumentLayoutVO layout = _layout ?? new DocumentLayoutVO();
            layout.Name = name;
            layout.Description = (txtDescription.Text ?? string.Empty).Trim();
            // With no new file picked, an edited layout keeps its existing buffer and date.
            if (!string.IsNullOrEmpty(txtFile.Text))
            {
                layout.FileBuffer = File.ReadAllBytes(txtFile.Text);
                layout.Date = DateTime.Now;
            }
            _layout = layout;

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private bool NameFreeInDatabase(string name)
        {
            // Points the Cold service's connection data at the connection string and provider
            // given to this dialog, so the lookup runs against that database.
            IColdService coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            coldService.ConnectionData = new ColdConnectionVO { databaseConnection = _connectionString, providerKind = _provider };
            // Only the name is filled in for the lookup. The caller treats a false answer as the
            // name being taken.
            return coldService.ValidateDocumentLayoutInsert(new DocumentLayoutVO { Name = name });
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(90, 12), Size = new Size(290, 21), MaxLength = 50, TabIndex = 0 };
            lblDescription = new UltraLabel { Text = "Descrição:", Location = new Point(12, 45), AutoSize = true };
            txtDescription = new UltraTextEditor { Name = "txtDescription", Location = new Point(90, 42), Size = new Size(290, 21), TabIndex = 1 };
            lblFile = new UltraLabel { Text = "Arquivo:", Location = new Point(12, 75), AutoSize = true };
            txtFile = new UltraTextEditor { Name = "txtFile", Location = new Point(90, 72), Size = new Size(255, 21), ReadOnly = true, TabIndex = 2 };
            btnFile = new UltraButton { Name = "btnFile", Text = "...", Location = new Point(350, 71), Size = new Size(30, 23), TabIndex = 3 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(224, 110), Size = new Size(75, 23), TabIndex = 4 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(305, 110), Size = new Size(75, 23), TabIndex = 5, DialogResult = DialogResult.Cancel };
            btnFile.Click += btnFile_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblDescription, txtDescription, lblFile, txtFile, btnFile, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(394, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Máscara Cold";
        }
    }
}
