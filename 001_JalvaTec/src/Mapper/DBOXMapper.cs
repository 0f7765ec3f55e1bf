/*
 * A dialog that lets the user map form attributes, read from the XmlForm string, onto DBOX field
 * names found in a captured text file. On load it forces the pt-BR culture and shows frmCapture.
 * If that returns no path, the form closes. Otherwise BindGrid fills the grid, pre-filling rows
 * from any earlier XmlMapper. Pressing Mapear rebuilds XmlMapper from the checked rows, so XmlForm
 * must be set before the form loads.
 */
using System;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using inPactum.WindowsForms.Controls.DataGrid.WinDataGrid;
using System.Data;
using System.Threading;

namespace JalvaTec.Mapper
{
	public class DBOXMapper : System.Windows.Forms.Form
	{
		#region Property
		
		public string PrinterName
		{
			get {return _PrinterName;}
			set {_PrinterName = value;}
		}

		public string InputFilePath
		{
			get {return _InputFilePath;}
			set {_InputFilePath = value;}
		}

		public string PathFile
		{
			get {return _PathFile;}
			set {_PathFile = value;}
		}

	    public string XmlMapper
		{
			get {return _XmlMapper;}
			set {_XmlMapper = value;}
		}

		public string XmlForm
		{
			get {return _XmlForm;}
			set {_XmlForm = value;}
		}

		#endregion
		
		private System.Windows.Forms.Splitter splSeparator;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlBotton;
		private System.Windows.Forms.Label lblDescription;
		/// <summary>
		/// These labels are only written by finalizaMapper, which sets "true" and the identifier
		/// field name on a completed mapping.
		/// </summary>
		private System.Windows.Forms.Label lblResult = new System.Windows.Forms.Label();
		private System.Windows.Forms.Label lblField = new System.Windows.Forms.Label();
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel pnlCenter;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Label lblTitle;
		public System.Windows.Forms.DataGrid dgDBOX;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtField;
		private System.ComponentModel.Container components;
		private string _PrinterName = String.Empty;
		private string _InputFilePath = String.Empty;
		private string _PathFile = String.Empty;
		/// <summary>
		/// Empty means there is no previous mapping: BindGrid parses it only when non-empty, and
		/// finalizaMapper overwrites it.
		/// </summary>
		private string _XmlMapper = String.Empty;
		private string _XmlForm = String.Empty;

