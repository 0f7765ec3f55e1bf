/*
 * Opens the dadosAdic element that the other additional-data commands write into; the matching
 * footer command must run later to close it.
 */
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSDadosAdicHeaderCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            sb.Append("<dadosAdic>");
        }
    }
}
