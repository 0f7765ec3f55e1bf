using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace JalvaTec.Mapper
{
    /// <summary>
    /// Realiza a seleção do agrupamento do arquivo selecionado
    /// </summary>
    public partial class frmGroup : Form
    {

        #region Properts

        /// <summary>
        /// Recebe a lista completa de agrupamento do formulário selecionado
        /// </summary>
        public List<Match> ListMatch
        {
            get { return _ListMatch; }
            set { _ListMatch = value; }
        }

        /// <summary>
        /// Retorna o agrupamento do Formulário selecionado
        /// </summary>
        public string GroupSelected
        {
            get { return _GroupSelected; }
            set { _GroupSelected = value; }
        }

        #endregion

        private List<Match> _ListMatch = new List<Match>();
        private string _GroupSelected = string.Empty;

        /// <summary>
        /// Construtor Padrão
        /// </summary>
        public frmGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Inicializa dados da tela
        /// </summary>
        private void frmGroup_Load(object sender, EventArgs e)
        {
            this.cbGroup.Items.Clear();
            this.cbGroup.Items.Add("Selecione...");

            // Each match must have the groups "TagInicial" and "Texto". Combo item i+1 shows match
            // i, because item 0 is the placeholder.
            foreach (Match m in _ListMatch)
            {
                this.cbGroup.Items.Add(m.Groups["TagInicial"].Value);
            }

            this.cbGroup.SelectedIndex = 0;
        }

        /// <summary>
        /// Salva o agrupamento selecionado e fecha a tela
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Index 0 is the "Selecione..." placeholder and is never accepted.
            if (this.cbGroup.SelectedIndex > 0)
            {
                string sSelecionado = this.cbGroup.SelectedItem.ToString();

                // Matches are found by their TagInicial text. Close does not stop the loop, so
                // when TagInicial values repeat, the last match's Texto wins.
                foreach (Match m in _ListMatch)
                {
                    if (m.Groups["TagInicial"].Value == sSelecionado)
                    {
                        _GroupSelected = m.Groups["Texto"].Value;
                        this.Close();
                    }
                }
            }
            else
            {
                MessageBox.Show("Selecione uma opção", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
