/*
 * Reads the form field names of a PDF and lets the user set a type, special type and length for
 * each before saving them as template XML. The constructor loads special types, reads the PDF
 * fields, splits them through DocumentField into a general grid and an item grid, and styles both
 * grids with combos loaded from XML files beside the executable. Grid handlers fill default
 * lengths, check typed lengths and open DialogSpecialType for automatic special types. On save,
 * the user picks a client field, both grid tables are merged into a data set shaped by an XSD, and
 * XMLMapper turns it into the string exposed by Xml. An empty result closes the dialog with
 * Cancel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using iTextSharp.text.pdf;
using inPactum.WindowsForms.Controls.DataGrid.WinDataGrid;
using JalvaTec.Connector.Settings.Controls.Job;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public class PDFMapperDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Table 2 of XMLDataSpecialType.xml. Its first-column values name the columns of
        /// dsSpecialAttribute, and it is passed to DialogSpecialType.
        /// </summary>
        private DataTable dtDataSpecialTypeAut;
        /// <summary>
        /// Holds one table "SpecialType" with a single empty row, shared by reference with every
        /// DialogSpecialType opened from the grids.
        /// </summary>
        private DataSet dsSpecialAttribute = new DataSet();
        /// <summary>
        /// Bases and count from DocumentField.GetVetorFields, used on save to expand repeated
        /// groups.
        /// </summary>
        private DataSet dsVetFields;

        private System.Windows.Forms.Button btnSave;

        /// <summary>
        /// Attribute chosen in DialogFieldClient; the field row with this attribute gets
        /// clientfield true in the output.
        /// </summary>
        string strClientField = "";

        public string PdfPath;
        protected System.Data.DataSet dsXMLDataType = new DataSet();
        /// <summary>
        /// Whole XMLDataType.xml data set, set by GetXMLDataType. Its table 1 supplies the name,
        /// lenght and separator values the grid handlers read, so those handlers rely on BindGrid
        /// having run.
        /// </summary>
        protected System.Data.DataSet dsDataTypeGlobal;
        /// <summary>
        /// Grid data sources captured on save; CreateDataToDataSet renames both to "registro".
        /// </summary>
        protected System.Data.DataTable dtItens;
        protected System.Data.DataTable dtGeral;
        private string pathFile;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        public System.Windows.Forms.DataGrid dgGeral;
        private System.Windows.Forms.TabPage tabPage2;
        public System.Windows.Forms.DataGrid dgItens;
        
        private string _xml = string.Empty;
        /// <summary>
        /// SetDataSetSpecialAttribute builds the shared special-attribute set before the grids are
        /// styled. BindDataGrid then opens the PDF, so path must point to a readable PDF when the
        /// dialog is constructed.
        /// </summary>
        public PDFMapperDialog(string path)
        {
            InitializeComponent();
            pathFile = path;
            this.SetDataSetSpecialAttribute();
            this.BindDataGrid();
        }
        public string Xml
        {
            get { return _xml; }
            set { _xml = value; }
        }
        private void BindDataGrid()
        {
            // Séta da DataGrig Itens		
            DataTable dtPdfForm = new System.Data.DataTable();
            dtPdfForm = this.GetDsPdfForm().Tables[0];
            DataSet dsPdfForm = new DataSet();
            // The table is copied because it already belongs to the data set GetDsPdfForm built,
            // and a DataTable can belong to only one data set.
            dsPdfForm.Tables.Add(dtPdfForm.Copy());

            DocumentField generalAndRegister = new DocumentField();
            this.dsVetFields = generalAndRegister.GetVetorFields(dsPdfForm);
            // GetDataSetGeral must run before GetDataSetItens, because it adds the check column
            // that the item table clones.
            DataTable dataTable = generalAndRegister.GetDataSetGeral(dsPdfForm).Tables[0];
            // BindGrid uses the name "dtGeral" to decide whether to add the duplicate-check
            // column.
            dataTable.TableName = "dtGeral";
            DataTable dataTableItem = generalAndRegister.GetDataSetItens(dsPdfForm).Tables[0];
            dataTableItem.TableName = "dtItens";

            this.BindGrid(ref dataTable, ref dgGeral);
            this.BindGrid(ref dataTableItem, ref dgItens);
        }
        /// <summary>
        /// Columns are added in the order attribute, type, specialtype, lenght and, for the general
        /// grid only, check. The handlers address cells by position: 1 for type and 3 for length.
        /// Both XML files are reloaded on each call, and the first item of each list becomes the
        /// combo default, so each list needs at least one entry.
        /// </summary>
        private void BindGrid(ref DataTable dtTable, ref DataGrid dgResult)
        {
            WinDataGrid.ClearTableStyles(ref dgResult);
            DataGridTableStyle style = WinDataGrid.GetTableStyle(ref dtTable);
            WinDataGridTextBoxStyle columnNameStyle = new WinDataGridTextBoxStyle("attribute", 180, HorizontalAlignment.Left, true, "Atributo", "", "");
            WinDataGrid.AddColumn(ref style, columnNameStyle);

            // combobox tipo

            string[] comboType = this.GetXMLDataType();
            WinDataGridComboBoxStyle comboTypeStyle = new WinDataGridComboBoxStyle("type", 100, HorizontalAlignment.Center, "Tipo", comboType[0], comboType, ComboBoxStyle.DropDownList);
            comboTypeStyle.cgCombo.SelectedIndexChanged += new EventHandler(TypeChanged);
            WinDataGrid.AddColumn(ref style, comboTypeStyle);
            // combobox tipo de dados
            string[] comboSpecialType = this.GetXMLDataSpecialType();
            WinDataGridComboBoxStyle comboSpecialTypeStyle = new WinDataGridComboBoxStyle("specialtype", 100, HorizontalAlignment.Center, "Tipo de Dados", comboSpecialType[0], comboSpecialType, ComboBoxStyle.DropDownList);
            comboSpecialTypeStyle.cgCombo.SelectedIndexChanged += new EventHandler(SpecialChanged);
            WinDataGrid.AddColumn(ref style, comboSpecialTypeStyle);

            WinDataGridTextBoxStyle sizeStyle = new WinDataGridTextBoxStyle("lenght", 67, HorizontalAlignment.Center, false, "Tamanho", "", "N");
            (sizeStyle as DataGridTextBoxColumn).TextBox.Leave += new EventHandler(LeaveGrid);
            WinDataGrid.AddColumn(ref style, sizeStyle);

            if (dtTable.TableName == "dtGeral")
            {
                WinDataGridCheckBoxStyle checkBoxStyle = new WinDataGridCheckBoxStyle("check", 50, HorizontalAlignment.Center, false, "Duplicidade", "", false, true, false, "0");
                WinDataGrid.AddColumn(ref style, checkBoxStyle);
            }
            style.AlternatingBackColor = Color.LightGoldenrodYellow;
            Form form = (Form)this;
            WinDataGrid.SetGridStyle(ref dgResult, ref dtTable, ref style);
            WinDataGrid.DisableAddNew(ref dgResult, ref form);

        }
        /// <summary>
        /// Checks the length typed for a row when the cell editor loses focus; the parsed numbers
        /// are only checked, not stored. The type in column 1 selects a separator: with ",", "10,2"
        /// passes as 10 and 2, while "10,x" fails. With no separator, a one-character text, or no
        /// separator in the text, the whole text must be an integer. Any failure, including a type
        /// with no row in the table, shows an error and returns focus to the editor.
        /// </summary>
        private void LeaveGrid(object sender, EventArgs e)
        {
            TextBox text = (TextBox)sender;
            DataGrid dataGrid = (DataGrid)text.Parent;
            string strNewValue = text.Text;
            if (strNewValue.Length > 0)
            {
                int iRowSelected;
                string strFiltro = "";
                object clickedCell = null;
                DataTable dtSource = (DataTable)dataGrid.DataSource;
                iRowSelected = WinDataGrid.GetClickedCellAndRow(ref dtSource, ref dataGrid, ref strFiltro, ref clickedCell, false);


                try
                {
                    string strSeparator = dsDataTypeGlobal.Tables[1].Select("name='" + dataGrid[iRowSelected, 1].ToString() + "'")[0]["separator"].ToString();
                    if (strSeparator.Length > 0)
                    {
                        if (strNewValue.Length > 1)
                        {
                            if (strNewValue.IndexOf(strSeparator) > -1)
                            {
                                int parteInteira = int.Parse(strNewValue.Substring(0, strNewValue.IndexOf(strSeparator)));
                                int parteDecimal = int.Parse(strNewValue.Substring(strNewValue.IndexOf(strSeparator) + 1, strNewValue.Length - (strNewValue.IndexOf(strSeparator) + 1)));
                            }
                            else
                            {
                                int novoTamanhoNumerico = int.Parse(strNewValue);
                            }
                        }
                        else
                        {
                            int novoTamanhoNumerico = int.Parse(strNewValue);
                        }
                    }
                    else
                    {
                        int novoTamanhoNumerico = int.Parse(strNewValue);
                    }
                }
                catch
                {
                    MessageBox.Show("O tamanho informado é incorreto!");
                    text.Focus();
                    text.SelectAll();
                }
            }
            else
            {
                MessageBox.Show("O tamanho do campo é obrigatório!");
                text.Focus();
                text.SelectAll();
            }
        }
        /// <summary>
        /// Replaces the row's length with the default lenght of the newly selected type. The combo
        /// items come from the same table, so a matching row is expected.
        /// </summary>
        private void TypeChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            DataGrid dataGrid = (DataGrid)comboBox.Parent;
            string strSelectedType = (string)comboBox.SelectedItem;
            int iRowSelected;
            string strFiltro = "";
            object clickedCell = null;
            DataTable dtSource = (DataTable)dataGrid.DataSource;
            iRowSelected = WinDataGrid.GetClickedCellAndRow(ref dtSource, ref dataGrid, ref strFiltro, ref clickedCell, false);
            dataGrid[iRowSelected, 3] = dsDataTypeGlobal.Tables[1].Select("name='" + strSelectedType + "'")[0]["lenght"].ToString();
        }
        /// <summary>
        /// The return value of the clicked-row lookup is discarded here. Only the "AUTOMÁTICO"
        /// special type opens the modal DialogSpecialType, which receives the grid and the shared
        /// attribute set.
        /// </summary>
        private void SpecialChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            DataGrid dataGrid = (DataGrid)comboBox.Parent;
            string strSelectedType = (string)comboBox.SelectedItem;
            string strFiltro = "";
            object clickedCell = null;
            DataTable dtSource = (DataTable)dataGrid.DataSource;
            WinDataGrid.GetClickedCellAndRow(ref dtSource, ref dataGrid, ref strFiltro, ref clickedCell, false);

            if (strSelectedType == "AUTOMÁTICO")
            {
                DialogSpecialType dialogSpecial = new DialogSpecialType(ref dataGrid, ref dsSpecialAttribute, dtDataSpecialTypeAut);
                dialogSpecial.ShowDialog();
            }
        }

        /// <summary>
        /// Reads XMLDataType.xml from the Mapper\XMLDataType folder next to the executable, caches
        /// the whole data set in dsDataTypeGlobal, and returns the Name values of table 1. The file
        /// must yield at least two tables.
        /// </summary>
        private string[] GetXMLDataType()
        {
            string FilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Mapper\\XMLDataType\\XMLDataType.xml");
            XMLMapper xmlMapper = new XMLMapper();
            DataSet dsXmlDataType = new DataSet();
            dsXmlDataType = xmlMapper.GetData(FilePath);
            dsDataTypeGlobal = dsXmlDataType;
            string[] objectArray = new string[dsXmlDataType.Tables[1].Rows.Count];
            for (int i = 0; i < dsXmlDataType.Tables[1].Rows.Count; i++)
            {
                objectArray[i] = dsXmlDataType.Tables[1].Rows[i]["Name"].ToString();
            }
            return objectArray;
        }
        private string[] GetXMLDataSpecialType()
        {
            XMLMapper xmlMapper = new XMLMapper();
            DataSet dsXmlDataSpecialType = xmlMapper.GetData(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Mapper\\XMLDataType\\XMLDataSpecialType.xml"));
            string[] objectArray = new string[dsXmlDataSpecialType.Tables[1].Rows.Count];
            for (int i = 0; i < dsXmlDataSpecialType.Tables[1].Rows.Count; i++)
            {
                objectArray[i] = dsXmlDataSpecialType.Tables[1].Rows[i]["name"].ToString();
            }
            // Caches table 2 for SetDataSetSpecialAttribute and DialogSpecialType, so the
            // special-type file needs at least three tables.
            this.dtDataSpecialTypeAut = dsXmlDataSpecialType.Tables[2];
            return objectArray;
        }
        private void SetDataSetSpecialAttribute()
        {
            this.dsSpecialAttribute.Tables.Add("SpecialType");
            // Called for its side effect of loading dtDataSpecialTypeAut; the returned names are
            // not used.
            this.GetXMLDataSpecialType();
            for (int j = 0; j < dtDataSpecialTypeAut.Rows.Count; j++)
            {
                // Each first-column value becomes a column name, so the values must be distinct;
                // adding a duplicate column name fails.
                this.dsSpecialAttribute.Tables[0].Columns.Add(dtDataSpecialTypeAut.Rows[j][0].ToString());
            }
            DataRow row = this.dsSpecialAttribute.Tables[0].NewRow();
            this.dsSpecialAttribute.Tables[0].Rows.Add(row);
        }

        /// <summary>
        /// Builds one row per distinct AcroForm field name with the defaults OPCIONAL, TEXTO and
        /// length 30. Sorting puts duplicates next to each other, and comparing each name with the
        /// previous one drops them: b, a, b becomes a, b.
        /// </summary>
        private DataSet GetDsPdfForm()
        {
            DataSet dsPdfForm = new DataSet();
            dsPdfForm.Tables.Add("pdfform");
            dsPdfForm.Tables[0].Columns.Add("attribute");
            dsPdfForm.Tables[0].Columns.Add("specialtype");
            dsPdfForm.Tables[0].Columns.Add("type");
            dsPdfForm.Tables[0].Columns.Add("lenght");
            this.PdfPath = pathFile;
            PdfReader pdfTemplate = new PdfReader(PdfPath);
            ArrayList objList = new ArrayList();
            foreach (PRAcroForm.FieldInformation field in pdfTemplate.AcroForm.Fields)
            {
                objList.Add(field.Name);
            }
            objList.Sort();
            string strLast = null;
            foreach (string strName in objList)
            {
                if (!strName.Equals(strLast))
                {
                    DataRow row = dsPdfForm.Tables[0].NewRow();
                    row["attribute"] = strName;
                    row["specialtype"] = "OPCIONAL";
                    row["type"] = "TEXTO";
                    row["lenght"] = "30";
                    dsPdfForm.Tables[0].Rows.Add(row);
                }
                strLast = strName;
            }
            return dsPdfForm;
        }


        private string createXMLFiles(int intTemplateId, string strTemplateName)
        {
            DataSet dsXml = new DataSet();
            this.TransformData(ref dsXml, intTemplateId);
            XMLMapper xmlMapper = new XMLMapper();
            string xmlServer = xmlMapper.CreateXMLServer(dsXml);
            xmlServer = xmlMapper.InsertRegisterInXMLForm(dsXml, this.dsVetFields, xmlServer);
            return xmlServer;
        }
        /// <summary>
        /// Builds an "xmlconfig" data set with two tables. The template table gets one TemplateId
        /// row. The register table gets one row per row of dsXml table 1, using the attribute as
        /// friendly name, the string "true" for both visibility flags, and the row index as order.
        /// </summary>
        public DataSet createViewerConfig(DataSet dsXml, int intTemplateId)
        {
            DataSet mySet = new DataSet("xmlconfig");
            DataRow dr;
            DataTable dtTemplate = new DataTable("template");
            DataTable dtField = new DataTable("register");
            dtTemplate.Columns.Add("TemplateId", System.Type.GetType("System.Int32"));
            dtField.Columns.Add("attribute");
            dtField.Columns.Add("friendname");
            dtField.Columns.Add("visiblesearch");
            dtField.Columns.Add("visiblegrid");
            dtField.Columns.Add("order", System.Type.GetType("System.Int32"));
            mySet.Tables.Add(dtTemplate);
            mySet.Tables.Add(dtField);
            dr = mySet.Tables[0].NewRow();
            dr["TemplateId"] = intTemplateId;
            mySet.Tables[0].Rows.Add(dr);
            for (int i = 0; i < dsXml.Tables[1].Rows.Count; i++)
            {
                DataRow drXml = dsXml.Tables[1].Rows[i];
                dr = mySet.Tables[1].NewRow();
                dr["attribute"] = drXml["attribute"].ToString();
                dr["friendname"] = drXml["attribute"].ToString();
                dr["visiblesearch"] = "true";
                dr["visiblegrid"] = "true";
                dr["order"] = i;
                mySet.Tables[1].Rows.Add(dr);
            }
            return mySet;
        }
        private void TransformData(ref DataSet dsXML, int TemplateId)
        {
            // The schema defines the first table, whose column 0 receives the template id. The
            // register table is added after it, so the code expects the schema to yield one table
            // and register to sit at index 1.
            dsXML.ReadXmlSchema(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "Mapper\\Schema\\XMLTemplateTop.xsd"));
            DataRow myDr = dsXML.Tables[0].NewRow();
            myDr[0] = TemplateId;
            dsXML.Tables[0].Rows.Add(myDr);
            dsXML.Tables.Add(new DataTable("register"));
            this.CreateDataToDataSet(ref dsXML);
        }
        private void CreateDataToDataSet(ref DataSet dsXML)
        {
            DataSet dsGeral = new DataSet();
            DataSet dsRegister = new DataSet();
            // Both tables get the same name so that Merge appends the item rows into the general
            // table instead of adding a second table. This renames the grids' own data sources;
            // the copies keep those tables out of the new data sets.
            this.dtGeral.TableName = "registro";
            this.dtItens.TableName = "registro";
            dsGeral.Tables.Add(this.dtGeral.Copy());
            dsRegister.Tables.Add(this.dtItens.Copy());
            dsGeral.Merge(dsRegister);
            // The column order is fixed because InsertRegisterInXMLForm reads columns by index 0
            // to 5. Its repeated-group registers stop at index 4, leaving out servercheck.
            dsXML.Tables[1].Columns.Add("attribute");
            dsXML.Tables[1].Columns.Add("lenght");
            dsXML.Tables[1].Columns.Add("type");
            dsXML.Tables[1].Columns.Add("specialtype");
            dsXML.Tables[1].Columns.Add("clientfield");
            dsXML.Tables[1].Columns.Add("servercheck");
            DataRow myDr;
            foreach (DataRow dr in dsGeral.Tables[0].Rows)
            {
                myDr = dsXML.Tables[1].NewRow();
                myDr["attribute"] = dr["attribute"].ToString();
                myDr["type"] = dr["type"].ToString();
                myDr["specialtype"] = dr["specialtype"].ToString();
                myDr["lenght"] = dr["lenght"].ToString();
                // Item rows always carry false here, since GetDataSetItens sets check to false and
                // the item grid has no check column.
                myDr["servercheck"] = dr["check"];
                if (dr["attribute"].ToString() == strClientField)
                {
                    myDr["clientfield"] = true;
                }
                else
                {
                    myDr["clientfield"] = false;
                }
                dsXML.Tables[1].Rows.Add(myDr);
            }
        }
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // valida campo controlador de cliente
            DialogFieldClient dlgClient = new DialogFieldClient(ref dgGeral);
            dlgClient.ShowDialog();
            strClientField = dlgClient.clientField;

            // The grids' current tables are taken at save time, so the values edited in the grids
            // are what gets written.
            this.dtGeral = (DataTable)this.dgGeral.DataSource;
            this.dtItens = (DataTable)this.dgItens.DataSource;
            // Template id 0 and a new GUID name are passed. An empty string means XML generation
            // failed and the dialog closes with Cancel; otherwise it closes with OK and the result
            // stays in Xml.
            _xml = this.createXMLFiles(0, Guid.NewGuid().ToString());
            if (_xml != string.Empty)            
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFMapperDialog));
            this.btnSave = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dgGeral = new System.Windows.Forms.DataGrid();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dgItens = new System.Windows.Forms.DataGrid();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgGeral)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgItens)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(685, 459);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = "Gravar";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(772, 453);
            this.tabControl1.TabIndex = 27;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dgGeral);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(764, 427);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Dados Gerais";
            // 
            // dgGeral
            // 
            this.dgGeral.AllowSorting = false;
            this.dgGeral.CaptionText = "Atributos";
            this.dgGeral.DataMember = "";
            this.dgGeral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgGeral.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgGeral.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dgGeral.Location = new System.Drawing.Point(0, 0);
            this.dgGeral.Name = "dgGeral";
            this.dgGeral.ParentRowsVisible = false;
            this.dgGeral.RowHeadersVisible = false;
            this.dgGeral.Size = new System.Drawing.Size(764, 427);
            this.dgGeral.TabIndex = 17;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dgItens);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(764, 427);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Itens/Detalhes";
            // 
            // dgItens
            // 
            this.dgItens.AllowSorting = false;
            this.dgItens.CaptionText = "Atributos";
            this.dgItens.DataMember = "";
            this.dgItens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgItens.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgItens.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dgItens.Location = new System.Drawing.Point(0, 0);
            this.dgItens.Name = "dgItens";
            this.dgItens.ParentRowsVisible = false;
            this.dgItens.RowHeadersVisible = false;
            this.dgItens.Size = new System.Drawing.Size(764, 427);
            this.dgItens.TabIndex = 18;
            // 
            // PDFMapperDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 494);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PDFMapperDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mapeador de PDF";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgGeral)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgItens)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }



}
