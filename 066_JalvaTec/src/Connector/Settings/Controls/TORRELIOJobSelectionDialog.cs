/*
 * Builds the job list as soon as the dialog is created. For each requested kind it asks the job
 * service for a DataSet, skips rows whose ID is in the used list, and adds one row per remaining
 * job, tagged with the job id. Selecting, by button or by double click, fetches each selected job
 * by that id and closes with OK. Closing with Fechar or Esc never sets TORRELIOJobs, so it stays
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.Connector.Settings.Controls
{
    /// <summary>
    /// Lists the jobs of the kinds given that no executor uses yet (ids passed in) to pick one or
    /// several for an executor. TORRELIOJobs holds the jobs chosen, read in full from the job
    /// service, when the dialog closes with OK.
    /// </summary>
    public class TORRELIOJobSelectionDialog : Form
    {
        private readonly ITorrelioJobService _service;
        private readonly List<int> _usedJobIds;
        private ListView lvJobs;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public TORRELIOJobSelectionDialog(List<TorrelioJobEnum> kinds, List<int> usedJobIds)
        {
            InitializeComponent();
            _service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            // A null list filters nothing out, so every job found is listed.
            _usedJobIds = usedJobIds ?? new List<int>();
            // Rows appear in the order of kinds. A kind passed twice lists its jobs twice, because
            // the used list is not updated here.
            foreach (var kind in kinds)
                AddJobs(kind, FindJobs(kind));
        }

        /// <summary>
        /// The older executor screen passes two more ids (-1 there); the jobs listed are the same.
        /// </summary>
        public TORRELIOJobSelectionDialog(List<TorrelioJobEnum> kinds, List<int> usedJobIds, int executorId, int instanceId)
            : this(kinds, usedJobIds)
        {
        }

        public List<TorrelioJobVO> TORRELIOJobs { get; private set; }

        private DataSet FindJobs(TorrelioJobEnum kind)
        {
            switch (kind)
            {
                case TorrelioJobEnum.Nfe: return _service.FindAllNfeJobs();
                case TorrelioJobEnum.Cte: return _service.FindAllNewCteJobs();
                case TorrelioJobEnum.MDFe: return _service.FindAllMDFeJobs();
                case TorrelioJobEnum.Forms: return _service.FindAllFormsJobs();
                case TorrelioJobEnum.Filter: return _service.FindAllFilterJobs();
                case TorrelioJobEnum.FPS: return _service.FindAllFPSJobs();
                case TorrelioJobEnum.DPS: return _service.FindAllDPSJobs();
                case TorrelioJobEnum.EntryNfe: return _service.FindAllEntryNFeJobs();
                case TorrelioJobEnum.EntryCte: return _service.FindAllEntryCTeJobs();
                case TorrelioJobEnum.EntryCteOS: return _service.FindAllEntryCTeOSJobs();
                case TorrelioJobEnum.EntryMdfe: return _service.FindAllEntryMdfeJobs();
                // A kind without a case yields null, which AddJobs treats as having no jobs.
                default: return null;
            }
        }

        private void AddJobs(TorrelioJobEnum kind, DataSet jobs)
        {
            if (jobs == null || jobs.Tables.Count == 0)
                return;

            // Only the first table is read, and it must have ID and NAME columns.
            foreach (DataRow row in jobs.Tables[0].Rows)
            {
                int id = Convert.ToInt32(row["ID"]);
                if (_usedJobIds.Contains(id))
                    continue;
                // The boxed int in Tag is what btnSelect_Click casts back with (int).
                var item = new ListViewItem(Convert.ToString(row["NAME"])) { Tag = id };
                item.SubItems.Add(kind.ToString());
                lvJobs.Items.Add(item);
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The dialog stays open, so a double click on empty space only shows this message.
            if (lvJobs.SelectedItems.Count == 0)
            {
                ConnectorMain.Instance.ShowMessage("Nenhum job selecionado.", MessageEnum.Error);
                return;
            }

            // Builds a fresh list with one service lookup per selected item, so results follow the
            // selection order.
            TORRELIOJobs = new List<TorrelioJobVO>();
            foreach (ListViewItem item in lvJobs.SelectedItems)
                TORRELIOJobs.Add(_service.FindTorrelioJobByCode((int)item.Tag));

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// btnClose has DialogResult Cancel and is also CancelButton, so Esc cancels the dialog the
        /// same way.
        /// </summary>
        private void InitializeComponent()
        {
            lvJobs = new ListView { Name = "lvJobs", Location = new Point(12, 12), Size = new Size(460, 300), View = View.Details, FullRowSelect = true, MultiSelect = true, HideSelection = false, TabIndex = 0 };
            lvJobs.Columns.Add("Job", 320);
            lvJobs.Columns.Add("Tipo", 120);
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(397, 325), Size = new Size(75, 23), TabIndex = 2 };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(316, 325), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };
            btnSelect.Click += btnSelect_Click;
            lvJobs.DoubleClick += btnSelect_Click;

            Controls.AddRange(new Control[] { lvJobs, btnSelect, btnClose });
            CancelButton = btnClose;
            ClientSize = new Size(484, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Selecionar Jobs";
        }
    }
}
