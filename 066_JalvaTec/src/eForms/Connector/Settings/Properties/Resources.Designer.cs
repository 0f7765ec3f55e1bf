namespace JalvaTec.eForms.Connector.Settings.Properties
{
    /// <summary>
    /// The console's images, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("JalvaTec.eForms.Connector.Settings.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap CargaFechada
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CargaFechada", resourceCulture); }
        }

        internal static System.Drawing.Bitmap CargaFracionada
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CargaFracionada", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Contact
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Contact", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Group
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Group", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Icone_Multimodal
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Icone_Multimodal", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Logo_TORRELIO
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Logo_TORRELIO", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Logo_TORRELIO2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Logo_TORRELIO2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Symbol_Configuration_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Symbol_Configuration_2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Symbol_Delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Symbol_Delete", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Symbol_Edit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Symbol_Edit", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Symbol_Information_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Symbol_Information_2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap User_5
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("User_5", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _5925_64x64
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_5925_64x64", resourceCulture); }
        }

        internal static System.Drawing.Bitmap alert_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("alert_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap authentication
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("authentication", resourceCulture); }
        }

        internal static System.Drawing.Bitmap checked_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("checked_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap dutoviário_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("dutoviário_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap exportCSV
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("exportCSV", resourceCulture); }
        }

        internal static System.Drawing.Bitmap gear21
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("gear21", resourceCulture); }
        }

        internal static System.Drawing.Bitmap help
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("help", resourceCulture); }
        }

        internal static System.Drawing.Bitmap if_Information_27854
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("if_Information_27854", resourceCulture); }
        }

        internal static System.Drawing.Bitmap if_mail2_send_11295
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("if_mail2_send_11295", resourceCulture); }
        }

        internal static System.Drawing.Bitmap modelo3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("modelo3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap view_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("view_icon", resourceCulture); }
        }

        internal static System.Drawing.Bitmap warning_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("warning_icon", resourceCulture); }
        }
    }
}
