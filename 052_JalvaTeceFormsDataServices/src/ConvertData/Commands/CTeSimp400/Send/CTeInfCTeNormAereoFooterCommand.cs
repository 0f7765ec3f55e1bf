/*
 * Writes only the closing </aereo> tag to the shared builder, ending the element that the aereo
 * header command leaves open. The data passed to the constructor goes to the base class and is not
 * read here.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAereoFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeInfCTeNormAereoFooterCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("</aereo>");
        }

        #endregion
    }
}
