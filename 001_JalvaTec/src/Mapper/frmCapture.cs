/*
 * Dialogs that pick the source of a document to map. frmCapture offers two routes: a physical
 * file, chosen in frmInputFile from the folder of a file input connection, or a printer, chosen
 * together with a spool input connection in Printers and then handed to PrinterSetup. Each child
 * dialog is shown modally and its public properties are read after it closes; an empty string or a
 * false flag counts as cancelled. DialogCount separately asks for a repeat count between 1 and a
 * maximum given to its constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;

namespace JalvaTec.Mapper
{
	public class frmCapture : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlTop;
		/// <summary>
		/// The caller reads this after the form closes; it stays empty unless one of the two routes
		/// completes.
		/// </summary>
		private string _PathFile = string.Empty;
		
		public string PathFile
		{
			get
			{
				return _PathFile;
			}

			set
			{
				_PathFile = value;
			}
		}

		#region Variaveis
	
		private string _InputFilePath = string.Empty;		
		public string InputFilePath
		{
			get
			{
				return _InputFilePath;
			}

			set
			{
				_InputFilePath = value;
			}
		}

		private string _PrinterName = string.Empty;
		public string PrinterName
		{
			get
			{
				return _PrinterName;
			}

			set
			{
				_PrinterName = value;
			}
		}

		/// <summary>
		/// Passed unchanged to PrinterSetup, so it must be set before the user clicks the printer
		/// image.
		/// </summary>
		private string _PathTemp = string.Empty;
		public string PathTemp
		{
			get
			{
				return _PathTemp;
			}

			set
			{
				_PathTemp = value;
			}
		}

		#endregion

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDescription;		
		private System.Windows.Forms.PictureBox btPrinter;
		private System.Windows.Forms.PictureBox btDoc;
		private System.Windows.Forms.Label lblMessage;
		
		private System.ComponentModel.IContainer components;

		public frmCapture()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			this.pnlTop = new System.Windows.Forms.Panel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.ofd = new System.Windows.Forms.OpenFileDialog();
			this.btDoc = new System.Windows.Forms.PictureBox();
			this.btPrinter = new System.Windows.Forms.PictureBox();
			this.pnlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btDoc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btPrinter)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.BackColor = System.Drawing.Color.White;
			this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlTop.Controls.Add(this.lblTitle);
			this.pnlTop.Controls.Add(this.lblDescription);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0, 0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(408, 56);
			this.pnlTop.TabIndex = 1;
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(16, 9);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(107, 13);
			this.lblTitle.TabIndex = 3;
			this.lblTitle.Text = "Captura de dados";
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(16, 30);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(312, 13);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Selecione a forma que deseja capturar o arquivo a ser mapeado.";
			// 
			// lblMessage
			// 
			this.lblMessage.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMessage.ForeColor = System.Drawing.Color.DimGray;
			this.lblMessage.Location = new System.Drawing.Point(12, 61);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(384, 23);
			this.lblMessage.TabIndex = 4;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btDoc
			// 
			this.btDoc.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btDoc.Image = (System.Drawing.Image)(global::JalvaTec.eForms.Mapper.Properties.Resources.My_Documents);
			this.btDoc.Location = new System.Drawing.Point(231, 96);
			this.btDoc.Name = "btDoc";
			this.btDoc.Size = new System.Drawing.Size(128, 128);
			this.btDoc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btDoc.TabIndex = 3;
			this.btDoc.TabStop = false;
			this.btDoc.MouseLeave += new System.EventHandler(this.btDoc_MouseLeave);
			this.btDoc.Click += new System.EventHandler(this.btDoc_Click);
            this.btDoc.MouseEnter += new System.EventHandler(this.btDoc_MouseEnter);
            // 
            // btPrinter
            // 
            this.btPrinter.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btPrinter.Image = (System.Drawing.Image)(global::JalvaTec.eForms.Mapper.Properties.Resources.REAL_OSX_SYSTEM_PRINTERS);
			this.btPrinter.InitialImage = null;
			this.btPrinter.Location = new System.Drawing.Point(39, 96);
			this.btPrinter.Name = "btPrinter";
			this.btPrinter.Size = new System.Drawing.Size(128, 128);
			this.btPrinter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btPrinter.TabIndex = 2;
			this.btPrinter.TabStop = false;
			this.btPrinter.MouseLeave += new System.EventHandler(this.btPrinter_MouseLeave);
			this.btPrinter.Click += new System.EventHandler(this.btPrinter_Click);
			this.btPrinter.MouseEnter += new System.EventHandler(this.btPrinter_MouseEnter);
			// 
			// frmCapture
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(408, 238);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btDoc);
			this.Controls.Add(this.btPrinter);
			this.Controls.Add(this.pnlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCapture";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tela de Captura";
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btDoc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btPrinter)).EndInit();
			this.ResumeLayout(false);

		}
	    
		#region Clean up any resources being used.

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
		
	    #endregion
		private System.Windows.Forms.OpenFileDialog ofd;


		#region Efeitos	
		/// <summary>
		/// Hover grows the 128-pixel image to 138 and names the route in lblMessage; MouseLeave
		/// undoes both.
		/// </summary>
		private void btPrinter_MouseEnter(object sender, System.EventArgs e)
		{
			btPrinter.Size = new Size(138, 138);
			lblMessage.Text =  "Impressora...";
		}

		private void btPrinter_MouseLeave(object sender, System.EventArgs e)
		{
			btPrinter.Size = new Size(128, 128);
			lblMessage.Text =  "";
		}

		private void btDoc_MouseEnter(object sender, System.EventArgs e)
		{
			btDoc.Size = new Size(138, 138);
			lblMessage.Text =  "Arquivo Físico...";
		}

		private void btDoc_MouseLeave(object sender, System.EventArgs e)
		{
			btDoc.Size = new Size(128, 128);
			lblMessage.Text =  ""; 
		}
		#endregion

		#region Eventos
		private void btDoc_Click(object sender, System.EventArgs e)
		{
			frmInputFile frmFile = new frmInputFile();
			frmFile.ShowDialog();

			// bflOk, not the dialog result, signals that a file was found; only then is its path
			// kept and this form closed.
			if (frmFile.bflOk)
			{
				_PathFile = frmFile.InputFilePath;
				this.Close();
			}
		}

		private void btPrinter_Click(object sender, System.EventArgs e)
		{
			Printers frm_Printers = new Printers();
            frm_Printers.ShowDialog();

			// An empty PrinterName means Printers was closed without a valid selection, so
			// PrinterSetup is skipped.
			if (frm_Printers.PrinterName != string.Empty)
			{
				PrinterSetup ps = new PrinterSetup();
				ps.PathTemp = _PathTemp;
				ps.PrinterName = frm_Printers.PrinterName;
				// InputFile holds the INPUTFILEPATH value of the chosen spool connection.
				ps.InputFilePath = frm_Printers.InputFile;
				ps.ShowDialog();

				// The three values are copied only when PrinterSetup produced a path; otherwise
				// this form stays open for another try.
				if (ps.PathFile != string.Empty)
				{
					_PathFile = ps.PathFile;
					_InputFilePath = ps.InputFilePath;
					_PrinterName = ps.PrinterName;

					this.Close();
				}				
			}
						
		}	    	  
		#endregion
	}

	public class DialogCount: System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pCount;
		private System.Windows.Forms.Button btnCount;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.NumericUpDown nCount;
		private System.ComponentModel.Container components;
		
		/// <summary>
		/// Valor máximo para a pesquisa
		/// </summary>
		private int _count;

		/// <summary>
		/// Stays 0 unless OK is clicked, because closing the window by its title bar never sets it.
		/// </summary>
		private int _intValue;
		public int Value
		{
			get
			{
				return _intValue;
			}
		}

		public DialogCount(int intCount)
		{
			// Stored before InitializeComponent and applied as Maximum in DialogCount_Load.
			_count = intCount;
			InitializeComponent();
		}

		#region Clean up any resources being used.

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
		
	    #endregion

		#region Forms generated code


		private void InitializeComponent()
		{
			this.pCount = new System.Windows.Forms.Panel();
			this.nCount = new System.Windows.Forms.NumericUpDown();
			this.btnCount = new System.Windows.Forms.Button();
			this.lblCount = new System.Windows.Forms.Label();
			this.pCount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nCount)).BeginInit();
			this.SuspendLayout();
			// 
			// pCount
			// 
			this.pCount.Controls.Add(this.nCount);
			this.pCount.Controls.Add(this.btnCount);
			this.pCount.Controls.Add(this.lblCount);
			this.pCount.Location = new System.Drawing.Point(8, 8);
			this.pCount.Name = "pCount";
			this.pCount.Size = new System.Drawing.Size(224, 96);
			this.pCount.TabIndex = 21;
			// 
			// nCount
			// 
			this.nCount.Location = new System.Drawing.Point(80, 32);
			this.nCount.Name = "nCount";
			this.nCount.Size = new System.Drawing.Size(64, 20);
			this.nCount.TabIndex = 3;
			// 
			// btnCount
			// 
			this.btnCount.Location = new System.Drawing.Point(80, 56);
			this.btnCount.Name = "btnCount";
			this.btnCount.Size = new System.Drawing.Size(64, 23);
			this.btnCount.TabIndex = 1;
			this.btnCount.Text = "OK";
			this.btnCount.Click += new System.EventHandler(this.btnCount_Click);
			// 
			// lblCount
			// 
			this.lblCount.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCount.Location = new System.Drawing.Point(8, 8);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(208, 16);
			this.lblCount.TabIndex = 0;
			this.lblCount.Text = "Repetir quantas vezes?";
			this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DialogCount
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 110);
			this.Controls.Add(this.pCount);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DialogCount";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Número de Repetições";
			this.Load += new System.EventHandler(this.DialogCount_Load);
			this.pCount.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nCount)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Eventos

		private void btnCount_Click(object sender, System.EventArgs e)
		{
			// Converts the decimal through its string form; with no decimal places set, the text
			// is a whole number.
			_intValue = int.Parse(nCount.Value.ToString());

			this.Close();
		}

		#endregion

		private void DialogCount_Load(object sender, System.EventArgs e)
		{
			// The range runs from 1 to _count, so the user repeats at least once and at most the
			// count passed in.
			nCount.Minimum = 1;
            nCount.Maximum = int.Parse(_count.ToString());
		}
	}

    public class frmInputFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pCount;
		private System.Windows.Forms.Button btnCount;
		private System.Windows.Forms.Label lblCount;
		private System.ComponentModel.Container components;

        private string _InputFilePath;
        private bool _bflOk;

        private System.Windows.Forms.ComboBox cbInputfile;
        private IInputConnectionService inputService;
		
        public string InputFilePath
		{
            get
            {
                return _InputFilePath;
            }
        }

        public bool bflOk {
            get {
                return _bflOk;
            }
            set {
                _bflOk = value;
            }
        }

        public frmInputFile()
		{ 
			InitializeComponent();

            // inputService is always null at this point, so each form asks ConnectorServiceFactory
            // for its own service.
            if (this.inputService == null)
            {
                this.inputService = (IInputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            }

            // Only the first table is read; NAME is shown and INPUTFILEPATH, a folder path,
            // becomes SelectedValue. With no rows the combo box stays empty.
            DataSet ds = this.inputService.FindAllFileInputConnection();
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.cbInputfile.DataSource = ds.Tables[0];
                this.cbInputfile.DisplayMember = ds.Tables[0].Columns["NAME"].ToString();
                this.cbInputfile.ValueMember = ds.Tables[0].Columns["INPUTFILEPATH"].ToString();
            }
		}

        private void VerificaArquivo()
        {
            // With nothing selected the form closes without setting bflOk, which frmCapture reads
            // as cancelled.
            if (this.cbInputfile.SelectedIndex >= 0)
            { 
                string inputFilePath = this.cbInputfile.SelectedValue.ToString();
                bool flm_has_file = false;

                if (System.IO.Directory.Exists(inputFilePath))
                {
                    // Every file in the folder is visited, so _InputFilePath ends as the last one
                    // GetFiles returns; subfolders are not searched.
                    foreach (string file in System.IO.Directory.GetFiles(inputFilePath))
                    {
                        this._InputFilePath = file;
                        flm_has_file = true;
                    }

                    if (!flm_has_file)
                    {
                        MessageBox.Show("Não existe nenhum arquivo para a conexão escolhida!", "Info", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    // Success is the only path that sets bflOk.
                    this.bflOk = true;
                    this.Close();
                    return;
                }

                MessageBox.Show("A pasta para a conexão escolhida não existe!", "Info", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            this.Close();
        }

		#region Clean up any resources being used.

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
		
	    #endregion
		
		#region Forms generated code


		private void InitializeComponent()
		{
			this.pCount = new System.Windows.Forms.Panel();
            this.cbInputfile = new System.Windows.Forms.ComboBox();
			this.btnCount = new System.Windows.Forms.Button();
			this.lblCount = new System.Windows.Forms.Label();
			this.pCount.SuspendLayout();
			this.SuspendLayout();
			// 
			// pCount
			// 
            this.pCount.Controls.Add(this.cbInputfile);
			this.pCount.Controls.Add(this.btnCount);
			this.pCount.Controls.Add(this.lblCount);
			this.pCount.Location = new System.Drawing.Point(8, 8);
			this.pCount.Name = "pCount";
			this.pCount.Size = new System.Drawing.Size(224, 96);
			this.pCount.TabIndex = 21;
			// 
			// cbInputfile
			// 
			this.cbInputfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbInputfile.FormattingEnabled = true;
            this.cbInputfile.Location = new System.Drawing.Point(19, 32);
            this.cbInputfile.Name = "cbInputfile";
            this.cbInputfile.Size = new System.Drawing.Size(194, 21);
			this.cbInputfile.TabIndex = 2;
			// 
			// btnCount
			// 
			this.btnCount.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.btnCount.Location = new System.Drawing.Point(79, 67);
			this.btnCount.Name = "btnCount";
			this.btnCount.Size = new System.Drawing.Size(64, 23);
			this.btnCount.TabIndex = 1;
			this.btnCount.Text = "OK";
			this.btnCount.Click += new System.EventHandler(this.btnCount_Click);
			// 
			// lblCount
			// 
			this.lblCount.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCount.Location = new System.Drawing.Point(8, 8);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(208, 16);
			this.lblCount.TabIndex = 0;
			this.lblCount.Text = "Selecione a conexão de entrada:";
			this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// frmInputFile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 110);
			this.Controls.Add(this.pCount);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInputFile";
			this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Input File";
			this.pCount.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Eventos

		/// <summary>
		/// btnCount carries DialogResult.Ignore, so a modal dialog ends after this click on every
		/// path of VerificaArquivo, including those that show a message; callers learn of success
		/// only through bflOk.
		/// </summary>
		private void btnCount_Click(object sender, System.EventArgs e)
		{
            this.VerificaArquivo();
		}

		#endregion
	}

	public class Printers : System.Windows.Forms.Form
	{
        private IInputConnectionService inputService;
		#region Variaveis
        private string _PrinterName = string.Empty;
		public string PrinterName
		{
			set
			{
				_PrinterName = value;
			}

			get
			{
				return _PrinterName;
			}
		}

        private string _InputFile = string.Empty;
        public string InputFile
        {
            set
            {
                _InputFile = value;
            }

            get
            {
                return _InputFile;
            }
        }
		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListBox lbPrinters;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cbInputFile;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Printers()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void ShowPrinters()
		{
			PrinterManager printers = new PrinterManager();
			// Fills the list from the PrinterName column; Sorted is set after adding, which sorts
			// the items already in the list.
			DataSet ds = printers.GetPrinterOnMachine(true);

			for (int i=0; i < ds.Tables[0].Rows.Count; i++)
			{
				this.lbPrinters.Items.Add(ds.Tables[0].Rows[i]["PrinterName"].ToString());
			}

			lbPrinters.Sorted = true;
		}

        private void ShowInputConnections()
        {
            if (this.inputService == null)
            {
                this.inputService = (IInputConnectionService) ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection);
            }

            // Only spool input connections are offered, unlike frmInputFile, which lists file
            // connections.
            DataSet ds = this.inputService.FindAllSpoolInputConnection();
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.cbInputFile.DataSource = ds.Tables[0];
                this.cbInputFile.DisplayMember = ds.Tables[0].Columns["NAME"].ToString();
                this.cbInputFile.ValueMember = ds.Tables[0].Columns["INPUTFILEPATH"].ToString();
            }
        }

        #region Eventos
		/// <summary>
		/// Closes without setting PrinterName, so frmCapture treats it as cancelled.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnSelect_Click(object sender, System.EventArgs e)
		{
            // Checks run in order: connections exist, printers exist, a printer is selected, a
            // connection is selected. The first failure shows its message and leaves the form open
            // with PrinterName unchanged.
            if (this.cbInputFile.Items.Count > 0)
            {
                if (this.lbPrinters.Items.Count > 0)
                {
                    if (this.lbPrinters.SelectedIndex >= 0)
                    {
                        if (this.cbInputFile.SelectedIndex >= 0)
                        {
                            this._PrinterName = this.lbPrinters.SelectedItem.ToString();
                            // SelectedValue is the INPUTFILEPATH of the chosen connection, as
                            // bound in ShowInputConnections.
                            this._InputFile = this.cbInputFile.SelectedValue.ToString();
                            Close();
                        }
                        else
                        {
                            MessageBox.Show("Você deve selecionar uma conexão de entrada!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Você deve selecionar uma impressora!");
                    }
                }
                else
                {
                    MessageBox.Show("Não há impressoras para selecionar!");
                }
            }
            else
            {
                MessageBox.Show("Não há conexões de entrada para selecionar!");
            }		
		}

		/// <summary>
		/// Both lists are filled on Load rather than in the constructor, so they are built when the
		/// form is first shown.
		/// </summary>
		private void Printers_Load(object sender, System.EventArgs e)
		{
			ShowPrinters();
            this.ShowInputConnections();
		}
	    #endregion

		#region Clean up any resources being used.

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
		
	    #endregion

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.Label();
			this.lbPrinters = new System.Windows.Forms.ListBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSelect = new System.Windows.Forms.Button();
            this.cbInputFile = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.lblDescription);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(398, 42);
			this.panel1.TabIndex = 0;
			// 
			// lblDescription
			// 
            this.lblDescription.Location = new System.Drawing.Point(7, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(199, 16);
            this.lblDescription.TabIndex = 1;
            this.lblDescription.Text = "Selecione a impressora abaixo";
			// 
			// lbPrinters
			// 
			this.lbPrinters.Location = new System.Drawing.Point(10, 48);
			this.lbPrinters.Name = "lbPrinters";
			this.lbPrinters.Size = new System.Drawing.Size(376, 95);
			this.lbPrinters.TabIndex = 3;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Controls.Add(this.btnSelect);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 210);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(398, 39);
			this.panel2.TabIndex = 4;
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Location = new System.Drawing.Point(314, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Fechar";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSelect
			// 
			this.btnSelect.BackColor = System.Drawing.SystemColors.Control;
			this.btnSelect.Location = new System.Drawing.Point(233, 8);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(75, 23);
			this.btnSelect.TabIndex = 1;
			this.btnSelect.Text = "Selecionar";
			this.btnSelect.UseVisualStyleBackColor = false;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // cbInputFile
            // 
            this.cbInputFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInputFile.FormattingEnabled = true;
            this.cbInputFile.Location = new System.Drawing.Point(49, 171);
            this.cbInputFile.Name = "cbInputFile";
            this.cbInputFile.Size = new System.Drawing.Size(289, 21);
            this.cbInputFile.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 147);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Selecione a conexão de entrada:";
			// 
			// Printers
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(398, 249);
            this.Controls.Add(this.label1);
			this.Controls.Add(this.cbInputFile);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.lbPrinters);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Printers";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Impressoras";
			this.Load += new System.EventHandler(this.Printers_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}

}
