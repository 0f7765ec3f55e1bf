/*
 * Opens an occ element and fills it from one separated data line. serie (field 1) goes through
 * AddOptionalTag, then nOcc and dEmi (fields 2 and 3) go through AddTag with the
 * ConhecimentoRodoOcc group. There is no finally and no closing tag;
 * CTeInfCTeNormRodoOccFooterCommand writes </occ>, so it must run after this command. Errors
 * inside the try go to Engine.CreateError rather than being thrown.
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
    public class CTeInfCTeNormRodoOccHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormRodoOccHeaderCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// A complete line has at least four fields, indices 0 to 3; index 0 is not read.
        /// </summary>
        private static readonly int serie = 1;
        private static readonly int nOcc = 2;
        private static readonly int dEmi = 3;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<occ>");
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // serie is optional in the output, but its index is still read, so the line
                    // must reach field 1.
                    AddOptionalTag("serie", fields[serie], sb);

                    AddTag("nOcc", fields[nOcc], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoOcc, "<occ>");

                    AddTag("dEmi", fields[dEmi], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoOcc, "<occ>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a line of two fields writes serie, then fields[2] throws. nOcc and
                    // dEmi are skipped, a "Falta Campos" error is recorded, and occ stays open for
                    // the footer.
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoOcc,
                        "<occ>", "",
                        "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoRodoOcc,
                        "<occ>", "",
                        "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
