/*
 * Lets the user pick, from a fixed checkbox tree of CT-e field names, which fields a named
 * clearable-fields definition covers. Assigning ClearableFieldsCollection fills the id, name and
 * checked nodes while `_setting` mutes the event handlers, then runs one validation. After that,
 * every name edit or check change copies the form back into the same object through ReadTree, asks
 * the service to check it, and enables Save only if it passes. Unsaved user edits make closing ask
 * for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ClearableField;
using static JalvaTec.Services.Business.ServiceConst;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class ClearableFieldsDialogCTe : Form
    {
        /// <summary>
        /// True only inside the collection setter, so the ValueChanged and AfterCheck events raised
        /// while loading neither validate nor count as user edits.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// Set by user edits; FormClosing then asks for confirmation unless the dialog is closing
        /// with OK.
        /// </summary>
        private bool _confirmFormClosing;
        /// <summary>
        /// Node names already handled in the current check cascade; each programmatic Checked
        /// change re-enters treeFields_AfterCheck, and this list stops those re-entries from
        /// re-propagating or undoing states.
        /// </summary>
        readonly List<string> _nodesChangedNames = new List<string>();

        private ClearableFields _clearableFieldsCollection = new ClearableFields();

        public ClearableFields ClearableFieldsCollection
        {
            get
            {
                return _clearableFieldsCollection;
            }
            // `_setting` must be raised before the text and tree are touched, because both raise
            // events; DoOperation runs only after it is lowered, so the loaded state is validated
            // once.
            set
            {
                _clearableFieldsCollection = value;
                _setting = true;

                // An Id of zero or less leaves txtId unchanged.
                if (_clearableFieldsCollection.Id > 0)
                    txtId.Text = _clearableFieldsCollection.Id.ToString();

                txtName.Text = _clearableFieldsCollection.Name;

                LoadFieldsTree();

                _setting = false;
                DoOperation();
            }
        }

        readonly IClearableFieldService _service = (IClearableFieldService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ClearableFields);
        public ClearableFieldsDialogCTe()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every edit, so Save is enabled only while the current name and checked fields
        /// pass the service check; a BusinessException disables it and shows its message.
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
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                btnSave.Enabled = false;
            }

        }

        /// <summary>
        /// Depth-first walk; every checked node at any level, group nodes such as "DCL" included,
        /// becomes a ClearableField named by the node Name, e.g. "DCL.serie".
        /// </summary>
        private List<ClearableField> ReadTree()
        {
            var list = new List<ClearableField>();

            foreach (TreeNode n in treeFields.Nodes)
            {
                if (n.Checked)
                    list.Add(new ClearableField(n.Name));

                if (n.Nodes.Count > 0)
                    AddClearableField(n, list);
            }

            return list;
        }

        private void AddClearableField(TreeNode node, List<ClearableField> list)
        {
            foreach (TreeNode n in node.Nodes)
            {
                if (n.Checked)
                    list.Add(new ClearableField(n.Name));

                if (n.Nodes.Count > 0)
                    AddClearableField(n, list);
            }
        }

        /// <summary>
        /// Only checks nodes whose Name is in the id list; it never unchecks any node.
        /// </summary>
        private void LoadFieldsTree()
        {
            var ids = _clearableFieldsCollection.ClearAbleFieldsEIds;

            foreach (TreeNode n in treeFields.Nodes)
            {
                if (ids.Contains(n.Name))
                    n.Checked = true;

                if (n.Nodes.Count > 0)
                    CheckNode(n, ids);
            }
        }

        private void CheckNode(TreeNode node, List<string> ids)
        {
            if (!_setting)
                _confirmFormClosing = true;

            foreach (TreeNode n in node.Nodes)
            {
                if (ids.Contains(n.Name))
                    n.Checked = true;

                if (n.Nodes.Count > 0)
                    CheckNode(n, ids);
            }
        }

        private void treeFields_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!_setting)
                _confirmFormClosing = true;

            if (_setting)
                return;

            DoOperation();

            var node = e.Node;

            // A user click or key starts a new cascade; the siblings are pre-marked so that a
            // parent checked below does not push its state onto them.
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
            {
                _nodesChangedNames.Clear();

                if (node.Parent != null)
                {
                    foreach (TreeNode n in node.Parent.Nodes)
                    {
                        _nodesChangedNames.Add(n.Name);
                    }
                }
            }

            if (!_nodesChangedNames.Contains(node.Name))
                _nodesChangedNames.Add(node.Name);

            if (node.Parent != null && !_nodesChangedNames.Contains(node.Parent.Name))
            {
                // Example: checking "detVag.nVag" marks the detVag siblings, then checks root
                // "detVag"; its re-entry finds all children marked, so only nVag and detVag end up
                // checked.
                if (node.Checked) // caso seja adicionado um campo no Treeview
                {
                    if (!_nodesChangedNames.Contains(node.Parent.Name))
                    {
                        _nodesChangedNames.Add(node.Parent.Name);

                        if (!node.Parent.Checked)
                        {
                            if (node.Parent.Parent != null)
                            {
                                foreach (TreeNode n in node.Parent.Parent.Nodes)
                                {
                                    _nodesChangedNames.Add(n.Name);
                                }
                            }

                            node.Parent.Checked = true;
                        }
                    }
                }
                else  // caso seja retirado um campo no Treeview
                {
                    // The parent stays checked while any child is still checked, and is unchecked
                    // once none is.
                    bool isParentChecked = false;
                    foreach (TreeNode child in node.Parent.Nodes)
                    {
                        if (child.Checked)
                        {
                            isParentChecked = true;
                            break;
                        }
                    }

                    if (isParentChecked != node.Parent.Checked)
                    {
                        _nodesChangedNames.Add(node.Parent.Name);

                        node.Parent.Checked = isParentChecked;
                    }
                }
            }

            // Pushes this node's state to unmarked children; checking "detVag" directly thus
            // checks all five of its children, each re-entry stopping because its parent is
            // already marked.
            foreach (TreeNode n in node.Nodes)
            {
                if (!_nodesChangedNames.Contains(n.Name))
                {
                    _nodesChangedNames.Add(n.Name);
                    n.Checked = node.Checked;
                }
            }
        }

        private void txtName_ValueChanged(object sender, EventArgs e)
        {
            if (!_setting)
                _confirmFormClosing = true;

            DoOperation();
        }

        /// <summary>
        /// Closing without OK after user edits defers to Utility.ConfirmFormClosing; otherwise the
        /// shared message line is cleared.
        /// </summary>
        private void ClearableFieldsDialogCTe_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
                Utility.ConfirmFormClosing(e);
            else
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
        }
    }
}
