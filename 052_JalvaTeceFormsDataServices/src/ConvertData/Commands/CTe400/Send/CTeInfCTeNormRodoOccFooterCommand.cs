/*
 * Closes the occ element that CTeInfCTeNormRodoOccHeaderCommand opens, since that command writes
 * no closing tag. The constructor's data is not used here.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormRodoOccFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormRodoOccFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // This must follow the header and any content meant to sit inside occ.
            sb.Append("</occ>");
        }
    }
}
