/*
 * Builds a self-extracting remote print installer for one job while showing timed progress. When
 * the dialog is shown and the configuration XML exists in the package base folder, a background
 * worker starts advancing the progress bar and a separate thread updates that XML, then zips the
 * base folder into an executable. The threads share only _taskCompleted, which the builder sets
 * when it finishes and the worker polls. Afterwards the dialog enables Close and shows the success
 * label, or disposes itself if building failed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Ionic.Zip;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using BusinessException = JalvaTec.eForms.VO.BusinessException;
using System.Threading;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public partial class RemotePrintDialog : Form
    {
        private string _jobKey, _jobName;
        private readonly string configFileName = "e-IntegrationServiceConfiguration.xml";

        /// <summary>
        /// Set by the builder thread whether it succeeds or fails, and read by the worker loop to
        /// know when to stop.
        /// </summary>
        private bool _taskCompleted;
        /// <summary>
        /// True only when the package was saved without an exception; it decides the success label
        /// and whether the dialog disposes itself.
        /// </summary>
        public bool TaskSucessfulyCompleted { get; set; }

        public RemotePrintDialog(string jobKey, string jobName)
        {
            InitializeComponent();
            _jobKey = jobKey;
            _jobName = jobName;
        }

        private void UpdateConfigFile()
        {
            try 
			{
                // Each of the four properties is found by its Id attribute; if one is missing, the
                // resulting exception is replaced by the BusinessException below.
                var xmlConfig = XDocument.Parse(File.ReadAllText($"{GeneralSettings.Instance.RemotePrintConfig.PackageBasePath}\\{configFileName}"));
                xmlConfig.FindElement("Properties").FindChildren("Property")
                    .Where(x => x.Attribute("Id").Value == "UrlWS").FirstOrDefault().FindChild("Value").Value = GeneralSettings.Instance.RemotePrintConfig.RemotePrintServerUrl;
                xmlConfig.FindElement("Properties").FindChildren("Property")
                    .Where(x => x.Attribute("Id").Value == "UrlWS2").FirstOrDefault().FindChild("Value").Value = GeneralSettings.Instance.RemotePrintConfig.RemotePrintServerSecondUrl;
                xmlConfig.FindElement("Properties").FindChildren("Property")
                    .Where(x => x.Attribute("Id").Value == "ListJobKeys").FirstOrDefault().FindChild("Value").Value = _jobKey;

                if (!string.IsNullOrWhiteSpace(GeneralSettings.Instance.RemotePrintConfig.RemotePrintServerSecondUrl))
                {
					xmlConfig.FindElement("Properties").FindChildren("Property")
                        .Where(x => x.Attribute("Id").Value == "ActiveWS").FirstOrDefault().FindChild("Value").Value = "1";
                }
                else
                {
                    xmlConfig.FindElement("Properties").FindChildren("Property")
                        .Where(x => x.Attribute("Id").Value == "ActiveWS").FirstOrDefault().FindChild("Value").Value = "";
                }
                xmlConfig.Save($"{GeneralSettings.Instance.RemotePrintConfig.PackageBasePath}\\{configFileName}");
            }
			catch (Exception)
			{
				throw new BusinessException("Erro ao editar o arquivo de configuração. O arquivo pode estar em uso ou sem permissão de acesso");
			}
        }

        public bool ConfigFileExist()
        {
            return File.Exists($"{GeneralSettings.Instance.RemotePrintConfig.PackageBasePath}\\{configFileName}");
        }

        private void CreateZipSelfExtractor()
        {
            try
            {
                // The config is rewritten before zipping so the package carries the current URLs
                // and job key; a failure here skips packaging and shows the BusinessException
                // message.
                UpdateConfigFile();
                // Takes the first .exe in the base folder whose name contains "remote" in any
                // case; with no match, the name part of the post-extract command is empty.
                var exeName = Directory.GetFiles(GeneralSettings.Instance.RemotePrintConfig.PackageBasePath, "*.exe")
                                        .Select(Path.GetFileName)
                                        .ToArray()
                                        .Where(s => s.ToLower()
                                        .Contains("remote"))
                                        .FirstOrDefault();

                using (var zipFile = new ZipFile())
                {
                    // Files go into the archive under a folder named after the job, which the
                    // post-extract command line relies on.
                    zipFile.AddDirectory(GeneralSettings.Instance.RemotePrintConfig.PackageBasePath, _jobName);
                    zipFile.Comment = $"Pacote de instalação do remote print gerado pelo Connector Settings";

                    // The executable extracts, runs the remote print executable from the job
                    // folder, then deletes the unpacked files.
                    var options = new SelfExtractorSaveOptions
                    {
                        Flavor = SelfExtractorFlavor.ConsoleApplication,
                        DefaultExtractDirectory = "",
                        PostExtractCommandLine = $"\"{_jobName}\\{exeName}\"",
                        RemoveUnpackedFilesAfterExecute = true
                    };

                    zipFile.SaveSelfExtractor($"{GeneralSettings.Instance.RemotePrintConfig.PackageGenPath}\\{_jobName}.exe", options);
                }

                TaskSucessfulyCompleted = true;
            }
            catch (BusinessException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch
            {
                MessageBox.Show("Erro ao gerar o pacote, verifique se o usuário do sistema possui permissão de escrita no diretório configurado");
            }
            // Set in every outcome so the worker's waiting loop always ends.
            _taskCompleted = true;
        }

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Reports 0, 20, … 100 about one second apart; for example, if the build ends at about
            // 2.5 s, the check at i = 3 reports 100 and breaks.
            for (int i = 0; i <= 5; i++)
            {
                if (_taskCompleted)
                {
                    backgroundWorker1.ReportProgress(100);
                    break;
                }
                backgroundWorker1.ReportProgress(i * 20);
                Thread.Sleep(1000);
            }
            // If all six steps finish first, the worker keeps polling each second until the build
            // ends, so completion reflects the final result.
            while (!_taskCompleted)
            {
                Thread.Sleep(1000);
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            labelCompleted.Visible = TaskSucessfulyCompleted;
            btnClose.Enabled = true;
            // On failure the builder has already shown its error message, so the dialog is
            // disposed instead of waiting for Close.
            if (!TaskSucessfulyCompleted)
            {
                this.Dispose();
            }
        }

        private void RemotePrintDialog_Shown(object sender, EventArgs e)
        {
            if (ConfigFileExist())
            {
                backgroundWorker1.RunWorkerAsync();
                // The build runs on its own thread while the worker only animates the progress
                // bar.
                new Thread(CreateZipSelfExtractor).Start();
            }
            else
            {
                MessageBox.Show("Não foi possível gerar o pacote pois o arquivo de configuração não foi encontrado na pasta base.", "Pacote Remote Print");
                this.Dispose();
            }
        }
    }
}
