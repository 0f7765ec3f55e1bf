/*
 * Writes only the closing </natCarga> tag to the shared builder, ending the element opened by the
 * natCarga header command. The constructor data is passed to the base class and not read.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class
        CTeInfCTeNormNatCargaFooterCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeInfCTeNormNatCargaFooterCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            sb.Append("</natCarga>");
        }

        #endregion
    }
}
