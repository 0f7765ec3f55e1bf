/*
 * Turns the first line of its data into the opening of a gIBSUF element that holds one required
 * field, pIBSUF, taken from index 1. The line is split on the inherited Separator, and the opening
 * tag goes into the shared StringBuilder. The value is then handed to AddTag. Exceptions raised
 * while filling the field are reported through Engine.CreateError and do not propagate.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeImpGIBSCBSgIBSUFHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int pIBSUF = 1;

        public CTeImpGIBSCBSgIBSUFHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(this.Data))
            {
                string[] values = stringReader.ReadLine().Split(Separator);
                // Only the opening tag is appended, and this method writes no closing gIBSUF tag,
                // so the element is still open in sb when Execute returns.
                sb.Append("<gIBSUF>");

                try
                {
                    AddTag("pIBSUF", values[pIBSUF], sb, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>");

                }
                catch (IndexOutOfRangeException i)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>", "", "Falta Campos", i.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpGIBSCBSgIBSUF, "<gIBSUF>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }

}
