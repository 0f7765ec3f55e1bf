/*
 * Writes a gMonoRet element containing vCBSMonoRet, taken from field 1 of the first line of Data.
 * The opening tag is appended before parsing and the closing tag in finally, so the pair is
 * emitted even when the field is missing or AddTag throws. When the field is missing the element
 * is empty and a TransformError under NotaDetImpostoCBSMonoAdRemgMonoRet goes to
 * Engine.CreateError.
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
    public class NFeDetImpostoCBSMonoAdRemgMonoRetCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        /// <summary>
        /// Index into the split line; a one-field line leaves it out of range.
        /// </summary>
        private static readonly int vCBSMonoRet = 1;

        public NFeDetImpostoCBSMonoAdRemgMonoRetCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append(@"<gMonoRet>");

                // If Data is empty, ReadLine returns null and the Split below throws outside the
                // try, after <gMonoRet> has already been appended.
                string line = reader.ReadLine();

                var values = line.Split(Separator);

                try
                {
                    AddTag("vCBSMonoRet", values[vCBSMonoRet], sb, AbstractTransformToXmlNFe400.NotaDetImpostoCBSMonoAdRemgMonoRet, "<gMonoRet>");
                }
                catch (IndexOutOfRangeException iore)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoCBSMonoAdRemgMonoRet,
                                "<gMonoRet>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoCBSMonoAdRemgMonoRet,
                                "<gMonoRet>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
                finally
                {
                    // Executes after success or either catch, so every <gMonoRet> opened above is
                    // closed.
                    sb.Append(@"</gMonoRet>");
                }
            }
        }
    }
}
