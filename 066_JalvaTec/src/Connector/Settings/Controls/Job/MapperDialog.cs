/*
 * Edits a MapperVO in a modal dialog: its name, the form it belongs to, and its mapping XML. The
 * constructor fills the combo from the form service. The Mapper setter must run before the dialog
 * is shown, because the handlers and ShowMapped read _mapper. The Map button opens one of two
 * mapping editors. The editor is seeded with the selected form's data and the current mapping, and
 * only a new, non-empty XML is kept. OK validates the name and form, copies them into the mapper,
 * and closes with OK only if CheckMapper throws no BusinessException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Mapper;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Form;
using JalvaTec.Services.Business.Mapper;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Adds or edits a mapper (G10): its name, the form it fills, and the mapping itself, made in 001's frmMapper
    /// (or its DBOX mapper when the print file carries DBOX tags) over a captured print file. The mapper's
    /// printer and input file come back with the mapping, for the port the manager installs.
    /// </summary>
    public class MapperDialog : Form
    {
        private readonly IFormService _formService;
        private readonly IMapperService _mapperService;
        /// <summary>
        /// Combo items are added in this list's order, so a combo index is also an index into this
        /// list. A null from GetForms becomes an empty list.
        /// </summary>
        private List<FormVO> _forms;
        private MapperVO _mapper;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblForm;
        private ComboBox cmbForm;
        private CheckBox chkDbox;
        private UltraButton btnMap;
        private UltraLabel lblMapped;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public MapperDialog()
        {
            InitializeComponent();
            _formService = (IFormService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Form);
            _mapperService = (IMapperService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Mapper);
            _forms = _formService.GetForms() ?? new List<FormVO>();
            foreach (FormVO form in _forms)
                cmbForm.Items.Add(form.name);
        }

        /// <summary>Whether the mapping is made on DBOX tags (001's DBOXMapper) rather than on print positions.</summary>
        public bool bFlDbox
        {
            get { return chkDbox.Checked; }
        }

        public MapperVO Mapper
        {
            get { return _mapper; }
            set
            {
                _mapper = value;
                // The value must not be null, since its fields are read here and the handlers
                // later dereference _mapper.
                txtName.Text = value.name;
                // FindIndex gives -1 when no loaded form has the mapper's formid, and that leaves
                // the combo with nothing selected.
                cmbForm.SelectedIndex = _forms.FindIndex(x => x.id == value.formid);
                ShowMapped();
            }
        }

        private void ShowMapped()
        {
            // Only presence is tested, so both null and an empty string show the unmapped text.
            lblMapped.Text = string.IsNullOrEmpty(_mapper.mapperData) ? "Mapeamento não realizado" : "Mapeamento realizado";
        }

        private void btnMap_Click(object sender, EventArgs e)
        {
            if (cmbForm.SelectedIndex < 0)
            {
                ConnectorMain.Instance.ShowMessage("Selecione o formulário a ser mapeado.", MessageEnum.Error);
                cmbForm.Focus();
                return;
            }

            // The form data is fetched from the service again by id on each click rather than
            // taken from the cached list.
            string formData = _formService.GetForm(_forms[cmbForm.SelectedIndex].id).FormData;
            if (chkDbox.Checked)
            {
                // A null mapping is handed to the editor as an empty string.
                using (DBOXMapper mapper = new DBOXMapper { XmlForm = formData, XmlMapper = _mapper.mapperData ?? string.Empty })
                {
                    mapper.ShowDialog(this);
                    // The result is read however the editor was closed. TakeMapping drops it when
                    // it is empty or unchanged.
                    TakeMapping(mapper.XmlMapper, mapper.PrinterName, mapper.InputFilePath);
                }
            }
            else
            {
                using (frmMapper mapper = new frmMapper { XmlForm = formData, XmlMapper = _mapper.mapperData ?? string.Empty })
                {
                    mapper.ShowDialog(this);
                    TakeMapping(mapper.XmlMapper, mapper.PrinterName, mapper.InputFilePath);
                }
            }
        }

        private void TakeMapping(string xmlMapper, string printerName, string inputFilePath)
        {
            // An empty or identical result leaves the mapping, printer and input file as they
            // were. For example, closing the editor with the original XML changes nothing.
            if (string.IsNullOrEmpty(xmlMapper) || xmlMapper == _mapper.mapperData)
                return;
            _mapper.mapperData = xmlMapper;
            _mapper.PrinterName = printerName;
            _mapper.InputFilePath = inputFilePath;
            ShowMapped();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = (txtName.Text ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(name))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome do mapeador.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            if (cmbForm.SelectedIndex < 0)
            {
                ConnectorMain.Instance.ShowMessage("Selecione o formulário do mapeador.", MessageEnum.Error);
                cmbForm.Focus();
                return;
            }

            // These are written before CheckMapper, so on rejection the mapper keeps the new name
            // and form while the dialog stays open.
            _mapper.name = name;
            _mapper.formid = _forms[cmbForm.SelectedIndex].id;
            try
            {
                _mapperService.CheckMapper(_mapper);
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            // The Cancel button returns Cancel through its own DialogResult, so OK is returned
            // only on this path.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(100, 12), Size = new Size(280, 21), TabIndex = 0 };
            lblForm = new UltraLabel { Text = "Formulário:", Location = new Point(12, 45), AutoSize = true };
            cmbForm = new ComboBox { Name = "cmbForm", Location = new Point(100, 42), Size = new Size(280, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 1 };
            chkDbox = new CheckBox { Name = "chkDbox", Text = "Arquivo DBOX", Location = new Point(100, 72), AutoSize = true, TabIndex = 2 };
            btnMap = new UltraButton { Name = "btnMap", Text = "Mapear...", Location = new Point(100, 100), Size = new Size(90, 23), TabIndex = 3 };
            lblMapped = new UltraLabel { Name = "lblMapped", Location = new Point(200, 105), AutoSize = true };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(224, 140), Size = new Size(75, 23), TabIndex = 4 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(305, 140), Size = new Size(75, 23), TabIndex = 5, DialogResult = DialogResult.Cancel };
            btnMap.Click += btnMap_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblForm, cmbForm, chkDbox, btnMap, lblMapped, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(394, 175);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Mapeador";
        }
    }
}
