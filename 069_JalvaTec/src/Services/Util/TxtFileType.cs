using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// The record prefix (code plus the TXT separator) of the line that carries the document key in
    /// each TXT input layout; it reads as that string wherever a string is wanted. The codes are the
    /// layouts' own (052's TxtToXml transformers, 017's TxtFileTypeCTe): events share the NFe event
    /// layout, cancellation and nullification files key on their "Inf" record.
    /// </summary>
    public sealed class TxtFileType
    {
        public static readonly TxtFileType NFeEnvTxt = new TxtFileType("2000");
        public static readonly TxtFileType NFeCancTxt = new TxtFileType("1000");
        public static readonly TxtFileType NFeInutTxt = new TxtFileType("1000");
        public static readonly TxtFileType NFeCanInu = new TxtFileType("0000");
        public static readonly TxtFileType NFeEventTxt = new TxtFileType("1000");
        public static readonly TxtFileType CTeEnvTxt = new TxtFileType("11000");
        public static readonly TxtFileType CTeCancTxt = new TxtFileType("00010");
        public static readonly TxtFileType CTeInutTxt = new TxtFileType("00010");
        public static readonly TxtFileType CTeCanInu = new TxtFileType("00000");
        public static readonly TxtFileType CTeEventTxt = new TxtFileType("1000");
        public static readonly TxtFileType MDFeEnvTxt = new TxtFileType("11000");
        public static readonly TxtFileType MDFeEventTxt = new TxtFileType("1000");

        private readonly string _prefix;

        private TxtFileType(string code)
        {
            _prefix = code + AbstractTransformToXml.Separator;
        }

        public static implicit operator string(TxtFileType type) => type?._prefix;

        public override string ToString() => _prefix;
    }
}
