/*
 * Produces an infBanc element containing one PIX tag from field 1 of a delimited record. Read
 * errors are passed to Engine.CreateError rather than thrown, and the closing tag is appended on
 * both the success and the error path.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    class MDFeInfModalRodoInfANTTInfPagInfBancPixCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// The field name is lower-case, so the tag name is written as the literal "PIX" instead of
        /// nameof(pix).
        /// </summary>
        private static readonly int pix = 1;

        public MDFeInfModalRodoInfANTTInfPagInfBancPixCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Append infBanc
                sb.Append("<infBanc>");

                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("PIX", fields[pix], sb, ManifestoInfModalRodoInfANTTInfPagInfBancPix, "<infBanc>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Errors here are reported under ManifestoInfModalRodoInfANTTInfPagInfBancPix,
                    // which keeps them apart from the other infBanc variants.
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagInfBancPix, "<infBanc>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagInfBancPix, "<infBanc>", "", "Problema não identificado", ex.Message));
                }
                sb.Append("</infBanc>");
            }
        }
    }
}
