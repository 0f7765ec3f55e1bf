/*
 * Chooses the XML-to-text engine for a CT-e document from markers in its text and its version
 * attribute; cancellation markers are checked before event markers, and everything else goes to
 * the plain document engines.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.Events;
using JalvaTec.eForms.New.Core.Business.Impl.Adapters.Convert_Data.Abstract;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.CTeServices.Adapters.Convert_Data.XML
{
    public class CTeConvertXMLAdapter : AbstractConvertXMLAdapter
    {
        protected override AbstractTransformXmlToTxt GetConvert(string xml)
        {
            // Reads the four characters after the first versao=" (8 characters long), e.g. "1.04";
            // any other value, such as "3.00", selects the 200 engines.
            var versao = xml.Substring(xml.IndexOf("versao=\"") + 8, 4);
            var containsCTeEventCancel = xml.Contains(new []{"<procCancCTe", "<cancCTe"});
            var containsEvent = xml.Contains(new []{"<evento", "<detEvento"});

            if (containsCTeEventCancel)
            {
                return versao.Equals("1.04") ? new TransformToTxtCancCTe104() : (AbstractTransformXmlToTxt)new TransformToTxtCancCTe200();
            }
            else if (containsEvent)
            {
                return new TransformToTxtEventCTe();
            }

            return versao.Equals("1.04") ? new TransformToTxtCTe104() : (AbstractTransformXmlToTxt)new TransformToTxtCTe200();
        }
    }
}
