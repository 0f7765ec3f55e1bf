/*
 * Translates a job's encoding setting into a .NET Encoding, returning null for any setting the
 * switch does not list.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Util;
using System.Text;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class IOBusinessHelper : IOHelper
    {
        public static Encoding GetEncode(JobEncodeTypeEnum encodeType)
        {
            Encoding encode = null;
            switch (encodeType)
            {
                case JobEncodeTypeEnum.Others:
                    encode = Encoding.Default;
                    break;
                case JobEncodeTypeEnum.UTF8:
                // Both UTF-8 settings map to the same Encoding.UTF8 instance, so this method does
                // not tell the two byte-order-mark choices apart.
                case JobEncodeTypeEnum.UTF8WithoutBOM:
                    encode = Encoding.UTF8;
                    break;
                case JobEncodeTypeEnum.Unicode:
                    encode = Encoding.Unicode;
                    break;
            }
            return encode;
        }
    }
}
