/*
 * Writes the trailing optional children of ide and then closes the element that
 * MDFeIdeHeaderCommand left open. Fields are taken from positions 17 to 19 of the first data line.
 * The last of them is read only when the line is long enough. Errors are recorded under
 * ManifestoIde, the same section the header uses.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeIdeFooterCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        static readonly int dhIniViagem = 17;
        static readonly int indCanalVerde = 18;
        static readonly int indCarregaPosterior = 19;

        public MDFeIdeFooterCommand(string data) 
            : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                string[] fields = sr.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("dhIniViagem", fields[dhIniViagem], sb);
                    AddOptionalTag("indCanalVerde", fields[indCanalVerde], sb);
                    // Example: with 19 fields (indices 0 to 18), dhIniViagem and indCanalVerde are
                    // written and indCarregaPosterior is skipped without an error. With 18 fields,
                    // index 18 throws and "Falta Campos" is recorded.
                    if (fields.Length >= 20)
                    {
                        AddOptionalTag("indCarregaPosterior", fields[indCarregaPosterior], sb);
                    }
                }
                catch (IndexOutOfRangeException exIndex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoIde, "<ide>", "", "Falta Campos", exIndex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoIde, "<ide>", "", "Problema não identificado", ex.Message));
                }
            }
            // This sits outside the try and the using block, so ide is closed whenever the data
            // has a first line, even after a caught error.
            sb.Append("</ide>");
        }
    }
}
