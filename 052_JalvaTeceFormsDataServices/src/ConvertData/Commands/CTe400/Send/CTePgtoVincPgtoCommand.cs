/*
 * Writes one pgto element from a separated data line. nPag and idTransacao (fields 1 and 2) become
 * attributes of the opening tag. tpMeioPgto, CNPJReceb and CNPJBasePSP (fields 3 to 5) become
 * child tags through AddTag with the ConhecimentoPgtoVincPgto group. The opening tag is built
 * inside the try, errors go to Engine.CreateError, and the finally block appends </pgto>.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTePgtoVincPgtoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTePgtoVincPgtoCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// A complete line has six fields, indices 0 to 5; index 0 is not read.
        /// </summary>
        private static readonly int nPag = 1;
        private static readonly int idTransacao = 2;
        private static readonly int tpMeioPgto = 3;
        private static readonly int CNPJReceb = 4;
        private static readonly int CNPJBasePSP = 5;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                // Nothing is appended before this split, so no opening tag exists yet if it fails.
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // Attribute values are appended exactly as they appear in the line. Example:
                    // with field 1 equal to 3 and field 2 equal to T1, this writes <pgto nPag="3"
                    // idTransacao="T1">.
                    sb.Append("<pgto nPag=\"").Append(fields[nPag])
                        .Append("\" idTransacao=\"").Append(fields[idTransacao])
                        .Append("\">");

                    AddTag("tpMeioPgto", fields[tpMeioPgto], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoPgtoVincPgto, "<pgto>");

                    AddTag("CNPJReceb", fields[CNPJReceb], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoPgtoVincPgto, "<pgto>");

                    AddTag("CNPJBasePSP", fields[CNPJBasePSP], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoPgtoVincPgto, "<pgto>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a line of four fields writes the opening tag and tpMeioPgto, then
                    // fields[4] throws at CNPJReceb and "Falta Campos" is recorded.
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoPgtoVincPgto,
                        "<pgto>", "",
                        "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoPgtoVincPgto,
                        "<pgto>", "",
                        "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This is appended after either catch, so </pgto> is written even when the tag
                    // steps fail.
                    sb.Append("</pgto>");
                }
            }
        }
    }
}
