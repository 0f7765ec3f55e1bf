/*
 * Edits the LogoVO it is given and returns that same object through Logo. Choosing an image reads
 * the file and tries to decode it into the preview. The bytes are stored only if decoding
 * succeeds. OK checks the name first and then the image, trims the name and closes with OK. Data
 * is written to the logo as soon as an image is chosen, but Name is written only on OK. A
 * cancelled dialog can therefore still have changed the caller's Data.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Logo;

namespace JalvaTec.Connector.Settings.Controls.Logos
{
    /// <summary>
    /// Adds a logo, or edits the one given: its name and the image file, shown as a preview. Logo
    /// holds it when the dialog closes with OK; the caller saves it.
    /// </summary>
    public class LogoDialog : Form
    {
        private readonly LogoVO _logo;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraButton btnImage;
        private PictureBox picLogo;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public LogoDialog() : this(new LogoVO())
        {
            // This runs after the chained constructor, so it replaces the title "Logotipo" set in
            // InitializeComponent.
            Text = "Adicionar logotipo";
        }

        public LogoDialog(LogoVO logo)
        {
            InitializeComponent();
            // A null argument is replaced with a new LogoVO, so Logo and the code below never see
            // null.
            _logo = logo ?? new LogoVO();
            txtName.Text = _logo.Name;
            ShowImage(_logo.Data);
        }

        public LogoVO Logo
        {
            get { return _logo; }
        }

        private void ShowImage(byte[] data)
        {
            // The preview is cleared first, so null or empty data leaves it blank instead of
            // showing an older image.
            picLogo.Image = null;
            if (data == null || data.Length == 0)
                return;
            using (var stream = new MemoryStream(data))
            {
                // Copying into a new Bitmap keeps the preview usable after the stream is disposed,
                // because GDI+ images need their source stream to stay open. Image.FromStream
                // throws ArgumentException for data that is not an image, and btnImage_Click
                // catches it.
                picLogo.Image = new Bitmap(Image.FromStream(stream));
            }
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            using (var fileDialog = new OpenFileDialog { Filter = "Imagens (*.bmp;*.jpg;*.jpeg;*.png;*.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif" })
            {
                if (fileDialog.ShowDialog(this) != DialogResult.OK)
                    return;

                byte[] data = File.ReadAllBytes(fileDialog.FileName);
                try
                {
                    ShowImage(data);
                }
                catch (ArgumentException)
                {
                    ConnectorMain.Instance.ShowMessage("O arquivo selecionado não é uma imagem.", MessageEnum.Error);
                    return;
                }
                // Reached only after a successful decode, so Data never holds bytes that failed to
                // load as an image.
                _logo.Data = data;
                if (string.IsNullOrWhiteSpace(txtName.Text))
                    txtName.Text = Path.GetFileNameWithoutExtension(fileDialog.FileName);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome do logotipo.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            if (_logo.Data == null || _logo.Data.Length == 0)
            {
                ConnectorMain.Instance.ShowMessage("Selecione a imagem do logotipo.", MessageEnum.Error);
                btnImage.Focus();
                return;
            }

            _logo.Name = txtName.Text.Trim();
            // Clears any error left in the message bar by an earlier failed attempt.
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(70, 12), Size = new Size(250, 21), TabIndex = 0 };
            btnImage = new UltraButton { Name = "btnImage", Text = "Imagem...", Location = new Point(326, 11), Size = new Size(75, 23), TabIndex = 1 };
            picLogo = new PictureBox { Name = "picLogo", Location = new Point(12, 45), Size = new Size(389, 180), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(245, 237), Size = new Size(75, 23), TabIndex = 2 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(326, 237), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btnImage.Click += btnImage_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, btnImage, picLogo, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(414, 272);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Logotipo";
        }
    }
}
