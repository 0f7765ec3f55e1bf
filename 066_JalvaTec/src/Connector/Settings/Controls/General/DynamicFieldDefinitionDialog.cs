/*
 * The Definition setter keeps a reference to the caller's object and mirrors its name and fields
 * into the form. Adding, editing and removing change that object's Fields list at once, and
 * RefreshFields rebuilds the list box after each change so that list positions match indexes in
 * Fields. Field changes therefore stay on the object even when the dialog is closed with Fechar.
 * The name is written only on save, just before the service check. Definition must be set before
 * any button is used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DynamicField;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// Adds or edits a dynamic field definition: its name and its fields, each added or edited
    /// through FieldDialog. The definition is checked by the dynamic field service before the
    /// dialog closes with OK; the caller saves it.
    /// </summary>
    public class DynamicFieldDefinitionDialog : Form
    {
        private DynamicFields _definition;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private ListBox lstFields;
        private UltraButton btnAddField;
        private UltraButton btnEditField;
        private UltraButton btnRemoveField;
        private UltraButton btnSave;
        private UltraButton btnClose;

        public DynamicFieldDefinitionDialog()
        {
            InitializeComponent();
        }

        public DynamicFields Definition
        {
            get { return _definition; }
            set
            {
                _definition = value;
                // A null Fields list is replaced on the caller's object, so the handlers can add
                // to it without a null check.
                if (_definition.Fields == null)
                    _definition.Fields = new List<FieldBase>();
                txtName.Text = value.Name;
                RefreshFields();
            }
        }

        private void RefreshFields()
        {
            lstFields.Items.Clear();
            foreach (var field in _definition.Fields)
            {
                var dynamicField = field as DynamicField;
                // Fields that are not DynamicField show their type name. One entry is added per
                // field, in order, which the edit and remove handlers rely on when they use the
                // selected index.
                lstFields.Items.Add(dynamicField != null ? dynamicField.FieldName : field.GetType().Name);
            }
        }

        private void btnAddField_Click(object sender, EventArgs e)
        {
            var dialog = new FieldDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _definition.Fields.Add(dialog.Field);
                RefreshFields();
            }
        }

        private void btnEditField_Click(object sender, EventArgs e)
        {
            if (lstFields.SelectedIndex < 0)
            {
                Utility.ShowError("Nenhum campo selecionado para edição.");
                return;
            }

            // The index is captured before FieldDialog opens. The dialog receives the result of
            // Clone rather than the stored field, and only OK replaces the entry at that index.
            int index = lstFields.SelectedIndex;
            var dialog = new FieldDialog();
            dialog.Field = (FieldBase)_definition.Fields[index].Clone();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _definition.Fields[index] = dialog.Field;
                RefreshFields();
            }
        }

        private void btnRemoveField_Click(object sender, EventArgs e)
        {
            if (lstFields.SelectedIndex < 0)
            {
                Utility.ShowError("Nenhum campo selecionado para exclusão.");
                return;
            }

            // Removal takes effect at once, with no confirmation, on the entry at the selected
            // position.
            _definition.Fields.RemoveAt(lstFields.SelectedIndex);
            RefreshFields();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A null name becomes empty and surrounding spaces are dropped, so " Notas " is
            // checked and kept as "Notas".
            _definition.Name = txtName.Text == null ? string.Empty : txtName.Text.Trim();

            try
            {
                var service = (IDynamicFieldService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DynamicField);
                // The service reports an invalid definition with a BusinessException. Its message
                // is shown and the dialog stays open; other exception types are not caught here.
                service.CheckDynamicFieldDefinition(_definition);
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            // The empty message with MessageEnum.None is sent on success, after any error message
            // that an earlier failed save may have shown.
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(70, 12), Size = new Size(300, 21), TabIndex = 0 };
            lstFields = new ListBox { Name = "lstFields", Location = new Point(12, 45), Size = new Size(358, 150), TabIndex = 1 };
            btnAddField = new UltraButton { Name = "btnAddField", Text = "Adicionar", Location = new Point(12, 205), Size = new Size(75, 23), TabIndex = 2 };
            btnEditField = new UltraButton { Name = "btnEditField", Text = "Editar", Location = new Point(93, 205), Size = new Size(75, 23), TabIndex = 3 };
            btnRemoveField = new UltraButton { Name = "btnRemoveField", Text = "Remover", Location = new Point(174, 205), Size = new Size(75, 23), TabIndex = 4 };
            btnSave = new UltraButton { Name = "btnSave", Text = "Salvar", Location = new Point(214, 245), Size = new Size(75, 23), TabIndex = 5 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(295, 245), Size = new Size(75, 23), TabIndex = 6, DialogResult = DialogResult.Cancel };
            btnAddField.Click += btnAddField_Click;
            btnEditField.Click += btnEditField_Click;
            btnRemoveField.Click += btnRemoveField_Click;
            btnSave.Click += btnSave_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lstFields, btnAddField, btnEditField, btnRemoveField, btnSave, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(384, 280);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Definição de campos dinâmicos";
        }
    }
}
