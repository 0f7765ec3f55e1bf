/*
 * Turns one separated data line into a complete item element holding numero, campo and valor,
 * taken from columns 1 to 3. The element is opened and closed within the same call, so each call
 * adds exactly one item inside the surrounding itensDinamicos element. Missing columns and other
 * failures are logged through the engine.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeItensDinamicosItemCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {

        public NFeItensDinamicosItemCommand(string data) : base(data)
        {
        }

        private static readonly int numero = 1;
        private static readonly int campo = 2;
        private static readonly int valor = 3;

        public void Execute(StringBuilder sb)
        {

            using (StringReader sr = new StringReader(Data))
            {
                sr.ReadLine();
                sr.ReadLine();

                sb.Append("<item>");

                var columns = Data.Split (Separator);

                try
                {
                    // All three tags are required and indexed directly. A line with fewer than
                    // four columns stops at the first missing one and goes to the
                    // IndexOutOfRangeException catch.
                    AddTag("numero", columns[numero], sb, ItensDinamicosItem, "<item>");
                    AddTag("campo", columns[campo], sb, ItensDinamicosItem, "<item>");
                    AddTag("valor", columns[valor], sb, ItensDinamicosItem, "<item>");

                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(
                        NumberLine,
                        ItensDinamicosItem,
                        "<item>",
                        "",
                        "Faltou campos necessários",
                        e.Message
                     ));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(
                        NumberLine,
                        ItensDinamicosItem,
                        "<item>",
                        "",
                        "Erro não identificado",
                        e.Message
                     ));
                }
                finally
                {
                    // Placed in finally so the item is closed even after an error, which keeps the
                    // XML nesting balanced.
                    sb.Append("</item>");
                }
            }
        }
    }
}
