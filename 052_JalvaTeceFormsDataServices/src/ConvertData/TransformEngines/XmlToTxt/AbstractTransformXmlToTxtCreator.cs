/*
 * Factory that maps each AbstractTransformXmlToTxtEnum value to a new instance of the matching
 * XML-to-text transformer. It covers cancellations, CTe, CTeOS, simplified CTe, MDFe, NFe, events,
 * destination consult and DFe. Any value without a case returns null, so callers must check the
 * result before calling ConvertXmlToTxt.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.MDFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of Create calls.
    /// </summary>
    public class AbstractTransformXmlToTxtCreator : IAbtractTransformXmlToTxtCreator
    {
        /// <summary>
        /// Returns a new transformer on every call; nothing is cached or shared between callers.
        /// </summary>
        public AbstractTransformXmlToTxt Create(AbstractTransformXmlToTxtEnum type)
        {
            switch (type)
            {
                // Cancellation transformers are separate classes for each CTe and NFe version,
                // distinct from the full-document transformers below.
                case AbstractTransformXmlToTxtEnum.ConvertCancCTe400:
                    return new TransformToTxtCancCTe400();

                case AbstractTransformXmlToTxtEnum.ConvertCancCTe300:
                    return new TransformToTxtCancCTe300();

                case AbstractTransformXmlToTxtEnum.ConvertCancCTe200:
                    return new TransformToTxtCancCTe200();

                case AbstractTransformXmlToTxtEnum.ConvertCancCTe104:
                    return new TransformToTxtCancCTe104();

                case AbstractTransformXmlToTxtEnum.ConvertCancCTe103:
                    return new TransformToTxtCancCTe103();

                case AbstractTransformXmlToTxtEnum.ConvertCancNFe200:
                    return new TransformToTxtCancNFe200();

                case AbstractTransformXmlToTxtEnum.ConvertCancNFe110:
                    return new TransformToTxtCancNFe110();

                case AbstractTransformXmlToTxtEnum.ConvertCTe300:
                    return new TransformToTxtCTe300();

                case AbstractTransformXmlToTxtEnum.ConvertCTe400:
                    return new TransformToTxtCTe400();

                case AbstractTransformXmlToTxtEnum.ConvertCTeSimp400:
                    return new TransformToTxtCTeSimp400();

                case AbstractTransformXmlToTxtEnum.ConvertCTeOS300:
                    return new TransformToTxtCTeOS300();

                case AbstractTransformXmlToTxtEnum.ConvertCTeOS400:
                    return new TransformToTxtCTeOS400();

                case AbstractTransformXmlToTxtEnum.ConvertCTe200:
                    return new TransformToTxtCTe200();

                case AbstractTransformXmlToTxtEnum.ConvertCTe104:
                    return new TransformToTxtCTe104();

                case AbstractTransformXmlToTxtEnum.ConvertCTe103:
                    return new TransformToTxtCTe103();

                case AbstractTransformXmlToTxtEnum.ConvertEventNFe:
                    return new TransformToTxtEventNFe();

                case AbstractTransformXmlToTxtEnum.ConvertNFe200:
                    return new TransformToTxtNFe200();

                case AbstractTransformXmlToTxtEnum.ConvertNFe110:
                    return new TransformToTxtNFe110();

                case AbstractTransformXmlToTxtEnum.ConvertNFe310:
                    return new TransformToTxtNFe310();

                case AbstractTransformXmlToTxtEnum.ConvertNFe400:
                    return new TransformToTxtNFe400();

                case AbstractTransformXmlToTxtEnum.ConvertMDFe100:
                    return new TransformToTxtMDFe100();

                case AbstractTransformXmlToTxtEnum.ConvertMDFe300:
                    return new TransformToTxtMDFe300();

                case AbstractTransformXmlToTxtEnum.ConvertEventMDFe:
                    return new TransformToTxtEventMDFe();

                case AbstractTransformXmlToTxtEnum.ConvertDestConsult:
                    return new TransformToTxtDestConsult();

                case AbstractTransformXmlToTxtEnum.ConvertEventCTe:
                    return new TransformToTxtEventCTe();

                case AbstractTransformXmlToTxtEnum.ConvertDFe:
                    return new TransformToTxtDFe();

                // Enum values with no case, including any added to the enum, give null rather than
                // throwing.
                default:
                    return null;
            }
        }
    }
}
