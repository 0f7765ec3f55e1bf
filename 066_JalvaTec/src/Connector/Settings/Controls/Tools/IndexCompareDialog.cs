/*
 * Shows one index read-only. Assigning Index fills the table, observation, name and script boxes,
 * plus one grid row per column marked Sim or Não. TableName and Obs are read only at that moment,
 * so set them first.
 */
using JalvaTec.eForms.Services.Business.IndexTool;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class IndexCompareDialog : Form
    {
        private DataTableIndexVO _index;

        public IndexCompareDialog()
        {
            InitializeComponent();
        }

        public String TableName { get; set; }
        public String Obs { get; set; }

        public DataTableIndexVO Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                // Refills on every assignment; changing TableName or Obs alone later is not shown.
                DoOperation();
            }
        }

        private void DoOperation()
        {
            // A null index leaves the previous contents on screen.
            if (_index == null)
            {
                return;
            }
            // Cleared first so a reassignment does not append to the old rows.
            dsColumns.Tables[0].Rows.Clear();
            txtTabela.Value = TableName;
            txtObs.Value = Obs;
            txtIndice.Value = _index.Name;
            txtScript.Value = _index.ScriptCreate;

            foreach (var col in _index.Columns)
            {
                dsColumns.Tables[0].Rows.Add(col.Name, col.IsInclude ? "Sim" : "Não");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
