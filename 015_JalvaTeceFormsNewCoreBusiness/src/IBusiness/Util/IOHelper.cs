using System.Text;
using JalvaTec.Util;

namespace JalvaTec.eForms.New.Core.Util
{
    /// <summary>
    /// New Core name of JalvaTec.Util.uIO (file reads and folder creation); IOBusinessHelper (015) extends it.
    /// </summary>
    public class IOHelper
    {
        public static string ReadFile(string file, Encoding enc)
        {
            return uIO.ReadFile(file, enc);
        }

        public static string ReadSplFile(string file, Encoding enc)
        {
            return uIO.ReadSplFile(file, enc);
        }

        public static string VerifyAndCreateFolder(string path)
        {
            return uIO.VerifyAndCreateFolder(path);
        }
    }
}