		public DBOXMapper()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlTop = new System.Windows.Forms.Panel();
			this.txtField = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.pnlBotton = new System.Windows.Forms.Panel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblPosition = new System.Windows.Forms.Label();
			this.splSeparator = new System.Windows.Forms.Splitter();
			this.pnlCenter = new System.Windows.Forms.Panel();
			this.dgDBOX = new System.Windows.Forms.DataGrid();
			this.pnlTop.SuspendLayout();
			this.pnlBotton.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.pnlCenter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgDBOX)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlTop
			// 
			this.pnlTop.BackColor = System.Drawing.Color.White;
			this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlTop.Controls.Add(this.txtField);
			this.pnlTop.Controls.Add(this.label1);
			this.pnlTop.Controls.Add(this.lblTitle);
			this.pnlTop.Controls.Add(this.lblDescription);
			this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTop.Location = new System.Drawing.Point(0,0);
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.Size = new System.Drawing.Size(576,56);
			this.pnlTop.TabIndex = 0;
			// 
			// txtField
			// 
			this.txtField.Enabled = false;
			this.txtField.Location = new System.Drawing.Point(402,24);
			this.txtField.Name = "txtField";
			this.txtField.Size = new System.Drawing.Size(150,20);
			this.txtField.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(400,8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160,23);
			this.label1.TabIndex = 4;
			this.label1.Text = "Informe o campo identificador:";
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif",8.25F,System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(16,9);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(181,13);
			this.lblTitle.TabIndex = 3;
			this.lblTitle.Text = "Mapeador de Formulário DBOX";
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.Location = new System.Drawing.Point(16,27);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(339,13);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Selecione os campos abaixo que serão mapeados para uso do DBOX.";
			// 
			// pnlBotton
			// 
			this.pnlBotton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)),((System.Byte)(224)),((System.Byte)(224)));
			this.pnlBotton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBotton.Controls.Add(this.pnlButtons);
			this.pnlBotton.Controls.Add(this.lblPosition);
			this.pnlBotton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBotton.Location = new System.Drawing.Point(0,422);
			this.pnlBotton.Name = "pnlBotton";
			this.pnlBotton.Size = new System.Drawing.Size(576,32);
			this.pnlBotton.TabIndex = 1;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnNext);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlButtons.Location = new System.Drawing.Point(334,0);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(240,30);
			this.pnlButtons.TabIndex = 7;
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(144,5);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75,23);
			this.btnNext.TabIndex = 0;
			this.btnNext.Text = "Mapear";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(48,5);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75,23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancelar";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblPosition
			// 
			this.lblPosition.AutoSize = true;
			this.lblPosition.Font = new System.Drawing.Font("Arial",8.25F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((System.Byte)(0)));
			this.lblPosition.Location = new System.Drawing.Point(56,8);
			this.lblPosition.Name = "lblPosition";
			this.lblPosition.Size = new System.Drawing.Size(0,14);
			this.lblPosition.TabIndex = 6;
			// 
			// splSeparator
			// 
			this.splSeparator.Location = new System.Drawing.Point(0,56);
			this.splSeparator.Name = "splSeparator";
			this.splSeparator.Size = new System.Drawing.Size(3,366);
			this.splSeparator.TabIndex = 3;
			this.splSeparator.TabStop = false;
			// 
			// pnlCenter
			// 
			this.pnlCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlCenter.Controls.Add(this.dgDBOX);
			this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCenter.Location = new System.Drawing.Point(3,56);
			this.pnlCenter.Name = "pnlCenter";
			this.pnlCenter.Size = new System.Drawing.Size(573,366);
			this.pnlCenter.TabIndex = 4;
			// 
			// dgDBOX
			// 
			this.dgDBOX.AllowNavigation = false;
			this.dgDBOX.AllowSorting = false;
			this.dgDBOX.CaptionText = "Atributos";
			this.dgDBOX.DataMember = "";
			this.dgDBOX.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgDBOX.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgDBOX.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.dgDBOX.Location = new System.Drawing.Point(0,0);
			this.dgDBOX.Name = "dgDBOX";
			this.dgDBOX.ParentRowsVisible = false;
			this.dgDBOX.RowHeadersVisible = false;
			this.dgDBOX.Size = new System.Drawing.Size(571,364);
			this.dgDBOX.TabIndex = 19;
			// 
			// DBOXMapper
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5,13);
			this.ClientSize = new System.Drawing.Size(576,454);
			this.ControlBox = false;
			this.Controls.Add(this.pnlCenter);
			this.Controls.Add(this.splSeparator);
			this.Controls.Add(this.pnlBotton);
			this.Controls.Add(this.pnlTop);
			this.Name = "DBOXMapper";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mapper";
			this.Load += new System.EventHandler(this.Mapper_Load);
			this.pnlTop.ResumeLayout(false);
			this.pnlTop.PerformLayout();
			this.pnlBotton.ResumeLayout(false);
			this.pnlBotton.PerformLayout();
			this.pnlButtons.ResumeLayout(false);
			this.pnlCenter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgDBOX)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Behavior

		private void Mapper_Load(object sender, EventArgs e)
		{
			CultureInfo ciShown = CultureInfo.CreateSpecificCulture("pt-BR");

			// Forca a utilizacao da Cultura brasileira durante o processamento do XSD
			Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(ciShown.Name);
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(ciShown.Name);
			
			frmCapture oCapture = new frmCapture();
			// ShowDialog blocks until the capture form closes. An empty PathFile afterwards means
			// no file was captured, so the mapper closes itself instead of binding.
			oCapture.ShowDialog();
			
			if(oCapture.PathFile != string.Empty)
			{
				_PathFile = oCapture.PathFile;
				_InputFilePath = oCapture.InputFilePath;
				_PrinterName = oCapture.PrinterName;
				this.BindGrid();
			}
			else
			{
				this.Close();
			}
		}

		private void BindGrid() 
		{
			DataGrid dGridDBox = dgDBOX;
			DataSet dsInPactumXsd = new DataSet();

			// The DataSet infers its tables from the XML, so XmlForm must hold well-formed XML
			// before BindGrid runs.
			dsInPactumXsd.ReadXml(new StringReader(_XmlForm));

			// Takes the first "register" row flagged clientfield. If the table or a flagged row is
			// missing, the empty catch leaves txtField blank, and btnNext_Click then refuses to
			// map.
			try
			{
				DataRow [] dr = dsInPactumXsd.Tables["register"].Select("clientfield = True");
				this.txtField.Text = dr[0]["attribute"].ToString();
			}
			catch
			{
			}
			
			DataSet dsMapper = new DataSet();
			
			if(_XmlMapper != String.Empty)
			{
				dsMapper.ReadXml(new StringReader(_XmlMapper));
			}
			
			DataTable dtGrid = new DataTable("grid");
			dtGrid.Columns.Add("attribute");
			dtGrid.Columns.Add("dboxcolumn");
			dtGrid.Columns.Add("coordinit");
			dtGrid.Columns.Add("coordend");
			dtGrid.Columns.Add("check", Type.GetType("System.Boolean"));
	
			// The source table is taken by position, index 1. Only attributes containing ".0"
			// become rows, with every ".0" removed, e.g. "nome.0" gives "nome".
			for(int i = 0; i < dsInPactumXsd.Tables[1].Rows.Count;i++)
			{
				if(dsInPactumXsd.Tables[1].Rows[i]["attribute"].ToString().IndexOf(".0") > -1)
				{
					string sAtt = dsInPactumXsd.Tables[1].Rows[i]["attribute"].ToString().Replace(".0", "");
					
					DataRow dr = dtGrid.NewRow();
					dr["attribute"] = sAtt;
					dr["dboxcolumn"] = "";
					dr["coordinit"] = "";
					dr["coordend"] = "";
					// Each row starts unchecked with blank mapping cells until an earlier mapping
					// matches it.
					dr["check"] = 0;
					
					if(dsMapper.Tables.Count > 0)
					{
						// Index 0 is skipped because finalizaMapper writes XMLCoord as the first
						// element; each later table is named after a DBOX column. If an attribute
						// appears in several tables, the last match wins.
						for(int j = 1; j < dsMapper.Tables.Count; j++)
						{
							for(int x = 0; x < dsMapper.Tables[j].Rows.Count; x++)
							{
								if(dsMapper.Tables[j].Rows[x]["attribute"].ToString().Equals(sAtt))
								{
									dr["dboxcolumn"] = dsMapper.Tables[j].TableName.ToString();
									dr["coordinit"] = dsMapper.Tables[j].Rows[x]["CoordInit"].ToString();
									dr["coordend"] = dsMapper.Tables[j].Rows[x]["CoordEnd"].ToString();
									dr["check"] = true;
								}
							}
						}
					}
					
					dtGrid.Rows.Add(dr);
				}
			}
			
			WinDataGrid.ClearTableStyles(ref dGridDBox);
			DataGridTableStyle tsGrid = WinDataGrid.GetTableStyle(ref dtGrid);
			
			WinDataGrid.WinDataGridTextBoxStyle sttxaAttribute;
			sttxaAttribute = new WinDataGrid.WinDataGridTextBoxStyle("attribute", 150, HorizontalAlignment.Left, true, "Campo Formulário", string.Empty, "");
			WinDataGrid.AddColumn(ref tsGrid, sttxaAttribute);
			
			// The first dropdown entry is the empty string from camposDBOX, which lets a row stay
			// unmapped.
			string[] aCampos = this.camposDBOX();
			WinDataGrid.WinDataGridComboBoxStyle stcbDBOXColumn; 
			stcbDBOXColumn = new WinDataGrid.WinDataGridComboBoxStyle("dboxcolumn", 130, HorizontalAlignment.Center, "Campo DBOX", "String", aCampos, ComboBoxStyle.DropDownList);
			WinDataGrid.AddColumn(ref tsGrid, stcbDBOXColumn);
			
			WinDataGrid.WinDataGridTextBoxStyle stCoordinInit;
			stCoordinInit = new WinDataGrid.WinDataGridTextBoxStyle("coordinit", 60, HorizontalAlignment.Left, false, "Pos. Inicial", string.Empty, "N");
			WinDataGrid.AddColumn(ref tsGrid, stCoordinInit);
			
			WinDataGrid.WinDataGridTextBoxStyle stCoordinEnd;
			stCoordinEnd = new WinDataGrid.WinDataGridTextBoxStyle("coordend", 60, HorizontalAlignment.Left, false, "Pos. Final", string.Empty, "N");
			WinDataGrid.AddColumn(ref tsGrid, stCoordinEnd);
			
			WinDataGrid.WinDataGridCheckBoxStyle stIdentifyField;
			stIdentifyField = new WinDataGrid.WinDataGridCheckBoxStyle("check", 50, HorizontalAlignment.Center, false, "Incluir", string.Empty, false, true, false, "0");
			WinDataGrid.AddColumn(ref tsGrid, stIdentifyField);

			tsGrid.AlternatingBackColor = Color.LightGoldenrodYellow;

			Form frmPai = this;
			WinDataGrid.SetGridStyle(ref dGridDBox, ref dtGrid, ref tsGrid);
			WinDataGrid.DisableAddNew(ref dGridDBox, ref frmPai);
		}

		private string[] camposDBOX()
		{
			// Code page 28591 is ISO-8859-1, so each byte of the captured file becomes one
			// character.
			System.IO.StreamReader sr = new System.IO.StreamReader(_PathFile, System.Text.Encoding.GetEncoding(28591));
			// '^' is turned into line breaks and lowercase "dbox" into "DBOX" so the tag search
			// matches both, e.g. "{dbox=NOME}" becomes "{DBOX=NOME}". Character 12, a form feed,
			// becomes a space.
			string Conteudo = sr.ReadToEnd().Replace('^', '\n').Replace("\n\n", "\n").Replace("dbox", "DBOX").Replace(Convert.ToChar(12), ' ').Trim();
			string[] arrLinhas = Conteudo.Split('\n');
			ArrayList aCampoDBox = new ArrayList();

			foreach(string sItem in arrLinhas)
			{
				string sTagInicio = "{DBOX=";

				// Only the first tag on each line is read: "x {DBOX=CLIENTE} y" yields "CLIENTE".
				// A name already collected is not added twice.
				if(sItem.IndexOf(sTagInicio) > -1)
				{
					int iIniCampo = sItem.IndexOf(sTagInicio) + sTagInicio.Length;
					int iFinCampo = sItem.IndexOf("}", iIniCampo);
					string sCampoDBOX = sItem.Substring(iIniCampo, iFinCampo - iIniCampo);
					if(aCampoDBox.IndexOf(sCampoDBOX) == -1) aCampoDBox.Add(sCampoDBOX);
				}
			}

			// The array is one longer than the names found, e.g. two names give {"", A, B}, so the
			// grid dropdown can offer "no column".
			string[] retorno =  new string[aCampoDBox.Count+1];
			retorno[0]="";
			for(int i=0;i<aCampoDBox.Count;i++)
			{
				retorno[i+1] = aCampoDBox[i].ToString();
			}

			return retorno;
		}

		private void finalizaMapper()
		{
			// Only rows whose Incluir box is checked are exported.
			DataRow [] dr = ((DataTable)this.dgDBOX.DataSource).Select("check = true");
			StringBuilder sbNewXML = new StringBuilder();

			DataSet dsInpactum = new DataSet();
			dsInpactum.ReadXml(new StringReader(_XmlForm));
			// The template id comes from the second column of the first row of the form's first
			// table; int.Parse throws if that value is not numeric.
			int templateID = int.Parse(dsInpactum.Tables[0].Rows[0][1].ToString());
			// Unlike BindGrid, this lookup is not guarded, so a form without a clientfield row
			// throws here.
			string fieldname = dsInpactum.Tables["register"].Select("clientfield = True")[0]["attribute"].ToString();

			sbNewXML.Append("<?xml version=\"1.0\" standalone=\"yes\"?>");
			sbNewXML.Append("<NewDataSet xmlns=\"http://tempuri.org/inpactum.xsd\">");
			// XMLCoord is written first so it becomes table 0 when BindGrid reads the mapping
			// back.
			sbNewXML.Append("<XMLCoord TemplateId=\"" + templateID.ToString() + "\" />");

			for(int i = 0; i < dr.Length; i++)
			{
				// A checked row with no DBOX column chosen produces nothing, because its element
				// name would be empty.
				if(dr[i]["dboxcolumn"].ToString() == String.Empty) continue;
				sbNewXML.Append("<" + dr[i]["dboxcolumn"].ToString() + ">");
				sbNewXML.Append("<attribute>" + dr[i]["attribute"].ToString() + "</attribute>");
				sbNewXML.Append("<CoordInit>" + dr[i]["coordinit"].ToString() + "</CoordInit>");
				sbNewXML.Append("<CoordEnd>" + dr[i]["coordend"].ToString() + "</CoordEnd>");
				// Only the row whose attribute equals the identifier field is marked
				// identify=true.
				if(dr[i]["attribute"].ToString() == fieldname)
				{
					sbNewXML.Append("<identify>true</identify>");
				}
				else
				{
					sbNewXML.Append("<identify>false</identify>");
				}

				sbNewXML.Append("</" + dr[i]["dboxcolumn"].ToString() + ">");
			}

			// The identifier field is always appended as its own element with empty coordinates,
			// even when a checked row already exported it.
			sbNewXML.Append("<" + fieldname + ">");
			sbNewXML.Append("<attribute>" + fieldname + "</attribute>");
			sbNewXML.Append("<CoordInit></CoordInit>");
			sbNewXML.Append("<CoordEnd></CoordEnd>");
			sbNewXML.Append("<identify>true</identify>");
			sbNewXML.Append("</" + fieldname + ">");

			sbNewXML.Append("</NewDataSet>");

			// The result is kept in XmlMapper; callers read it through the property after the form
			// closes.
			_XmlMapper = sbNewXML.ToString();

			lblResult.Text = "true";
			lblField.Text = this.txtField.Text;
			
			this.Close();
			this.Dispose();
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// txtField is disabled, so its text can only come from BindGrid's clientfield lookup.
			if(this.txtField.Text.Length > 0)
			{
				this.finalizaMapper();
			}
			else
			{
				MessageBox.Show("Erro Encontrado:\n- Informe o nome do Campo Identificador");
				this.txtField.Focus();
			}
		}

		#endregion
	}
}
