/*
 * Writes only the closing </detCont> tag to the shared builder, ending the element that the
 * detCont header command leaves open. The data given to the constructor is passed to the base
 * class and not read.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class
        CTeInfCTeNormAquavDetContFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeInfCTeNormAquavDetContFooterCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("</detCont>");
        }

        #endregion
    }
}
