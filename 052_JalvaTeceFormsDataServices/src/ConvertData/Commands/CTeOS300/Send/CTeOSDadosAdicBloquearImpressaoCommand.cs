/*
 * Appends an empty BloquearImpressao element whenever it runs; the record data passed to the
 * constructor is not read, so the element's presence alone is what the output carries.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicBloquearImpressaoCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        public CTeOSDadosAdicBloquearImpressaoCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
           var tmp = "<BloquearImpressao></BloquearImpressao>";
           sb.Append(tmp);
        }
    }
}
