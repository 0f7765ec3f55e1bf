/*
 * Writes one infMunCarrega element with the municipality code and name from fields 1 and 2 of the
 * first data line. The opening tag is written before the fields are read, and the finally block
 * always closes it. On a short line the element may therefore hold only the code, or be empty.
 * Errors are recorded under ManifestoIdeInfMunCarrega.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeIdeInfMunCarregaCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        static readonly int cMunCarrega = 1;
        static readonly int xMunCarrega = 2;

        public MDFeIdeInfMunCarregaCommand(string data) : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<infMunCarrega>");
                // An empty Data returns a null line, and this Split is outside the try, so that
                // failure is not recorded through CreateError.
                string[] fields = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("cMunCarrega", fields[cMunCarrega], sb, ManifestoIdeInfMunCarrega, "<infMunCarrega>");
                    AddTag("xMunCarrega", fields[xMunCarrega], sb, ManifestoIdeInfMunCarrega, "<infMunCarrega>");
                }
                catch (IndexOutOfRangeException exIndex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoIdeInfMunCarrega, "<infMunCarrega>", "", "Falta Campos", exIndex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoIdeInfMunCarrega, "<infMunCarrega>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This runs after success and after either catch, so the opening tag above
                    // always has its closing tag.
                    sb.Append("</infMunCarrega>");
                }
            }
        }
    }
}
