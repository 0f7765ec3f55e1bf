namespace JalvaTec.eForms.Mapper.Properties
{
    /// <summary>
    /// The mapper's XML templates and images, read from Resources.resx.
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
                    resourceMan = new System.Resources.ResourceManager("JalvaTec.eForms.Mapper.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string XMLTemplateTop
        {
            get { return ResourceManager.GetString("XMLTemplateTop", resourceCulture); }
        }

        internal static string XMLCoord
        {
            get { return ResourceManager.GetString("XMLCoord", resourceCulture); }
        }

        internal static string XMLMapper
        {
            get { return ResourceManager.GetString("XMLMapper", resourceCulture); }
        }

        internal static string XMLDataType
        {
            get { return ResourceManager.GetString("XMLDataType", resourceCulture); }
        }

        internal static System.Drawing.Bitmap My_Documents
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("My_Documents", resourceCulture); }
        }

        internal static System.Drawing.Bitmap REAL_OSX_SYSTEM_PRINTERS
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("REAL_OSX_SYSTEM_PRINTERS", resourceCulture); }
        }
    }
}
