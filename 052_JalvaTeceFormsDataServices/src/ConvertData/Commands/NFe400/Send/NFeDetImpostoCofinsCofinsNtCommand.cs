/*
 * Writes a COFINSNT element whose only child is CST, taken from field 1 of the first line of Data.
 * <COFINSNT> is appended before parsing and </COFINSNT> in finally, so a short record still yields
 * a balanced, empty element along with a TransformError under NotaDetImpostoCOFINSNT.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoCofinsCofinsNtCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        /// <summary>
        /// A line with a single field leaves this index out of range.
        /// </summary>
        private static readonly int CST = 1;

        public NFeDetImpostoCofinsCofinsNtCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append(@"<COFINSNT>");

                // An empty Data makes ReadLine return null; the Split call sits outside the try,
                // so that case throws to the caller after <COFINSNT> was written.
                string line = reader.ReadLine();

                var values = line.Split(Separator);

                try
                {
                    AddTag("CST", values[CST], sb, NotaDetImpostoCOFINSNT, "<COFINSNT>");
                }
                catch (IndexOutOfRangeException iore)
                {
                    // IndexOutOfRangeException must be caught before Exception, which C# enforces.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSNT,
                                "<COFINSNT>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoCOFINSNT,
                                "<COFINSNT>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
                finally
                {
                    // Runs on success and after either catch.
                    sb.Append(@"</COFINSNT>");
                }
            }
        }
    }
}
