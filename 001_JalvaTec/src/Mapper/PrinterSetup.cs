#region Importações
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Globalization;
#endregion

namespace JalvaTec.Mapper
{
	/// <summary>
	/// Summary description for PrinterSetup.
	/// </summary>
	public class PrinterSetup : System.Windows.Forms.Form
	{
		#region Atributos Privados
		private Thread tJob;
		private Form instancePrinterSetup;
		private string _PathTemp = string.Empty;
		private string _PathFile = string.Empty;
		private string _PrinterName = string.Empty;
		private string _InputFilePath = string.Empty;
		#endregion

		#region Métodos Privados
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.PictureBox picWait;
		private System.ComponentModel.Container components = null;
		private string strCulture = "pt-BR";
		#endregion

		#region Métodos Públicos
		/// <summary>
		/// Construtor Default da classe.
		/// </summary>
		public PrinterSetup()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetup));
			this.panel1 = new System.Windows.Forms.Panel();
			this.picWait = new System.Windows.Forms.PictureBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblText = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picWait)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.picWait);
			this.panel1.Controls.Add(this.lblDescription);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(376, 48);
			this.panel1.TabIndex = 0;
			// 
			// picWait
			// 
			this.picWait.Image = ((System.Drawing.Image)(resources.GetObject("picWait.Image")));
			this.picWait.Location = new System.Drawing.Point(16, 8);
			this.picWait.Name = "picWait";
			this.picWait.Size = new System.Drawing.Size(40, 32);
			this.picWait.TabIndex = 3;
			this.picWait.TabStop = false;
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(64, 16);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(280, 23);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Aguardando impressão de documento...";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 134);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(376, 32);
			this.panel2.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(289, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancelar";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblText
			// 
			this.lblText.Location = new System.Drawing.Point(16, 56);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(352, 64);
			this.lblText.TabIndex = 2;
			this.lblText.Text = "lblText";
			// 
			// PrinterSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 166);
			this.ControlBox = false;
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterSetup";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Captura de Impressão";
			this.Load += new System.EventHandler(this.PrinterSetup_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picWait)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Métodos Acessores da Classe
		/// <summary>
		/// Representa o caminho temporário no sistema de arquivos onde se deve salvar o arquivo exportado da 
		/// impressora, para depois cria-lo na InputFile.
		/// </summary>
		public string PathTemp
		{
			get
			{
				return this._PathTemp;
			}
			set
			{ 
				this._PathTemp = value;
			}
		}
		/// <summary>
		/// Representa o caminho absoluto onde se salva a impressão atual,para depois cria-la na InputFile.
		/// </summary>
		public string PathFile
		{
			get
			{
				return this._PathFile;
			}
			set
			{ 
				this._PathFile = value;
			}
		}
		/// <summary>
		/// Representa o nome da impressora da qual se captura a impressão.
		/// </summary>
		public string PrinterName
		{
			get
			{
				return this._PrinterName;
			}
			set
			{ 
				this._PrinterName  = value;
			}
		}
		/// <summary>
		/// Representa o caminho da InputFile que será enviada a impressora.
		/// </summary>
		public string InputFilePath
		{
			get
			{
				return this._InputFilePath;
			}
			set
			{ 
				this._InputFilePath  = value;
			}
		}
		#endregion

		#region Métodos Handlers
		private void PrinterSetup_Load(object sender, System.EventArgs e)
		{
			// Formatando a exibição de valores de acordo com a cultura.
			CultureInfo currentCulture = CultureInfo.CreateSpecificCulture(strCulture);
			// The form's thread runs in the pt-BR culture while this form is open.
			Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(currentCulture.Name);
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(currentCulture.Name);

			instancePrinterSetup = (Form) this;

			lblText.Text = "Por favor, realize a impressão de um documento na impressora [n].".Replace("[n]",_PrinterName);
			try
			{
				PauseAndCapurePrinter();
			}
			catch(Exception Ex)
			{
				MessageBox.Show(Ex.Message);
			}
		}

		private PrinterManager objPrinterManager = new PrinterManager();

		/// <summary>
		/// The printer is paused first, so the job stays in the spooler where its .SPL file can be
		/// copied.
		/// </summary>
		private void PauseAndCapurePrinter()
		{
			// Pausando impressora..
			this.objPrinterManager.PausePrinter(_PrinterName);

			// Enviando para captura
			ThreadStart job = new ThreadStart(CaptureJob);
			this.tJob = new Thread(job);
			// A background thread does not keep the process alive if the application exits while
			// it is still waiting.
			this.tJob.IsBackground = true;
			this.tJob.Start();
		}

		/// <summary>
		/// Polls the printer's queue once a second and copies the spool file of the first job. The
		/// printer is resumed and the form closed only after a copy succeeds. A failed parse or
		/// copy is swallowed, and the loop tries again on the next pass after a one-second delay.
		/// </summary>
		private void CaptureJob()
		{
			bool captured = false;
			while(!captured)
			{
				StringCollection scolJobs = objPrinterManager.GetPrintJobsCollection(_PrinterName);

				// Verificando se chegou alguma coisa na impressora.
				if(scolJobs.Count > 0)
				{
					try
					{
						// The second comma-separated field of the job entry is taken as the job
						// number.
						int jobNumber = int.Parse(scolJobs[0].Split(new char[]{','})[1].ToString());
						// The spool file name is the number padded to five digits. Example: job 42
						// gives "00042.SPL".
						string strFileName = jobNumber.ToString("00000") + ".SPL";
						string strFileNameFull = _PathTemp + "\\" + strFileName;
						File.Copy(Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\spool\\PRINTERS" + "\\" + strFileName, strFileNameFull, true);
						_PathFile = strFileNameFull;
						_InputFilePath = InputFilePath;
						_PrinterName = PrinterName;
						captured = true;
					}
					catch
					{
						Thread.Sleep(1000);
					}
				}
				else
				{
					Thread.Sleep(1000);
				}
			}
			// Resumindo impressora
			objPrinterManager.ResumePrinter(_PrinterName);
			this.FechaForm();
		}

		private void FechaForm()
		{
			// Close must run on the UI thread, so it is marshalled there from the worker.
			this.Invoke(new MethodInvoker(this.Close));
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Resumindo impressora
			objPrinterManager.ResumePrinter(_PrinterName);
			// Stops the polling thread so it cannot later call Close on a form that is already
			// closed.
			if (this.tJob != null && this.tJob.IsAlive)
			{
				this.tJob.Abort();
			}
			Close();
		}
		#endregion
	}
}
