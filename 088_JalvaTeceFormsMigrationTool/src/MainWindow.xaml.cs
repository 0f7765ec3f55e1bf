/*
 * WPF window that moves CTe and MDFe output connections, and the jobs that use them, onto newer
 * layout versions. The constructor first checks that the services library matches the installed
 * connector version. LoadConfigurations then reads connection templates from embedded XML, current
 * connections from the output connection service and migratable jobs from the job service, and
 * binds them to four grids. Saving connections either rewrites existing newer connections with
 * template endpoints or inserts a template filled with the selected connection's settings. Saving
 * jobs persists each changed link, and LoadConfigurations then reloads everything.
 */
using MahApps.Metro.Controls;
using Microsoft.Win32;
using JalvaTec.eForms.MigrationTool.Models;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Manager = JalvaTec.Util.Manager.DomainManager;

namespace JalvaTec.eForms.MigrationTool
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Every CTe connection returned by the output connection service. LoadJobs reads it to
        /// build per-job candidates, and the save handler reads it to find existing 4.00
        /// connections.
        /// </summary>
        private List<CteConnectionVO> _currentCteConnections;
        private List<MdfeConnectionVO> _currentMdfeConnections;
        /// <summary>
        /// Wrappers for the CTe connection grid, holding only connections that pass the 3.00/4.00
        /// filter in LoadCteConnections. Each wrapper carries the row's Checked flag.
        /// </summary>
        private List<OutputConnectionMigrateVO> _currentCteConnections200;
        /// <summary>
        /// Wrappers for the MDFe connection grid, holding only connections whose CabReceipt is
        /// exactly "1.00".
        /// </summary>
        private List<OutputConnectionMigrateVO> _currentMdfeConnections100;
        /// <summary>
        /// Template connections deserialized from the embedded resources, matched by uf and ambient
        /// type. The save handlers modify these objects before inserting them, so
        /// LoadConfigurations reloads them after each save.
        /// </summary>
        private List<CteConnectionVO> _newCteConnections;
        private List<MdfeConnectionVO> _newMdfeConnections;
        /// <summary>
        /// One wrapper per migratable job. Each wrapper holds the job, its candidate connections
        /// and the connection currently picked in the grid.
        /// </summary>
        private List<JobMigrateVO> _cteJobs;
        private List<JobMigrateVO> _mdfeJobs;

        /// <summary>
        /// These are full manifest resource names: the default namespace, then the folder, then the
        /// file name. They must match the embedded files exactly, or LoadResource gets no stream.
        /// </summary>
        private readonly string _cteConnectionsResourceName = "JalvaTec.eForms.MigrationTool.Resources.CteConnections.xml";
        private readonly string _mdfeConnectionsResourceName = "JalvaTec.eForms.MigrationTool.Resources.MdfeConnections.xml";

        private IOutputConnectionService _outputConnectionService;
        private TorrelioJobServiceImpl _jobService;

        public MainWindow()
        {
            // Startup gate: the FileVersion of JalvaTec.eForms.Services.dll beside the executable
            // must equal the "Version" value under the Connector key in HKLM. The tool reads and
            // writes connections through that library, so it refuses to run against a different
            // installed connector version.
            var fileInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + @"\" + "JalvaTec.eForms.Services.dll");
            // The key path is built from the DomainManager VirtualPath plus "\Connector", and it
            // is opened read-only.
            var registry = Registry.LocalMachine
                .OpenSubKey(Manager.Instance().VirtualPath + @"\Connector", false);
            var version = registry.GetValue("Version").ToString();

            if (fileInfo.FileVersion != version)
            {
                MessageBox.Show("Favor validar versão Connector/Ferramenta");
                // Killing the process ends it at once, so the window and services are never set up
                // when the versions differ.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

            InitializeComponent();
            RegisterProviders.RegisterAllProviders();

            _outputConnectionService = new OuputConnectionServiceImpl();
            _jobService = new TorrelioJobServiceImpl();

            // Settings are loaded before LoadConfigurations, which is the first step that calls
            // the services.
            GeneralSettings.Instance.Load();

            LoadConfigurations();
        }

        /// <summary>
        /// The order matters. LoadJobs reads _currentCteConnections and _currentMdfeConnections, so
        /// both connection loads must run before it. The refresh calls then rebind the grids to the
        /// new lists.
        /// </summary>
        private void LoadConfigurations()
        {
            LoadNewConnections();
            LoadCteConnections();
            LocadMdfeConnections();
            LoadJobs();

            RefreshConnections();
            RefreshJobs();
        }

        private void LoadNewConnections()
        {
            // CoreUtil.Deserialize returns an object, so the result is cast to the list type
            // passed to it.
            _newCteConnections = (List<CteConnectionVO>)CoreUtil.Deserialize(LoadResource(_cteConnectionsResourceName), typeof(List<CteConnectionVO>));
            _newMdfeConnections = (List<MdfeConnectionVO>)CoreUtil.Deserialize(LoadResource(_mdfeConnectionsResourceName), typeof(List<MdfeConnectionVO>));
        }

        private string LoadResource(string resourceName)
        {
            string resource = string.Empty;
            var assembly = Assembly.GetExecutingAssembly();
            // GetManifestResourceStream returns null when the name is unknown, and the
            // StreamReader constructor then throws ArgumentNullException.
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    resource = reader.ReadToEnd();
                }
            }

            return resource;
        }

        private void LoadJobs()
        {
            // All job wrapper lists are rebuilt on every call, so any grid selections not yet
            // saved are lost on reload.
            var jobs = _jobService.FindJobsToMigrate();
            _cteJobs = new List<JobMigrateVO>();
            _mdfeJobs = new List<JobMigrateVO>();

            // Only jobs of kind CTe or MDFe (the issuing jobs moved to CT-e 4.00 and MDF-e 3.00) are offered for
            // migration. Other kinds from FindJobsToMigrate are dropped.
            jobs.Where(x => x.Kind == TorrelioJobType.CTe).ToList().ForEach(x => _cteJobs.Add(new JobMigrateVO() { Job = x }));
            jobs.Where(x => x.Kind == TorrelioJobType.MDFe).ToList().ForEach(x => _mdfeJobs.Add(new JobMigrateVO() { Job = x }));

            foreach (var item in _cteJobs)
            {
                // The candidates for a CTe job are other connections with the same uf and
                // ambientType, excluding the selected one by id. For example, a job on connection
                // 5 for SP production gets every other SP production connection, of any version.
                var conn = (CteConnectionVO)item.SelectedConnection;
                item.Connections.AddRange(
                    _currentCteConnections
                        .Where(y => y.uf == conn.uf && y.ambientType == conn.ambientType && y.id != conn.id).ToList()
                );
            }

            foreach (var item in _mdfeJobs)
            {
                // MDFe candidates also require CabReceipt "3.00", so only 3.00 connections are
                // offered to MDFe jobs. Note that the MDFe type spells its properties Uf and
                // AmbientType.
                var conn = (MdfeConnectionVO)item.SelectedConnection;
                item.Connections.AddRange(
                        _currentMdfeConnections
                            .Where(y => y.Uf == conn.Uf && y.AmbientType == conn.AmbientType && y.id != conn.id && y.CabReceipt == "3.00").ToList()
                )
                 ;
            }

            // This binding is replaced almost at once by RefreshJobs in LoadConfigurations. The
            // view reset here clears any column sort left from earlier.
            CteJobsDataGrid.ItemsSource = _cteJobs;
            var viewCte = CollectionViewSource.GetDefaultView(CteJobsDataGrid.ItemsSource);
            viewCte.SortDescriptions.Clear();
            viewCte.Refresh();

            MdfeJobsDataGrid.ItemsSource = _mdfeJobs;

            var view = CollectionViewSource.GetDefaultView(MdfeJobsDataGrid.ItemsSource);
            view.SortDescriptions.Clear();
            view.Refresh();
        }

        private void LocadMdfeConnections()
        {
            try
            {
                // The grid list is recreated before the service call. If that call throws, the
                // grid is left with an empty list and _currentMdfeConnections keeps its earlier
                // value.
                _currentMdfeConnections100 = new List<OutputConnectionMigrateVO>();
                _currentMdfeConnections = _outputConnectionService.GetAllMdfeConnections();

                // Only connections whose CabReceipt is exactly "1.00" are offered for migration,
                // and each starts unchecked. A connection already at "3.00" is not listed, but it
                // stays in _currentMdfeConnections for the job candidates.
                _currentMdfeConnections.Where(y => y.CabReceipt == "1.00")
                    .ToList()
                    .ForEach(x => _currentMdfeConnections100.Add(new OutputConnectionMigrateVO() { Connection = (OutputConnectionVO)x, Checked = false }));

                MdfeConnectionsDataGrid.ItemsSource = _currentMdfeConnections100;
            }
            catch (Exception)
            {
                // A failure here is reported as a version mismatch, and loading goes on with the
                // remaining steps.
                MessageBox.Show("Favor validar versão Connector/Ferramenta");
            }
        }

        private void LoadCteConnections()
        {
            try
            {
                _currentCteConnections200 = new List<OutputConnectionMigrateVO>();
                _currentCteConnections = _outputConnectionService.GetAllCteConnections();

                // A connection is listed when CabReceiptEvents or CabReceipt passes IsIn against
                // "3.00" and "4.00". Each listed connection starts unchecked.
                _currentCteConnections
                    .Where(y => y.CabReceiptEvents.IsIn(new[] { "3.00", "4.00" }) || y.CabReceipt.IsIn(new[] { "3.00", "4.00" }))
                    .ToList()
                    .ForEach(x => _currentCteConnections200.Add(new OutputConnectionMigrateVO() { Connection = (OutputConnectionVO)x, Checked = false }));

                CteConnectionsDataGrid.ItemsSource = _currentCteConnections200;
            }
            catch (Exception)
            {
                MessageBox.Show("Favor validar versão Connector/Ferramenta");
            }
        }

        private void statisticsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
        }

        /// <summary>
        /// These two handlers only change the button caption. The save handler reads
        /// chkReuseCteConnections.IsChecked itself when it is clicked.
        /// </summary>
        private void chkReuseCteConnections_Checked(object sender, RoutedEventArgs e)
        {
            btnSaveCteConnections.Content = "Atualizar saídas 4.00";
        }

        private void chkReuseCteConnections_Unchecked(object sender, RoutedEventArgs e)
        {
            btnSaveCteConnections.Content = "Criar saídas 4.00";
        }

        private void btnSaveCteConnections_Click(object sender, RoutedEventArgs e)
        {
            var updated = false;

            try
            {
                // Only rows the user checked are processed. Each wrapped connection is cast back
                // to CteConnectionVO to reach its CTe fields.
                foreach (var selectedConnection in _currentCteConnections200.Where(y => y.Checked == true).Select(x => (CteConnectionVO)x.Connection))
                {
                    updated = true;

                    // Existing connections count as 4.00 when they share ambient and uf with the
                    // selected one and have CabReceiptEvents "4.00". These are the targets in
                    // reuse mode.
                    var list = _currentCteConnections.Where(x => selectedConnection.ambientType == x.ambientType && selectedConnection.uf == x.uf && x.CabReceiptEvents == "4.00").ToList();

                    // Reuse mode runs only if the box is checked and at least one such connection
                    // exists. Otherwise the handler falls through to create mode, even with the
                    // box checked.
                    if (chkReuseCteConnections.IsChecked == true && list.Any())
                    {
                        foreach (var item in list)
                        {
                            // The template for this uf and ambient supplies every endpoint and Cab
                            // version. The embedded resource must hold a template for that pair,
                            // because a null template throws and ends in the catch below.
                            var connCte400 = _newCteConnections.Where(x => selectedConnection.ambientType == x.ambientType && selectedConnection.uf == x.uf).FirstOrDefault();

                            item.cteReceipt = connCte400.cteReceipt;
                            item.cteRegress = connCte400.cteRegress;
                            item.cteReceiptEvents = connCte400.cteReceiptEvents;
                            item.cteNullify = connCte400.cteNullify;
                            item.CteReceiptEpec = connCte400.CteReceiptEpec;
                            item.cteStatus = connCte400.cteStatus;
                            item.cteConsultation = connCte400.cteConsultation;
                            item.CteSynchronous = connCte400.CteSynchronous;
                            item.cteQrcode = connCte400.cteQrcode;
                            item.cteCanceling = connCte400.cteCanceling;
                            item.CabCanceling = connCte400.CabCanceling;
                            item.CabConsultation = connCte400.CabConsultation;
                            item.CabEvents = connCte400.CabEvents;
                            item.CabNullify = connCte400.CabNullify;
                            item.CabReceipt = connCte400.CabReceipt;
                            item.CabReceiptEpec = connCte400.CabReceiptEpec;
                            item.CabReceiptEvents = connCte400.CabReceiptEvents;
                            item.CabRegress = connCte400.CabRegress;
                            item.CabStatus = connCte400.CabStatus;
                            item.CabSynchronous = connCte400.CabSynchronous;
                            item.CabQrcode = connCte400.CabQrcode;
                            // The connection keeps its id and name, but gets the template
                            // endpoints, the 4.00 flag and a cleared offline message before it is
                            // updated in place.
                            item.ConnectionCte400 = true;
                            item.OfflineMsg = string.Empty;

                            _outputConnectionService.UpdateCteConnection(item);

                            // In reuse mode this message is shown once for each connection that
                            // was updated.
                            MessageBox.Show(updated ? "Conexões criadas/atualizadas com sucesso." : "Selecione alguma conexão");
                        }
                    }
                    else
                    {
                        // A new connection is created only when a listed connection with
                        // CabReceipt "3.00" exists for the same ambient and uf. Otherwise nothing
                        // happens for this row.
                        if (_currentCteConnections200.Select(x => (CteConnectionVO)x.Connection).ToList().Where(y => y.CabReceipt == "3.00" && y.ambientType == selectedConnection.ambientType && y.uf == selectedConnection.uf)
                              .Any())
                        {
                            // If a listed connection already has CabReceiptEvents "4.00" for this
                            // ambient and uf, the user must answer Yes before another one is
                            // created.
                            if (!_currentCteConnections200.Select(x => (CteConnectionVO)x.Connection).Where(y => y.CabReceiptEvents == "4.00" && y.ambientType == selectedConnection.ambientType && y.uf == selectedConnection.uf)
                                  .Any() || MessageBox.Show("Já existe uma conexão 4.00 criada para está uf e ambiente. Deseja criar uma nova conexão mesmo assim?", "Confirmação", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                var referenceConnection = _newCteConnections.Where(x => selectedConnection.ambientType == x.ambientType && selectedConnection.uf == x.uf).FirstOrDefault();

                                // The name is derived from the selected connection. For example,
                                // "CTE 3.00 SP" becomes "CTE 4.00 SP", and "CTE300" becomes
                                // "CTE400".
                                referenceConnection.name = selectedConnection.name.Replace("3.00", "4.00").Replace("300", "400");
                                referenceConnection.NumberLotsToOffline = selectedConnection.NumberLotsToOffline;
                                referenceConnection.OfflineMsg = selectedConnection.OfflineMsg == null ? string.Empty : selectedConnection.OfflineMsg;
                                referenceConnection.RemoveEventNamespaces = selectedConnection.RemoveEventNamespaces;
                                referenceConnection.TagsToRemove = selectedConnection.TagsToRemove;
                                referenceConnection.TimeLimitCanc = selectedConnection.TimeLimitCanc;
                                referenceConnection.TimeZone = selectedConnection.TimeZone;
                                referenceConnection.TimeZoneEpec = selectedConnection.TimeZoneEpec;
                                referenceConnection.UseEPECAuthorizationDate = selectedConnection.UseEPECAuthorizationDate;
                                referenceConnection.UseOnlyDefaultNamespace = selectedConnection.UseOnlyDefaultNamespace;

                                referenceConnection.CurrentStatus = selectedConnection.CurrentStatus;
                                referenceConnection.ChangeStatusToOffline = selectedConnection.ChangeStatusToOffline;
                                // Both offline-window timestamps are set to the current time. The
                                // other offline and cancel settings are copied over from the
                                // selected connection.
                                referenceConnection.ChangeStatusToOfflineEnd = DateTime.Now;
                                referenceConnection.ChangeStatusToOfflineStart = DateTime.Now;
                                referenceConnection.ConnectionOfflineTime = selectedConnection.ConnectionOfflineTime;
                                referenceConnection.ControlCancelTime = selectedConnection.ControlCancelTime;
                                referenceConnection.ConnectionCte400 = true;
                                // The template object itself is inserted, with its endpoints and
                                // the settings just copied.
                                _outputConnectionService.InsertCteConnection(referenceConnection);

                                MessageBox.Show(updated ? "Conexões criadas/atualizadas com sucesso." : "Selecione alguma conexão");
                            }
                            else
                            {
                                MessageBox.Show(updated ? "As Conexões Não foram criadas/atualizadas." : "Selecione alguma conexão");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro no processamento.");
                ex.WriteExceptionOnEventViewer();
                return;
            }

            // The reload puts the new or updated connections into the grids and into the job
            // candidate lists.
            LoadConfigurations();
        }

        private void chkReuseMdfeConnections_Checked(object sender, RoutedEventArgs e)
        {
            btnSaveMdfeConnections.Content = "Atualizar saídas 3.00";
        }

        private void chkReuseMdfeConnections_Unchecked(object sender, RoutedEventArgs e)
        {
            btnSaveMdfeConnections.Content = "Criar saídas 3.00";
        }

        private void btnSaveMdfeConnections_Click(object sender, RoutedEventArgs e)
        {
            var updated = false;

            try
            {
                foreach (var selectedConnection in _currentMdfeConnections100.Where(y => y.Checked == true).Select(x => (MdfeConnectionVO)x.Connection))
                {
                    updated = true;

                    // For MDFe, a connection counts as already migrated when it shares ambient and
                    // uf with the selected one and has CabReceipt "3.00".
                    var list = _currentMdfeConnections.Where(x => selectedConnection.AmbientType == x.AmbientType && selectedConnection.Uf == x.Uf && x.CabReceipt == "3.00").ToList();

                    if (chkReuseMdfeConnections.IsChecked == true && list.Any())
                    {
                        foreach (var item in list)
                        {
                            // The template is found by AmbientType and Uf. As with CTe, a missing
                            // template throws and is caught below.
                            var connMdfe300 = _newMdfeConnections.Where(x => selectedConnection.AmbientType == x.AmbientType && selectedConnection.Uf == x.Uf).FirstOrDefault();

                            item.MdfeReceipt = connMdfe300.MdfeReceipt;
                            item.MdfeRegress = connMdfe300.MdfeRegress;
                            item.MdfeEvent = connMdfe300.MdfeEvent;
                            item.MdfeStatus = connMdfe300.MdfeStatus;
                            item.MdfeConsultation = connMdfe300.MdfeConsultation;
                            item.MdfeConsultDFe = connMdfe300.MdfeConsultDFe;
                            item.MdfeConsultNotClosed = connMdfe300.MdfeConsultNotClosed;
                            item.CabReceipt = connMdfe300.CabReceipt;
                            item.CabRegress = connMdfe300.CabRegress;
                            item.CabEvents = connMdfe300.CabEvents;
                            item.CabStatus = connMdfe300.CabStatus;
                            item.CabConsultation = connMdfe300.CabConsultation;
                            item.CabConsultDFe = connMdfe300.CabConsultDFe;
                            item.CabConsultNotClosed = connMdfe300.CabConsultNotClosed;
                            // The existing 3.00 connection keeps its id and name but takes the
                            // template endpoints and Cab versions. Its offline message is cleared.
                            item.OfflineMsg = string.Empty;

                            _outputConnectionService.UpdateMdfeConnection(item);
                        }
                    }
                    else
                    {
                        // A new connection is inserted when no 3.00 connection exists for this uf
                        // and ambient. It is also inserted when one exists but the user does not
                        // answer No in the confirmation.
                        if (!_currentMdfeConnections.Where(y => y.CabReceipt == "3.00" && y.AmbientType == selectedConnection.AmbientType && y.Uf == selectedConnection.Uf)
                              .Any() || MessageBox.Show("Já existe uma conexão 3.00 criada para está uf e ambiente. Deseja criar uma nova conexão mesmo assim?", "Confirmação", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.No)
                        {
                            var referenceConnection = _newMdfeConnections.Where(x => selectedConnection.AmbientType == x.AmbientType && selectedConnection.Uf == x.Uf).FirstOrDefault();

                            // The name is derived the same way as for CTe. For example, "MDFE 1.00
                            // RS" becomes "MDFE 3.00 RS", and "MDFE100" becomes "MDFE300".
                            referenceConnection.name = selectedConnection.name.Replace("1.00", "3.00").Replace("100", "300");
                            referenceConnection.NumberLotsToOffline = selectedConnection.NumberLotsToOffline;
                            referenceConnection.OfflineMsg = selectedConnection.OfflineMsg == null ? string.Empty : selectedConnection.OfflineMsg;
                            referenceConnection.TagsToRemove = selectedConnection.TagsToRemove;
                            referenceConnection.TimeLimitCanc = selectedConnection.TimeLimitCanc;
                            referenceConnection.TimeZone = selectedConnection.TimeZone;
                            referenceConnection.CurrentStatus = selectedConnection.CurrentStatus;
                            referenceConnection.ConnectionOfflineTime = selectedConnection.ConnectionOfflineTime;
                            referenceConnection.ControlCancelTime = selectedConnection.ControlCancelTime;
                            referenceConnection.OfflineMsg = selectedConnection.OfflineMsg == null ? string.Empty : selectedConnection.OfflineMsg;

                            _outputConnectionService.InsertMdfeConnection(referenceConnection);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro no processamento.");
                ex.WriteExceptionOnEventViewer();
                return;
            }

            // Unlike the CTe handler, a single message is shown after the loop. It asks the user
            // to select a connection when no row was checked.
            MessageBox.Show(updated ? "Conexões criadas/atualizadas com sucesso." : "Selecione alguma conexão");

            LoadConfigurations();
        }

        private void btnMigrateCteJobs_Click(object sender, RoutedEventArgs e)
        {
            var updated = false;
            // Nothing is saved here. The selection only changes in memory until
            // btnSaveCteJobs_Click runs.
            foreach (var item in _cteJobs)
            {
                updated = true;
                // The first candidate whose CabReceipt is "4.00" becomes the selection. Jobs with
                // no such candidate keep their current selection.
                var conn200 = item.Connections.Where(y => ((CteConnectionVO)y).CabReceipt == "4.00").FirstOrDefault();
                if (conn200 != null)
                {
                    item.SelectedConnection = conn200;
                }
            }

            // The flag is set for every job, so the message appears whenever there is at least one
            // CTe job, even if no selection changed.
            if (updated)
            {
                MessageBox.Show("Conexões 4.00 selecionadas.");
            }

            RefreshJobs();
        }

        private void btnSaveCteJobs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var updated = false;

                foreach (var item in _cteJobs)
                {
                    // A job is saved only when its selected connection id differs from the id of
                    // the output connection it is linked to now.
                    if (item.Job.LinkComponent.OutputConnection.id != item.SelectedConnection.id)
                    {
                        // The in-memory link is updated as well as the stored one, so a later
                        // comparison in the same pass sees the new connection.
                        item.Job.LinkComponent.OutputConnection = item.SelectedConnection;
                        _jobService.UpdateOutputConnection(item.Job.Id, item.SelectedConnection.id);
                        updated = true;
                    }
                }

                if (updated)
                {
                    MessageBox.Show("Jobs atualizados com sucesso.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao atualizar os jobs.");
                ex.WriteExceptionOnEventViewer();
            }

            // Unlike the connection saves, this reload also runs after a failure, so the grid
            // shows what was actually stored.
            LoadConfigurations();
        }

        private void btnMigrateMdfeJobs_Click(object sender, RoutedEventArgs e)
        {
            var updated = false;
            foreach (var item in _mdfeJobs)
            {
                updated = true;
                // MDFe candidates were already limited to CabReceipt "3.00" in LoadJobs, so this
                // picks the first candidate in the list.
                var conn300 = item.Connections.Where(y => ((MdfeConnectionVO)y).CabReceipt == "3.00").FirstOrDefault();

                if (conn300 != null)
                {
                    item.SelectedConnection = conn300;
                }
            }

            if (updated)
            {
                MessageBox.Show("Conexões 3.00 selecionadas.");
            }

            RefreshJobs();
        }

        private void btnSaveMdfeJobs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var updated = false;
                foreach (var item in _mdfeJobs)
                {
                    // As with CTe, only changed links are written, through UpdateOutputConnection
                    // with the job id and the connection id.
                    if (item.Job.LinkComponent.OutputConnection.id != item.SelectedConnection.id)
                    {
                        item.Job.LinkComponent.OutputConnection = item.SelectedConnection;
                        _jobService.UpdateOutputConnection(item.Job.Id, item.SelectedConnection.id);
                        updated = true;
                    }
                }

                if (updated)
                {
                    MessageBox.Show("Jobs atualizados com sucesso.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao atualizar os jobs.");
                ex.WriteExceptionOnEventViewer();
            }

            LoadConfigurations();
        }

        /// <summary>
        /// Clearing the sort descriptions drops any column sort the user applied. Refresh makes
        /// each grid re-read its list after Checked values change in place.
        /// </summary>
        private void RefreshConnections()
        {
            var viewMdfe = CollectionViewSource.GetDefaultView(MdfeConnectionsDataGrid.ItemsSource);
            viewMdfe.SortDescriptions.Clear();
            viewMdfe.Refresh();

            var viewCte = CollectionViewSource.GetDefaultView(CteConnectionsDataGrid.ItemsSource);
            viewCte.SortDescriptions.Clear();
            viewCte.Refresh();
        }

        /// <summary>
        /// A null or blank name shows the full list. Otherwise the filter is a case-insensitive
        /// substring match on JobName, so "sp" matches "Emissao SP". The filtered source is a lazy
        /// query over the job list.
        /// </summary>
        private void RefreshJobs(string cteJobName = null, string mdfeJobName = null)
        {
            MdfeJobsDataGrid.ItemsSource = string.IsNullOrWhiteSpace(mdfeJobName) ? _mdfeJobs : _mdfeJobs.Where(x => x.Job.JobName.ToLower().Contains(mdfeJobName.ToLower()));
            var viewMdfe = CollectionViewSource.GetDefaultView(MdfeJobsDataGrid.ItemsSource);
            viewMdfe.SortDescriptions.Clear();
            viewMdfe.Refresh();

            CteJobsDataGrid.ItemsSource = string.IsNullOrWhiteSpace(cteJobName) ? _cteJobs : _cteJobs.Where(x => x.Job.JobName.ToLower().Contains(cteJobName.ToLower()));
            var viewCte = CollectionViewSource.GetDefaultView(CteJobsDataGrid.ItemsSource);
            viewCte.SortDescriptions.Clear();
            viewCte.Refresh();
        }

        private void Cte_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // This is the header select-all box. Every row takes the sender's IsChecked value,
            // including a null indeterminate state.
            foreach (var item in _currentCteConnections200)
            {
                item.Checked = ((CheckBox)sender).IsChecked;
            }

            RefreshConnections();
        }

        private void Mdfe_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            foreach (var item in _currentMdfeConnections100)
            {
                item.Checked = ((CheckBox)sender).IsChecked;
            }

            RefreshConnections();
        }

        private void btnSearchJobMdfe_Click(object sender, RoutedEventArgs e)
        {
            // Searching MDFe passes an empty CTe name, so it also clears any filter on the CTe
            // grid. The CTe search does the same to the MDFe grid.
            RefreshJobs(string.Empty, txtFilterJobMdfe.Text);
        }

        private void btnSearchJobCte_Click(object sender, RoutedEventArgs e)
        {
            RefreshJobs(txtFilterJobCte.Text, null);
        }

        private void MdfeOnKeyDownHandler(object sender, KeyEventArgs e)
        {
            // Pressing Return in the filter box runs the same search as the button, including
            // resetting the other grid's filter.
            if (e.Key == Key.Return)
            {
                RefreshJobs(string.Empty, txtFilterJobMdfe.Text);
            }
        }

        private void CteOnKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                RefreshJobs(txtFilterJobCte.Text, null);
            }
        }
    }
}
