/*
 * Opens an impostoDevol element and writes pDevol from field 1 of the first line of Data. There is
 * no finally: the element stays open, and NFeDetImpostoDevolFooterCommand appends the closing tag,
 * so anything placed inside it must be written between the two commands. Failures become
 * TransformError entries under NotaDetImpostoDevol.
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
    public class NFeDetImpostoDevolHeaderCommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        /// <summary>
        /// Index into the split line; index 0 is not read.
        /// </summary>
        private static readonly int pDevol = 1;

        public NFeDetImpostoDevolHeaderCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Appended before parsing, so the element is opened even when the record is short.
                sb.Append(@"<impostoDevol>");

                string line = reader.ReadLine();

                var values = line.Split(Separator);

                try
                {
                    // A one-field line throws here and no pDevol child is written, yet
                    // <impostoDevol> remains open for the footer command to close.
                    AddTag("pDevol", values[pDevol], sb, NotaDetImpostoDevol, "<impostoDevol>");
                }
                catch (IndexOutOfRangeException iore)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoDevol,
                                "<impostoDevol>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoDevol,
                                "<impostoDevol>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
            }
        }
    }
}
