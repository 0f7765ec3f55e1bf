/*
 * Writes only the closing </peri> tag to the shared builder, ending the element that the peri
 * header command opens. The constructor data goes to the base class and is not read here.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAereoPeriFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeInfCTeNormAereoPeriFooterCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("</peri>");
        }

        #endregion
    }
}
