/*
 * Writes only the closing </infDoc> tag to the shared builder, ending the element opened by the
 * infDoc header command. The constructor data goes to the base class and is not read.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class
        CTeInfCTeNormAquavDetContInfDocFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeInfCTeNormAquavDetContInfDocFooterCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("</infDoc>");
        }

        #endregion
    }
}
