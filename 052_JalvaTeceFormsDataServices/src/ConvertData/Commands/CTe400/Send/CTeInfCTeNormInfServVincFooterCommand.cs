/*
 * Closes the infServVinc element that CTeInfCTeNormInfServVincHeaderCommand opens. The data line
 * given to the constructor is stored by the base class and is not read here.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfServVincFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfServVincFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // This writes only the closing tag, so it must run after the header and after any
            // content meant to sit inside infServVinc.
            sb.Append("</infServVinc>");
        }
    }
}
