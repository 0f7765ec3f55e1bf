/*
 * Finishes the dest element opened by NFeDestHeaderCommand. The first line of Data is split on
 * Separator; field 3 becomes indIEDest, then fields 4 to 7 go to the AddOptionalTag overload
 * taking the array and an index, for IE, ISUF, IM and email in that order. The closing </dest> is
 * appended in finally, so the element is closed whether or not the fields are read.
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
    public class NFeDestFooterCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        /// <summary>
        /// Indices 1 and 2 are not read by this command.
        /// </summary>
        private static readonly int IndIEDest = 3;
        private static readonly int IE = 4;
        private static readonly int ISUF = 5;
        private static readonly int IM = 6;
        private static readonly int email = 7;

        public NFeDestFooterCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Only the first line of Data is used; if Data is empty, ReadLine returns null and
                // the Split below, being outside the try, throws to the caller instead of being
                // logged.
                string line = reader.ReadLine();
                var values = line.Split(Separator);

                try
                {
                    // Written with plain Append rather than a tag helper, so an empty field 3
                    // still yields <indIEDest></indIEDest>; a line with three or fewer fields
                    // throws here and none of the later tags are written.
                    sb.Append(@"<indIEDest>").Append(values[IndIEDest]).Append(@"</indIEDest>");

                    AddOptionalTag("IE", values, IE, sb);

                    AddOptionalTag("ISUF", values, ISUF, sb);

                    AddOptionalTag("IM", values, IM, sb);

                    AddOptionalTag("email", values, email, sb);

                }
                catch (IndexOutOfRangeException iore)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDest,
                                "<dest>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDest,
                                "<dest>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
                finally
                {
                    sb.Append(@"</dest>");
                }
            }
        }

    }
}
