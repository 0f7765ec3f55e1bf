/*
 * Holds the record prefixes, each ending in the transform separator, that identify CT-e and NF-e
 * TXT file types.
 */
namespace JalvaTec.eForms.New.CTeServices.Util
{
    using JalvaTec.eForms.DataServices.ConvertData;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

    public class TxtFileTypeCTe
    {
        public string CTeCancTxt = $"00010{AbstractTransformToXml.Separator}";
        public string CTeEnvTxt = $"11000{AbstractTransformToXml.Separator}";
        public string NFeEventTxt = $"1000{AbstractTransformToXml.Separator}";
        /// <summary>
        /// This prefix is identical to CTeCancTxt, so the prefix alone does not tell these two
        /// types apart.
        /// </summary>
        public string CTeInutTxt = $"00010{AbstractTransformToXml.Separator}";
        public string NFeCanInu = $"0000{AbstractTransformToXml.Separator}";
        public string CTeCanInu = $"00000{AbstractTransformToXml.Separator}";
    }
}
