namespace JalvaTec.Mapper
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Mapping Manager.
    /// </summary>
    public partial class frmMapper : Form
    {
        /// <summary>
        /// Quantidade de caracteres por linha.
        /// </summary>
        private static int numeroDeColunas;

        /// <summary>
        /// Path for printing to PDF, this file is the same form as must be processed.
        /// </summary>
        private string _PathTemp = string.Empty;

        /// <summary>
        /// Printer that will be used for printing to PDF file.
        /// </summary>
        private string _PrinterName = string.Empty;

        /// <summary>
        /// Template Source.
        /// </summary>
        private string _InputFilePath = string.Empty;

        /// <summary>
        /// Mapping structure.
        /// </summary>
        private string _XmlForm = string.Empty;

        /// <summary>
        /// Mapping source.
        /// </summary>
        private string _XmlMapper = string.Empty;

        /// <summary>
        /// Nome da cultura apropriada para processamento de datas e de caracteres.
        /// </summary>
        private string strCulture = "pt-BR";

        /// <summary>
        /// Objeto que contém todos os dados da estrutura da forma a ser mapeada.
        /// </summary>
        private DataSet dsXMLForm = new DataSet();

        /// <summary>
        /// Objeto para armazenar os dados dos objetos carregados na tela.
        /// </summary>
        private DataSet dsSearchObjects = new DataSet();

        private bool showFormClosing = true;

        /// <summary>
        /// Nome do arquivo a ser mapeado.
        /// </summary>
        public string FilePath = string.Empty;

        /// <summary>
        /// Atributo nome do campo identificador, este atributo é lido do XMLForm.
        /// </summary>
        private string strIdentify;

        /// <summary>
        /// ID do Template do Form.
        /// </summary>
        private int intTemplateId;

        /// <summary>
        /// Name of TXT to mapping.
        /// </summary>
        private string strFileName;

        #region PROPERTIES

        /// <summary>
        /// Gets and sets Path for printing to PDF, this file is the same form as must be processed.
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
        /// Gets and sets Printer that will be used for printing to PDF file.
        /// </summary>
        public string PrinterName
        {
            get
            {
                return this._PrinterName;
            }

            set
            {
                this._PrinterName = value;
            }
        }

        /// <summary>
        /// Gets and sets Template Source.
        /// </summary>
        public string InputFilePath
        {
            get
            {
                return this._InputFilePath;
            }

            set
            {
                this._InputFilePath = value;
            }
        }

        /// <summary>
        /// Gets and sets Mapping structure.
        /// </summary>
        public string XmlForm
        {
            get
            {
                return this._XmlForm;
            }

            set
            {
                this._XmlForm = value;
            }
        }

        /// <summary>
        /// Gets and sets Mapping source.
        /// </summary>
        public string XmlMapper
        {
            get
            {
                return this._XmlMapper;
            }

            set
            {
                this._XmlMapper = value;
            }
        }

        #endregion PROPERTIES

        /// <summary>
        /// Initializes a new instance of the <see cref="frmMapper"/> class.
        /// </summary>
        public frmMapper()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Carrega o XML Data Type.
        /// </summary>
        /// <param name = "sender">Representa o objeto onde o evento foi gerado.</param>
        /// <param name = "e">Armazena os dados do evento.</param>
        private void Mapper_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this._XmlForm))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(new StringReader(this._XmlForm));
                int qtd = 0;
                foreach (DataRow row in ds.Tables[1].Rows)
                {
                    try
                    {
                        // The value is read as a 16-bit integer. If "lenght" is missing or not
                        // numeric, the error is ignored and qtd keeps the previous row's value, so
                        // the running maximum is not lowered.
                        qtd = Convert.ToInt16(row["lenght"].ToString());
                    }
                    catch (Exception)
                    {
                    }

                    // numeroDeColunas ends as the largest field length in the form structure.
                    // ReadFile uses it as the base for the padding width.
                    if (qtd > numeroDeColunas)
                    {
                        numeroDeColunas = qtd;
                    }
                }
            }

            // Dates and numbers are parsed from here on with the pt-BR culture. This applies to
            // both the formatting culture and the UI culture of the current thread.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(this.strCulture);
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(ci.Name);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(ci.Name);

            frmCapture frm = new frmCapture();
            frm.ShowDialog();
            // An empty PathFile means the capture dialog gave no file, so the mapper closes
            // without loading anything.
            if (frm.PathFile != string.Empty)
            {
                this.LoadFile(frm.PathFile);
                this.ShowForm();
                this._InputFilePath = frm.InputFilePath;
                this._PrinterName = frm.PrinterName;
                this.FilePath = frm.PathFile;
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Carrega o arquivo texto para a tela, caso ele possa ser particionado em porções distintas, abre a tela de seleção da parte desejada e depois carrega o resultado para a tela.
        /// </summary>
        /// <param name="sPath">Caminho do arquivo contendo o texto a ser mapeado.</param>
        private void LoadFile(string sPath)
        {
            // The file is read first, then split into blocks when it has [@...@] tags, and only
            // then given to the grid. ShowForm runs after this so the saved fields land over the
            // chosen text.
            string txtFile = ReadFile(sPath);
            // Singleline lets ".*?" run across line breaks, so a block can span many lines. The
            // lazy quantifiers stop each block at the next [@...@] tag. The closing tag is
            // consumed by the match, so the next match starts after it.
            Regex r = new Regex("(?<TagInicial>\\[@.*?@])(?<Texto>.*?)(?<TagFinal>\\[@.*?@])", RegexOptions.Multiline | RegexOptions.Singleline);
            MatchCollection m = r.Matches(txtFile);
            if (m.Count > 0)
            {
                List<Match> listMatch = new List<Match>();
                ArrayList control = new ArrayList();
                foreach (Match mt in m)
                {
                    string tag = mt.Groups["TagInicial"].Value;
                    // Only the first block for each distinct opening tag is offered for selection.
                    // Later blocks with the same tag are dropped.
                    if (!control.Contains(tag))
                    {
                        listMatch.Add(mt);
                        control.Add(tag);
                    }
                }

                frmGroup frmGroup = new frmGroup();
                frmGroup.ListMatch = listMatch;
                frmGroup.ShowDialog();
                this.pnlGrid.FileText = frmGroup.GroupSelected;
            }
            else
            {
                this.pnlGrid.FileText = txtFile;
            }
        }

        /// <summary>
        /// Faz a leitura do conteúdo do arquivo, salvando o seu conteúdo em variável de sListBoxConfig.
        /// </summary>
        /// <param name = "file">Nome e path do arquivo de parâmetros.</param>
        /// <returns>String contendo o conteúdo do arquivo.</returns>
        public static string ReadFile(string file)
        {
            string line = string.Empty;

            // correção devido a possibilidade de algumas linhas ter quantidade de caracteres inferior a quantidade de colunas a serem apresentadas.
            int larguraLinha = numeroDeColunas + numeroDeColunas;

            // Code page 28591 is ISO-8859-1, a one-byte-per-character encoding, so each byte of
            // the print file becomes exactly one column. Each line is padded with spaces to
            // twice numeroDeColunas, so a short line still has cells to drop fields on. For example,
            // with a width of 160, a 70-character line gets 90 spaces.
            string xFile = string.Empty;
            using (StreamReader reader = new StreamReader(file, Encoding.GetEncoding(28591)))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    for (int x = line.Length; x < larguraLinha; x++)
                    {
                        line += " ";
                    }

                    // Lines are always joined with "\n", whatever line ending the source file
                    // used, so the grid text has one separator character per line.
                    xFile += line.ToString() + "\n";
                }
            }
            return xFile;
        }

        /// <summary>
        /// Exibe a tela conforme a estrutura do XMLForm passado por parâmetro.
        /// </summary>
        private void ShowForm()
        {
            try
            {
                if (this._XmlMapper != string.Empty)
                {
                    this.WriteToolBox();
                    this.ShowMapper();
                }
                else
                {
                    this.WriteToolBox();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("XML Inconsistente!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Escreve itens na ToolBox para cada Objeto lido do XML Form.
        /// </summary>
        /// <returns>True, caso exista um cabeçalho, false caso contrário.</returns>
        private bool WriteToolBox()
        {
            // The form structure is read on a worker thread while this loop pumps window messages,
            // so the UI keeps repainting. The loop returns only when the thread ends.
            Thread processThread = new Thread(new ThreadStart(this.getXML));
            processThread.Start();
            while (processThread.IsAlive)
            {
                Application.DoEvents();
            }

            // getXML ignores read errors. If the structure could not be read, the table lookups
            // below throw. ShowForm catches that and shows "XML Inconsistente!".
            if (this.dsXMLForm.Tables[0].Rows.Count > 0)
            {
                // Get TemplateId from Field TemplateId of the first row of XMLForm.
                this.intTemplateId = int.Parse(this.dsXMLForm.Tables[0].Rows[0][1].ToString());

                // Get the Name Of Field Of Identify.
                this.strIdentify = this.dsXMLForm.Tables[1].Select("clientfield = True")[0]["attribute"].ToString();
            }

            this.CreateBoxComponents();
            return this.createBoxProducts();
        }

        /// <summary>
        /// Thread method.
        /// </summary>
        private void getXML()
        {
            try
            {
                Stream sXML = new MemoryStream(Encoding.GetEncoding("ISO-8859-1").GetBytes(this._XmlForm));
                this.dsXMLForm.ReadXml(sXML);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escreve os objetos do tipo header.
        /// </summary>
        /// <returns>True se foi um escrito os objetos com sucesso, false caso contrário.</returns>
        private bool CreateBoxComponents()
        {
            if (this.dsXMLForm.Tables[1].Rows.Count > 0)
            {
                Item btnMemory = null;
                for (int x = 0; x < this.dsXMLForm.Tables[1].Rows.Count; x++)
                {
                    // Attributes with a "." belong to the product vector and are built by
                    // createBoxProducts. Fields whose special type is "automático" get no button.
                    if (this.dsXMLForm.Tables[1].Rows[x]["attribute"].ToString().IndexOf(".") < 0 && this.dsXMLForm.Tables[1].Rows[x]["specialtype"].ToString().ToLower() != "automático")
                    {
                        DataRow rowtmp = this.dsXMLForm.Tables[1].Rows[x];
                        btnMemory = this.CreateButton("components", rowtmp["attribute"].ToString().Replace(" ", "_"), rowtmp["attribute"].ToString(), rowtmp["type"].ToString(), rowtmp["specialtype"].ToString(), 0, btnMemory, rowtmp["lenght"].ToString());
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Escreve um objeto por tipo do registro contido no vetor de produtos.
        /// </summary>
        /// <returns>True se foi um escrito os objetos com sucesso, false caso contrário.</returns>
        private bool createBoxProducts()
        {
            try
            {
                // Cria dataset para montar vetor de produtos.
                DataSet dsProducts = new DataSet();

                // Cria Data Table para dados dos Fields do produto.
                dsProducts.Tables.Add("VetorFields");

                // Cria Data Table para dados do Numero de Objetos.
                dsProducts.Tables.Add("VetorCount");
                dsProducts.Tables[0].Columns.Add("attribute");
                dsProducts.Tables[1].Columns.Add("count");

                Item btnMemory = null;
                int intCountIndex = 0;

                // montando Fields de produto.
                for (int x = 0; x < this.dsXMLForm.Tables[1].Rows.Count; x++)
                {
                    // Only the first element of the vector (attribute containing ".0") is used.
                    // Replacing ".0" with "." gives the prefix shared by all its elements. For
                    // example, "Item.0" becomes "Item.".
                    if (this.dsXMLForm.Tables[1].Rows[x]["attribute"].ToString().IndexOf(".0") >= 0)
                    {
                        DataRow row = dsProducts.Tables[0].NewRow();
                        row[0] = this.dsXMLForm.Tables[1].Rows[x]["attribute"].ToString().Replace(".0", ".");
                        dsProducts.Tables[0].Rows.Add(row);
                    }
                }

                // contando campos do 1º registro do vetor de produto
                try
                {
                    // If no product field exists, Rows[0] throws and is ignored, so the count
                    // stays 0.
                    try
                    {
                        for (int x = 0; x < this.dsXMLForm.Tables[1].Rows.Count; x++)
                        {
                            // Every dotted attribute that contains the first prefix is counted.
                            // For example, Item.0, Item.1 and Item.2 give a count of 3.
                            if (this.dsXMLForm.Tables[1].Rows[x]["attribute"].ToString().IndexOf(".") >= 0 && this.dsXMLForm.Tables[1].Rows[x]["attribute"].ToString().IndexOf(dsProducts.Tables[0].Rows[0][0].ToString()) >= 0)
                            {
                                intCountIndex++;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // The finally block always adds the count row, even when counting failed. The
                    // button loop below reads Rows[0] of this table and needs it to exist.
                    DataRow row1 = dsProducts.Tables[1].NewRow();
                    row1[0] = intCountIndex.ToString();
                    dsProducts.Tables[1].Rows.Add(row1);
                }

                // Criando botões dos campos de produto.
                for (int x = 0; x < this.dsXMLForm.Tables[1].Rows.Count; x++)
                {
                    if (this.dsXMLForm.Tables[1].Rows[x]["attribute"].ToString().IndexOf(".0") >= 0)
                    {
                        DataRow row = this.dsXMLForm.Tables[1].Rows[x];
                        // The button name drops ".0" and uses underscores for spaces. ShowMapper
                        // adds ".0" back when the button is placed on the grid.
                        btnMemory = this.CreateButton("products", row["attribute"].ToString().Replace(" ", "_").Replace(".0", ""), row["attribute"].ToString().Replace(".0", ""), row["type"].ToString(), row["specialtype"].ToString(), int.Parse(dsProducts.Tables[1].Rows[0][0].ToString()), btnMemory, row["lenght"].ToString());
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Atualizar valores
        /// </summary>
        /// <param name="e">evento</param>
        private void pnlGrid_GetValues(ButtonPosition e)
        {
            this.lblPosition.Text = "LIN/COL: (" + e.Line.ToString() + "," + e.Column.ToString() + ")  -  TAM: " + e.Lenght.ToString() + "  -  TEXTO: " + e.Value;
        }

        /// <summary>
        /// Captura texto do arquivo TXT, mas não está implementado conforme necessidade
        /// </summary>
        /// <param name="strLine">linha</param>
        /// <param name="strColumn">coluna</param>
        /// <param name="strLenght">tamanaho</param>
        /// <returns>string</returns>
        public string GetTextTXT(string strLine, string strColumn, string strLenght)
        {
            string line = string.Empty;
            try
            {
                // Abre o arquivo texto para fazer a leitura.
                StreamReader sr = new StreamReader(this.FilePath);

                int intLine = 0;

                // Passa pelo Arquivo enquanto o peek for diferente de <0
                while (sr.Peek() >= 0)
                {
                    // Passa o texto do respectivo Índice para a respectiva Label
                    string strText = sr.ReadLine();
                    // Lines are counted from 0 and compared as text with strLine.
                    if (intLine.ToString() == strLine.ToString())
                    {
                        // Substring throws when the column plus the length goes past the end of
                        // the line. The catch then returns an empty string.
                        line = strText.Substring(int.Parse(strColumn), int.Parse(strLenght));
                    }

                    // Pula para próxima linha.
                    intLine += 1;
                }

                // fecha o arquivo de leitura.
                sr.Close();
            }
            catch
            {
            }

            return line;
        }

        /// <summary>
        /// Cria o botão na área de trabalho..
        /// </summary>
        /// <param name="strLocal">informa se deverá ser criado um campo de componente ou de um produto, os valores são components/products.</param>
        /// <param name="strName">nome atribuído ao botão.</param>
        /// <param name="strText">texto do botão.</param>
        /// <param name="strDataType">Tipo de dado</param>
        /// <param name="strSpecialType">Atributo especial do campo.</param>
        /// <param name="intCount">número de campos começando por 0 de acordo com o campo selecionado.</param>
        /// <param name="btnTop">Objeto para informar à qual botão colocará ao lado e abaixo do botão que está sendo criado.</param>
        /// <param name="strLenght">Tamanho do campo.</param>
        /// <returns>Retorna o objeto que foi adicionado ao form.</returns>
        private Item CreateButton(string strLocal, string strName, string strText, string strDataType, string strSpecialType, int intCount, Item btnTop, string strLenght)
        {
            try
            {
                Item btnCreate = new Item();
                btnCreate.Text = strText;
                btnCreate.Name = strName;
                btnCreate.DataType = strDataType;
                btnCreate.SpecialType = strSpecialType;
                btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnCreate.strLenght = strLenght;
                // Each new button sits 5 px below the previous one in the same column. The first
                // one starts at (5, 4).
                if (btnTop != null)
                {
                    btnCreate.Top = btnTop.Bottom + 5;
                    btnCreate.Left = btnTop.Left;
                }
                else
                {
                    btnCreate.Top = 4;
                    btnCreate.Left = 5;
                }

                // The initial top, left and length are kept as "top;left;length" in this property.
                btnCreate.AccessibleDefaultActionDescription = btnCreate.Top.ToString() + ";" + btnCreate.Left.ToString() + ";" + strLenght;
                if (strLocal == "components")
                {
                    btnCreate.tPage = this.tGeral;
                    this.tGeral.Controls.AddRange(new Control[] { btnCreate });
                }
                else
                {
                    btnCreate.Detail = true;
                    btnCreate.countDetail = intCount;
                    btnCreate.tPage = this.tItens;
                    this.tItens.Controls.AddRange(new Control[] { btnCreate });
                }

                btnCreate.SetDefaultPosition(btnCreate.Left, btnCreate.Top);
                return btnCreate;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Obtém os dados de todos os itens que se encontram na Área de Trabalho.
        /// </summary>
        /// <returns>Retorna o dados para serem salvos em XML.</returns>
        private DataSet SearchObjects()
        {
            int intLine = 0;
            int intColumn = 0;
            int intLenght = 0;
            try
            {
                Stream sCoordXML = new MemoryStream(Encoding.Default.GetBytes(JalvaTec.eForms.Mapper.Properties.Resources.XMLTemplateTop));
                Stream sStructXML = new MemoryStream(Encoding.Default.GetBytes(JalvaTec.eForms.Mapper.Properties.Resources.XMLCoord));
                DataSet ds = new DataSet();

                ds.ReadXmlSchema(sCoordXML);
                ds.ReadXmlSchema(sStructXML);
                ds.Tables[1].Columns.Add("datatype");
                ds.Tables[1].Columns.Add("automatico");

                DataRow drValue = ds.Tables[0].NewRow();
                drValue["TemplateId"] = this.intTemplateId.ToString();
                ds.Tables[0].Rows.Add(drValue);

                foreach (Control pControl in this.pnlGrid.Controls[0].Controls)
                {
                    if (pControl is Item)
                    {
                        // One grid cell is 13 px wide and 15 px high. Integer division truncates,
                        // so Top 45, Left 130 and Width 260 map to line 3, column 10, length 20.
                        intLine = pControl.Top / 15;
                        intColumn = pControl.Left / 13;
                        intLenght = pControl.Width / 13;

                        drValue = ds.Tables[1].NewRow();
                        drValue["attribute"] = pControl.Name;
                        drValue["line"] = intLine.ToString();
                        drValue["column"] = intColumn.ToString();
                        drValue["lenght"] = intLenght.ToString();
                        drValue["datatype"] = ((Item)pControl).DataType;
                        drValue["automatico"] = ((Item)pControl).countDetail.ToString();
                        ds.Tables[1].Rows.Add(drValue);
                    }
                }

                // The rows are sorted from a copy. The rows Select returns belong to dsOriginal,
                // so clearing ds below does not lose them.
                DataSet dsOriginal = ds.Copy();

                // Reclassifica todos os campos de acordo com sua posição do campo no modelo, primeiro pelo número da linha, depois pelo campo.
                DataRow[] drData = dsOriginal.Tables[1].Select(string.Empty, "line, column");

                // Limpa todas as linhas do ds original
                ds.Tables[1].Rows.Clear();
                for (int i = 0; i < drData.Length; i++)
                {
                    // Copia dados para o dsCoordXML, com os dados reclassificados.
                    DataRow drCoord = ds.Tables[1].NewRow();
                    drCoord["attribute"] = drData[i]["attribute"];
                    drCoord["line"] = drData[i]["line"];
                    drCoord["column"] = drData[i]["column"];
                    drCoord["lenght"] = drData[i]["lenght"];
                    drCoord["datatype"] = drData[i]["datatype"];
                    drCoord["automatico"] = drData[i]["automatico"];
                    ds.Tables[1].Rows.Add(drCoord);
                }

                dsOriginal.Dispose();
                drData = null;
                return ds;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Mostra todos os campos do XML Mapper, se o objeto for encontrado é criado novamente na área de trabalho.
        /// </summary>
        public void ShowMapper()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(this._XmlMapper));

            // Saved entries are matched to toolbox buttons by text, using column 0 of each
            // coordinate row.
            for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
            {
                foreach (Control c in this.tGeral.Controls)
                {
                    if (c is Item && c.Text == ds.Tables[1].Rows[i][0].ToString())
                    {
                        DataRow row = ds.Tables[1].Rows[i];
                        ((Item)c).Actived = true;
                        // Moving the button onto the grid removes it from tGeral. Only fields that
                        // stay in the toolbox are still seen there by ValidatePanel.
                        c.Parent = this.pnlGrid.Controls[0];
                        // These multiply by the same 13 x 15 px cell size that SearchObjects
                        // divides by, so saved positions come back on the same cells.
                        c.Width = int.Parse(row["lenght"].ToString()) * 13;
                        c.Left = int.Parse(row["column"].ToString()) * 13;
                        c.Top = int.Parse(row["line"].ToString()) * 15;
                        ContextMenu mn = new ContextMenu();
                        mn.MenuItems.Add(0, new MenuItem("Remover", new EventHandler(this.pnlGrid.mnuRemover)));
                        c.ContextMenu = mn;
                    }
                }

                foreach (Control c in this.tItens.Controls)
                {
                    if (c is Item && c.Text == ds.Tables[1].Rows[i][0].ToString().Replace(".0", string.Empty))
                    {
                        int intCount;
                        int intTop;

                        DataRow row = ds.Tables[1].Rows[i];
                        // ".0" is restored because the toolbox button was created without it.
                        c.Name = c.Name + ".0";
                        c.Parent = this.pnlGrid.Controls[0];
                        c.Width = int.Parse(row["lenght"].ToString()) * 13;
                        c.Left = int.Parse(row["column"].ToString()) * 13;
                        c.Top = int.Parse(row["line"].ToString()) * 15;
                        ContextMenu mn = new ContextMenu();
                        mn.MenuItems.Add(0, new MenuItem("Remover todos", new EventHandler(this.pnlGrid.mnuRemoverVetor)));
                        c.ContextMenu = mn;

                        // intCount is the number of saved elements sharing the prefix. Element 0
                        // is this button, and elements 1 to intCount-1 are new buttons, each one
                        // grid line (15 px) below the previous one.
                        intCount = ds.Tables[1].Select("attribute LIKE '" + ds.Tables[1].Rows[i][0].ToString().Replace(".0", ".") + "*'").Length;
                        Item foco = (Item)c;
                        foco.countDetailActual = intCount;
                        intTop = foco.Top + 15;
                        for (int intPos = 1; intPos < intCount; intPos++)
                        {
                            Item btn = new Item();
                            btn.Text = c.Text;
                            btn.Name = c.Name.Replace(".0", string.Empty) + "." + intPos.ToString();
                            btn.Parent = this.pnlGrid.Controls[0];
                            btn.Detail = true;
                            btn.DataType = foco.DataType;
                            btn.SpecialType = foco.SpecialType;
                            btn.strLenght = foco.strLenght;
                            btn.Left = foco.Left;
                            btn.Top = intTop;
                            btn.Width = foco.Width;
                            intTop = btn.Top + 15;
                        }

                        foco.Actived = true;
                    }
                }
            }
        }

        /// <summary>
        /// Valida se na área de trabalho estão os campos de preenchimento obrigatório.
        /// </summary>
        /// <returns>Retorna true, caso os campos obrigatórios estejam presentes, false caso contrário.</returns>
        private bool ValidatePanel()
        {
            // Declara variável para validação de obrigatoriedade
            bool bValidation = true;

            // Declara variável para validação de tipos de dados contidos nos campos.
            bool bValidationField = false;

            // Declara variável string para atribuir valores à caixa de aviso.
            string strText = "";
            DataSet dsXMLDataType = this.GetDataSetXMLDataType();

            this.dsSearchObjects = this.SearchObjects();

            Mask vm = new Mask();

            foreach (Control c in this.tGeral.Controls)
            {
                if (c is Item)
                {
                    // Any field still in the toolbox has not been placed. If it is marked
                    // "obrigatório", or it is the identifier field, the map cannot be saved.
                    if (((Item)c).SpecialType.ToLower() == "obrigatório")
                    {
                        bValidation = false;
                        strText += "\nCampo: " + ((Item)c).Text + " OBRIGATÓRIO";
                    }

                    if (((Item)c).Text == this.strIdentify)
                    {
                        bValidation = false;
                        strText += "\nCampo identificador obrigatório: " + this.strIdentify;
                    }
                }
            }

            foreach (Control c in this.tItens.Controls)
            {
                if (c is Item)
                {
                    if (((Item)c).SpecialType.ToLower() == "obrigatório")
                    {
                        bValidation = false;
                        strText += "\nCampo: " + ((Item)c).Text + " OBRIGATÓRIO";
                    }
                }
            }

            if (!bValidation)
            {
                MessageBox.Show(strText, "JalvaTec – Atenção", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // The message and the result are reset before the data-type pass. Missing-field errors
            // have already returned at this point.
            strText = string.Empty;

            bValidation = true;

            // Verifica os campos de produtos ordenados por linha e coluna.
            for (int i = 0; i < this.dsSearchObjects.Tables[1].Rows.Count; i++)
            {
                DataRow row = this.dsSearchObjects.Tables[1].Rows[i];
                // Vector fields ("automatico" above 0) are only checked when their cell in the
                // text is not blank. General fields are always checked.
                if (int.Parse(row["automatico"].ToString()) <= 0 || this.GetTextTXT(row["line"].ToString(), row["column"].ToString(), row["lenght"].ToString()).Trim().Length != 0)
                {
                    string intIDType = this.GetIDFromDataType(dsXMLDataType, row["datatype"].ToString());
                    // Every mask registered for the field's data type is tried. If the type has no
                    // masks, the field is accepted as it is.
                    DataRow[] drType = dsXMLDataType.Tables[2].Select(dsXMLDataType.Tables[2].Columns[1].ColumnName.ToString() + " = '" + intIDType + "'");

                    if (drType.Length > 0)
                    {
                        bValidationField = false;
                        for (int j = 0; j < drType.Length; j++)
                        {
                            string strTypeValue = drType[j][0].ToString();
                            string strValueTemp = this.GetTextTXT(row["line"].ToString(), row["column"].ToString(), row["lenght"].ToString()).Trim();
                            // The field is valid if any one mask accepts the value, or if the
                            // value is empty.
                            if (vm.ValidateMask(strValueTemp.Trim(), strTypeValue))
                            {
                                bValidationField = true;
                            }
                            else if (strValueTemp.Length == 0)
                            {
                                bValidationField = true;
                            }
                        }

                        // Caso a variável bValidationField esteja como false, o campo é inválido.
                        if (!bValidationField)
                        {
                            bValidation = false;
                            strText += "\nCampo: " + row["attribute"].ToString() + " INVÁLIDO";
                        }
                    }
                }
            }

            if (strText.Length > 0)
            {
                MessageBox.Show(strText, "JalvaTec – Atenção", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return bValidation;
        }

        /// <summary>
        /// Escreve somente as coordenadas da área de trabalho para o XML Mapper.
        /// </summary>
        private void WriteData()
        {
            // Output rows keep the line and column order built by SearchObjects. Only the row for
            // the identifier field gets identify = "True".
            Stream sCoordXML = new MemoryStream(Encoding.GetEncoding("ISO-8859-1").GetBytes(JalvaTec.eForms.Mapper.Properties.Resources.XMLMapper));
            DataSet dsCoordXML = new DataSet();

            dsCoordXML.ReadXmlSchema(sCoordXML);
            DataRow drCoordXML = dsCoordXML.Tables[0].NewRow();
            drCoordXML["TemplateId"] = this.intTemplateId;
            dsCoordXML.Tables[0].Rows.Add(drCoordXML);

            for (int i = 0; i < this.dsSearchObjects.Tables[1].Rows.Count; i++)
            {
                DataRow drNewRow = this.dsSearchObjects.Tables[1].Rows[i];

                // Alimenta dataset para geração do XML Output
                drCoordXML = dsCoordXML.Tables[1].NewRow();
                drCoordXML["attribute"] = drNewRow["attribute"].ToString();
                drCoordXML["lenght"] = drNewRow["lenght"].ToString();
                drCoordXML["line"] = drNewRow["line"].ToString();
                drCoordXML["column"] = drNewRow["column"].ToString();
                drCoordXML["datatype"] = drNewRow["datatype"].ToString();
                if (drNewRow["attribute"].ToString() == this.strIdentify)
                {
                    drCoordXML["identify"] = "True";
                }

                dsCoordXML.Tables[1].Rows.Add(drCoordXML);
            }

            MemoryStream ms = new MemoryStream();
            dsCoordXML.WriteXml(ms);

            // WriteXml without an encoding writes UTF-8 to the stream, so the bytes are decoded as
            // UTF-8.
            this._XmlMapper = Encoding.UTF8.GetString(ms.ToArray(), 0, (int)ms.Length);
            // This flag is cleared before Close so FormClosing does not ask to confirm discarding
            // changes.
            this.showFormClosing = false;
            this.Close();
        }

        /// <summary>
        /// Obtém um dataset com os dados do validador de campos.
        /// </summary>
        /// <returns>Retorna um DataSet.</returns>
        private DataSet GetDataSetXMLDataType()
        {
            DataSet dsXMLDataType = new DataSet();

            // Busca o XML com os dados de validação para os campos no Mapper.
            Stream sDataTypeXML = new MemoryStream(Encoding.Default.GetBytes(JalvaTec.eForms.Mapper.Properties.Resources.XMLDataType));
            dsXMLDataType.ReadXml(sDataTypeXML);
            return dsXMLDataType;
        }

        /// <summary>
        /// Obtém o TypeId a partir do tipo de dado.
        /// </summary>
        /// <param name="dsXMLDataType">DataSet contendo os dados da validação</param>
        /// <param name="Name">Nome do tipo de dado que o campo tem que ser validado.</param>
        /// <returns>Retorna o ID identificador.</returns>
        private string GetIDFromDataType(DataSet dsXMLDataType, string Name)
        {
            // Indexing [0] throws if no data type has this name. The name is put inside quotes in
            // the filter unchanged.
            return dsXMLDataType.Tables[1].Select("name= '" + Name + "'")[0]["type_Id"].ToString();
        }

        /// <summary>
        /// Event procedures for this form
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Event Args</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (this.ValidatePanel())
            {
                this.WriteData();
                this.showFormClosing = false;
            }
        }

        /// <summary>
        /// Botão cancelar.
        /// </summary>
        /// <param name="sender">objeto</param>
        /// <param name="e">Event Args</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Confirma o encerramento da janela e dos seus processos.
        /// </summary>
        /// <param name="sender">Representa o objeto onde o evento foi gerado.</param>
        /// <param name="e">Armazena os dados do evento</param>
        private void frmMapper_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only when the dialog was not accepted, the toolbox has
            // controls, and no save has cleared the flag.
            if (this.DialogResult != DialogResult.OK && this.tGeral.Controls.Count > 0 && this.showFormClosing == true)
            {
                this.ConfirmFormClosing(e);
            }
        }

        /// <summary>
        /// Exibe a mensagem que confirma o encerramento da janela.
        /// </summary>
        /// <param name="evt">Argumento do evento</param>
        private void ConfirmFormClosing(FormClosingEventArgs evt)
        {
            if (this.ShowQuestion("Deseja realmente fechar esta janela sem salvar as alterações?") != DialogResult.Yes)
            {
                // Any answer other than Yes keeps the window open.
                evt.Cancel = true;
            }
        }

        /// <summary>
        /// Exibe uma mensagem com caixa de diálogo.
        /// </summary>
        /// <param name="message">Mensagem que será exibida.</param>
        /// <returns>Retorna a opção de resultado da mensagem do box.</returns>
        private DialogResult ShowQuestion(string message)
        {
            return MessageBox.Show(message, "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
