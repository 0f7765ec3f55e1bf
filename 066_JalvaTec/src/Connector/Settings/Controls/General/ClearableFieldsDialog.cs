/*
 * A dialog for editing a named set of clearable field identifiers. Each tree node's Name is an
 * identifier such as "ICMS.vBC", and every checked node, parents included, goes into the edited
 * ClearableFields. Assigning ClearableFieldsCollection loads the name and the checks, then
 * validates once through the clearable-field service. After that, each user edit re-validates, and
 * the Save button is enabled only while validation passes. The _setting flag is shared by all
 * handlers: it stops validation and change tracking while the dialog itself is changing the
 * controls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ClearableField;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class ClearableFieldsDialog : Form
    {
        public ClearableFieldsDialog()
        {
            this.InitializeComponent();
        }

        #region Propriedades

        public ClearableFields ClearableFieldsCollection
        {
            get { return _clearableFieldsCollection; }
            // _setting stays true while txtName and the tree are filled, because those changes
            // raise ValueChanged and AfterCheck; otherwise they would validate partial data and
            // mark the form as edited. The Id box is written only for a positive Id, so an Id of 0
            // leaves it unchanged.
            set
            {
                _clearableFieldsCollection = value;
                _setting = true;
                if (_clearableFieldsCollection.Id > 0)
                {
                    txtId.Text = _clearableFieldsCollection.Id.ToString();
                }
                txtName.Text = _clearableFieldsCollection.Name;
                LoadFieldsTree();
                _setting = false;
                DoOperation();
            }
        }

        #endregion

        #region Variáveis e Objetos

        private bool _setting;
        /// <summary>
        /// Holds the names of nodes already handled in the current chain of AfterCheck events, so
        /// setting a parent's or child's Checked does not cascade back into the node that started
        /// it.
        /// </summary>
        private readonly List<string> _nodesChangedNames = new List<string>();
        /// <summary>
        /// Set by user edits; the FormClosing handler uses it to decide whether to ask for
        /// confirmation.
        /// </summary>
        private bool _confirmFormClosing;
        private ClearableFields _clearableFieldsCollection = new ClearableFields();
        private readonly IClearableFieldService _service =
            (IClearableFieldService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ClearableFields);

        #endregion

        #region Métodos

        /// <summary>
        /// Copies the name and the checked identifiers into the collection before validating. Only
        /// BusinessException is caught: its message is shown and Save is disabled. Any other
        /// exception propagates to the caller.
        /// </summary>
        private void DoOperation()
        {
            if (_setting)
                return;

            _clearableFieldsCollection.Name = txtName.Text;
            _clearableFieldsCollection.ClearableFieldsCollection = ReadTree();
            try
            {
                _service.CheckClearableFields(_clearableFieldsCollection);
                ConnectorMain.Instance.ShowMessage("A definição de limpeza de campos já pode ser salva", MessageEnum.Information);
                btnSave.Enabled = true;
            }
            catch (BusinessException be)
            {
                ConnectorMain.Instance.ShowMessage(be.Message, MessageEnum.Error);
                btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Walks the tree depth-first, each parent before its children. Example: checking ICMS.vBC
        /// also checks ICMS and imposto through the AfterCheck cascade, so the list is imposto,
        /// ICMS, ICMS.vBC.
        /// </summary>
        private List<ClearableField> ReadTree()
        {
            List<ClearableField> clearAbleFields = new List<ClearableField>();

            foreach (TreeNode t in treeFields.Nodes)
            {
                if (t.Checked)
                {
                    clearAbleFields.Add(new ClearableField(t.Name));
                }
                if (t.Nodes.Count > 0)
                {
                    AddClearableField(t, clearAbleFields);
                }
            }
            return clearAbleFields;
        }

        private void AddClearableField(TreeNode node, List<ClearableField> list)
        {
            foreach (TreeNode t in node.Nodes)
            {
                if (t.Checked)
                {
                    list.Add(new ClearableField(t.Name));
                }
                if (t.Nodes.Count > 0)
                {
                    AddClearableField(t, list);
                }
            }
        }

        /// <summary>
        /// Only sets nodes to checked, matching node names against the stored identifiers at every
        /// depth; nodes already checked stay checked.
        /// </summary>
        private void LoadFieldsTree()
        {
            List<string> fieldNames = _clearableFieldsCollection.ClearAbleFieldsEIds;

            foreach (TreeNode t in treeFields.Nodes)
            {
                if (fieldNames.Contains(t.Name))
                {
                    t.Checked = true;
                }
                if (t.Nodes.Count > 0)
                {
                    CheckNode(t,  fieldNames);
                }
            }
        }

        private void CheckNode(TreeNode node, List<string> ids)
        {
            if(!_setting)
                _confirmFormClosing = true;

            foreach (TreeNode t in node.Nodes)
            {
                if (ids.Contains(t.Name))
                {
                    t.Checked = true;
                }
                if (t.Nodes.Count > 0)
                {
                    CheckNode(t, ids);
                }
            }
        }

        /// <summary>
        /// Runs DoOperation before applying the cascade, and each Checked change made below raises
        /// this event again, nested, so validation runs once per node changed.
        /// </summary>
        private void treeFields_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!_setting)
                _confirmFormClosing = true;

            if (_setting)
                return;

            DoOperation();

            TreeNode node = e.Node;
            // A user click or key starts a new cascade: the tracking list is reset and the
            // siblings are pre-marked, so a change to the parent does not propagate down to them.
            if ((e.Action == TreeViewAction.ByKeyboard) || (e.Action == TreeViewAction.ByMouse))
            {
                _nodesChangedNames.Clear();
                if (node.Parent != null)
                {
                    foreach (TreeNode t in node.Parent.Nodes)
                    {
                        _nodesChangedNames.Add(t.Name);
                    }
                }
            }

            if (!_nodesChangedNames.Contains(node.Name))
                _nodesChangedNames.Add(node.Name);

            if (node.Parent != null && !_nodesChangedNames.Contains(node.Parent.Name))
            {
                // Checking a child checks its parent. Before that, the parent's siblings are
                // marked so that the parent's own cascade does not check them.
                if (node.Checked)
                {
                    //check parent
                    if (!_nodesChangedNames.Contains(node.Parent.Name))
                    {
                        _nodesChangedNames.Add(node.Parent.Name);
                        if (!node.Parent.Checked)
                        {
                            if (node.Parent.Parent != null)
                            {
                                foreach (TreeNode t in node.Parent.Parent.Nodes)
                                {
                                    _nodesChangedNames.Add(t.Name);
                                }
                            }
                            node.Parent.Checked = true;
                        }
                    }
                }
                else
                {
                    // After an uncheck, the parent stays checked only while at least one of its
                    // children is still checked.
                    bool existChildrenChecked = false;
                    foreach (TreeNode t in node.Parent.Nodes)
                    {
                        if (t.Checked)
                        {
                            existChildrenChecked = true;
                            break;
                        }
                    }
                    if (existChildrenChecked != node.Parent.Checked)
                    {
                        _nodesChangedNames.Add(node.Parent.Name);
                        node.Parent.Checked = existChildrenChecked;
                    }

                }
            }


            //Verifica filhos
            foreach (TreeNode t in node.Nodes)
            {
                if (!_nodesChangedNames.Contains(t.Name))
                {
                    _nodesChangedNames.Add(t.Name);
                    t.Checked = node.Checked;
                }
            }
        }

        private void txtName_ValueChanged(object sender, System.EventArgs e)
        {
            if (!_setting)
                _confirmFormClosing = true;

            DoOperation();
        }

        #endregion

        private void ClearableFieldsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close that is not through Save (DialogResult.OK), after a user edit, goes to
            // the confirmation helper, which receives the event args. Otherwise the status message
            // is cleared.
            if (DialogResult != DialogResult.OK && _confirmFormClosing )
            {
                Utility.ConfirmFormClosing(e);
                return;
            }
            ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
        }

    }
}
