/*
 * Turns the first line of Data into one <forDia> element. Field 1 becomes the dia attribute and
 * field 2 becomes a qtde child written through AddTag. The closing tag is appended in finally, and
 * missing or failing fields are reported through Engine.CreateError under NotaCanaForDia.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Security;
    using System.Text;

    public class NFeCanaForDiaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split line; field 0 is not read.
        /// </summary>
        private static readonly int dia = 1;
        private static readonly int qtde = 2;

        public NFeCanaForDiaCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {

                var lineData = strReader.ReadLine().Split(Separator);
                try
                {
                    // SecurityElement.Escape replaces <, >, &, " and ' with entities, so a quote
                    // inside the value cannot end the attribute. The whole string is built before
                    // Append, so nothing from this line is written if field 1 is absent.
                    sb.Append("<forDia dia=\"" + SecurityElement.Escape(lineData[dia]) + "\">");
                    AddTag("qtde", lineData[qtde], sb, NotaCanaForDia, "<cana>");

                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCanaForDia,
                                                          "<forDia>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCanaForDia,
                                                          "<forDia>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }
                finally
                {
                    // In finally, so the closing tag is appended whether or not an error was
                    // recorded.
                    sb.Append("</forDia>");
                }
            }
        }
    }


}
