using System.Text;

using JalvaTec.eForms.Core;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Validation;
using JalvaTec.eFormsMessages;

using JalvaTec.Util.Log;

namespace JalvaTec.Services.Util
{
    public class FileManagement
    {
        /// <summary>
        /// Maps a job's configured text encoding. None shares the UTF8 branch, and any value not
        /// listed here returns null.
        /// </summary>
        public static Encoding getEncode(JobEncodeType encodeType)
        {
            Encoding e = null;

            switch (encodeType)
            {
                case JobEncodeType.Default:
                    // On .NET Framework this is the host's ANSI code page, so the bytes depend on
                    // the machine.
                    e = Encoding.Default;
                    break;
                case JobEncodeType.None:
                case JobEncodeType.UTF8:
                    e = Encoding.UTF8;
                    break;
                case JobEncodeType.Unicode:
                    e = Encoding.Unicode;
                    break;
            }

            return e;
        }
    }
}
