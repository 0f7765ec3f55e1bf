/*
 * Edits the form layouts chosen for the first copy, second copy and CC-e, plus the item counts for
 * the first two copies. The owner fills all three lists through Clear and Add, then loads a config
 * with Set and reads it back with Get. Any user change is forwarded to the owning dialog's
 * DoOperation, and the setting flag blocks that forwarding while Set assigns values.
 */
using static JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO;
using JalvaTec.eForms.VO;
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class FormularyControl : UserControl
    {
        /// <summary>
        /// True only while Set runs, so its programmatic selections don't trigger the dialog's
        /// DoOperation.
        /// </summary>
        bool setting = false;
        public TORRELIOEntryNFeJobDialog entryDialog;

        public FormularyControl(TORRELIOEntryNFeJobDialog dialog)
        {
            InitializeComponent();
            entryDialog = dialog;
        }

        public void Clear()
        {
            cbDanfe1.Items.Clear();
            cbDanfe2.Items.Clear();
            cbDanfeCCe.Items.Clear();
        }

        public void Add(string layoutName)
        {
            cbDanfe1.Items.Add(layoutName);
            cbDanfe2.Items.Add(layoutName);
            cbDanfeCCe.Items.Add(layoutName);
        }

        /// <summary>
        /// Define as configurações do XMLConfig ao controle
        /// </summary>
        /// <param name="xMLConfig"></param>
        public void Set(XMLEntryNFeConfigVO xMLConfig)
        {
            setting = true;

            // SelectedItem only changes when the name is already in Items, so Add must run before
            // Set; otherwise the previous selection stays.
            cbDanfe1.SelectedItem = xMLConfig.Formulary1;
            // A count is loaded only when the editor holds 0 (a null Value also converts to 0), so
            // a non-zero count already in the editor survives a later Set.
            if (Convert.ToInt32(txtQtdDanfe1.Value) == 0) { txtQtdDanfe1.Value = xMLConfig.QtyItemsFormulary1; }
            // An empty Formulary2 or FormularyCCe leaves the current selection in that list
            // untouched.
            if (!string.IsNullOrEmpty(xMLConfig.Formulary2))
            {
                cbDanfe2.SelectedItem = xMLConfig.Formulary2;
                if (Convert.ToInt32(txtQtdDanfe2.Value) == 0) { txtQtdDanfe2.Value = xMLConfig.QtyItemsFormulary2; }
            }
            if (!string.IsNullOrEmpty(xMLConfig.FormularyCCe))
            {
                cbDanfeCCe.SelectedItem = xMLConfig.FormularyCCe;
            }

            setting = false;
        }

        /// <summary>
        /// Obtem as configurações do controle ao XMLConfig
        /// </summary>
        /// <param name="xMLConfig"></param>
        public XMLEntryNFeConfigVO Get(XMLEntryNFeConfigVO xMLConfig)
        {
            // Mutates and returns the same object it was given; a list with no selection writes
            // null.
            if (cbDanfe1.SelectedItem != null)
                xMLConfig.Formulary1 = cbDanfe1.SelectedItem.ToString();
            else
                xMLConfig.Formulary1 = null;

            if (cbDanfe2.SelectedItem != null)
                xMLConfig.Formulary2 = cbDanfe2.SelectedItem.ToString();
            else
                xMLConfig.Formulary2 = null;

            if (cbDanfeCCe.SelectedItem != null)
                xMLConfig.FormularyCCe = cbDanfeCCe.SelectedItem.ToString();
            else
                xMLConfig.FormularyCCe = null;

            // A null or non-positive count is stored as 0, e.g. an editor left blank gives
            // QtyItemsFormulary1 = 0.
            if (txtQtdDanfe1.Value != null && Convert.ToInt32(txtQtdDanfe1.Value) > 0)
                xMLConfig.QtyItemsFormulary1 = Convert.ToInt32(txtQtdDanfe1.Value);
            else
                xMLConfig.QtyItemsFormulary1 = 0;
                
            if (txtQtdDanfe2.Value != null && Convert.ToInt32(txtQtdDanfe2.Value) > 0)
                xMLConfig.QtyItemsFormulary2 = Convert.ToInt32(txtQtdDanfe2.Value);
            else
                xMLConfig.QtyItemsFormulary2 = 0;

            return xMLConfig;
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            DoOperation();
        }

        private void Validation()
        {
        }

        private void DoOperation()
        {
            if (setting) return;

            // Only BusinessException is caught and shown as an error; any other exception
            // propagates out of the event handler.
            try
            {
                this.Validation();
                this.entryDialog.DoOperation();
            }
            catch (BusinessException ex) { ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error); }
        }
    }
}
