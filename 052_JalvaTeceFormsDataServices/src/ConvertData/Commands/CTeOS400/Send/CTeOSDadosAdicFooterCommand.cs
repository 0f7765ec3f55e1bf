/*
 * Closes the dadosAdic element opened by the additional-data header command; it reads no fields,
 * and it must run after the commands that write inside that element.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicFooterCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSDadosAdicFooterCommand(string data) : base(data)
        {
           
        }

        public void Execute( StringBuilder sb)
        {
            sb.Append("</dadosAdic>");
        }
    }
}
