/*
 * Opens a vol element and fills it with optional qVol, esp, marca, nVol, pesoL and pesoB tags from
 * fields 1 to 6 of the input line. The element is left open for NFeTranspVolFooterCommand to
 * close, so anything appended between the two commands ends up inside vol.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTranspVolHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int qVol = 1;
        private static readonly int esp = 2;
        private static readonly int marca = 3;
        private static readonly int nVol = 4;
        private static readonly int pesoL = 5;
        private static readonly int pesoB = 6;

        public NFeTranspVolHeaderCommand(string data) : base(data)
        {
            /* Intentionally Blank */
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<vol>");
            var c = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // All six tags go through the array-and-index overload of AddOptionalTag, so that
                // helper decides how a short line is indexed. The catch blocks only report what it
                // throws.
                AddOptionalTag("qVol", c, qVol, sb);
                AddOptionalTag("esp", c, esp, sb);
                AddOptionalTag("marca", c, marca, sb);
                AddOptionalTag("nVol", c, nVol, sb);
                AddOptionalTag("pesoL", c, pesoL, sb);
                AddOptionalTag("pesoB", c, pesoB, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspVol, "<vol>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaTranspVol, "<vol>", "", "Erro não identificado", e.Message));
            }
        }
    }
}
