/*
 * Writes an empty BloquearImpressao element each time this line is processed and ignores every
 * field on the line; the XML holds no value, only the element itself.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicBloquearImpressaoCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSDadosAdicBloquearImpressaoCommand(string data) : base(data)
        {
           
        }

        public void Execute( StringBuilder sb)
        {
            sb.Append("<BloquearImpressao></BloquearImpressao>");
        }
    }
}
