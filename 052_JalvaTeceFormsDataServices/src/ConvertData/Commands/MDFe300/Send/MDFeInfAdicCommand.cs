/*
 * Writes the infAdic block, holding optional tax-authority notes (field 1) and complementary
 * information (field 2) from the first data line. The opening tag is written before the fields are
 * read and closed in finally, so the block is present even when reading fails. Errors are recorded
 * under ManifestoInfAdic.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfAdicCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        static readonly int infAdFisco = 1;
        static readonly int infCpl = 2;

        public MDFeInfAdicCommand(string data) 
            : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<infAdic>");
                string[] fields = sr.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("infAdFisco", fields[infAdFisco], sb);
                    // Example: a line with 2 fields passes infAdFisco, throws on index 2, records
                    // "Falta Campos", and the finally block still closes infAdic.
                    AddOptionalTag("infCpl",fields[infCpl],sb);
                }
                catch (IndexOutOfRangeException exIndex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfAdic, "<infAdic>", "", "Falta Campos", exIndex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfAdic, "<infAdic>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This runs in every path that gets past the Split, so each opening infAdic
                    // written above is closed.
                    sb.Append("</infAdic>");
                }
            }
        }
    }
}
