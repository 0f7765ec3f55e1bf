/*
 * Converts one delimited record into a lacRodo element holding a single nLacre tag from field 1.
 * Unlike the other commands, both lacRodo tags are appended inside the try block, so the closing
 * tag is written only if AddTag returns without throwing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoLacRodoCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Only index 1 is read; nameof(nLacre) becomes the tag name.
        /// </summary>
        private static readonly int nLacre = 1;

        public MDFeInfModalRodoLacRodoCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // If the line has a single field, the caught exception is reported under
                    // ManifestoInfModalRodoLacRodo with <lacRodo> as parent.
                    sb.Append("<lacRodo>"); //Append tag lacRodo

                    AddTag(nameof(nLacre), fields[nLacre], sb, ManifestoInfModalRodoLacRodo, "<lacRodo>");

                    sb.Append("</lacRodo>"); //close tag lacRodo
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoLacRodo, "<lacRodo>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoLacRodo, "<lacRodo>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
