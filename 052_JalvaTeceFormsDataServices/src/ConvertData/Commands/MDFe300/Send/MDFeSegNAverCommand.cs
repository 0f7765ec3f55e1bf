/*
 * Writes nAver through AddOptionalTag from field 1 of the first line of the command data, without
 * opening or closing any element. The tag is therefore nested in whatever element the builder
 * currently has open.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeSegNAverCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int nAver = 1;
        public MDFeSegNAverCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader stringReader = new StringReader(Data))
            {
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    // Index 1 must exist. A one-field line fails here, nothing is appended, and a
                    // missing-fields error is recorded and attributed to <seg>.
                    AddOptionalTag("nAver", array[nAver], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoSegInfSeg, "<seg>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoSegInfSeg, "<seg>", "", "Problema não identificado", ex2.Message));
                }
            }
        }
    }
}
