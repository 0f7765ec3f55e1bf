/*
 * Writes nApol through AddOptionalTag from field 1 of the first line of the command data. It has
 * no wrapping element of its own, so the tag lands inside whatever element is open in the builder.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeSegMiddleCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int nApol = 1;

        public MDFeSegMiddleCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(Data))
            {
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("nApol", array[nApol], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Errors are attributed to <seg> with the ManifestoSeg label. A line with only
                    // one field is reported as missing fields even though the value goes through
                    // AddOptionalTag.
                    Engine.CreateError(new TransformError(NumberLine, ManifestoSeg, "<seg>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoSeg, "<seg>", "", "Problema não identificado", ex2.Message));
                }
            }
        }
    }
}
