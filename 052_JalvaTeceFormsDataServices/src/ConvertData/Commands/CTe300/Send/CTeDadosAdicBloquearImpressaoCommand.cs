/*
 * Writes an empty BloquearImpressao element at the current position in the output. The record's
 * data is ignored entirely, so the record's presence alone produces the element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicBloquearImpressaoCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeDadosAdicBloquearImpressaoCommand(string data) : base(data)
        {
        }

 
        public void Execute(StringBuilder sb)
        {
            // Always appends the same fixed text. No field is split or checked, so a record with
            // extra fields gives identical output.
            sb.Append("<BloquearImpressao></BloquearImpressao>");
        }
    }
}
