/*
 * Writes the opening infInut start tag with an Id attribute taken from column 1 of the data line,
 * leaving the element open. Missing columns and other exceptions are reported as engine errors for
 * this line instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeInutInfHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeInutInfHeaderCommand(string data) : base(data)
        {

        }

        private static readonly int Id = 1;

        public void Execute(StringBuilder sb)
        {
            var columns = Data.Split(Separator);

            try
            {
                // An empty Id is reported, but processing continues, so the tag is still written
                // as Id="ID".
                if (string.IsNullOrEmpty(columns[Id])) {
                    Engine.CreateError(new TransformError(
                   NumberLine,
                   NotaInutInf,
                   "<infInut>",
                   "",
                   "Campo versão obrigatório",
                   ""
                ));
                }

                // Strips a leading ID so it is not doubled when it is re-added below. Both "ID123"
                // and "123" end up as Id="ID123". Only the exact uppercase prefix is recognised.
                var idInutInf = columns[Id].StartsWith("ID") ? columns[Id].Substring(2) : columns[Id];

                sb.Append("<infInut Id=\"")
                 .Append("ID")
                 .Append(idInutInf)
                 .Append("\">");



            }
            catch (System.IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaInutInf,
                    "<infInut>",
                    "",
                    "Faltou campos necessários",
                    e.Message
                 ));
            }
            catch (System.Exception e)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    NotaInutInf,
                    "<infInut>",
                    "",
                    "Erro não identificado",
                    e.Message
                 ));
            }
        }
    }
}
