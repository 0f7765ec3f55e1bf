/*
 * Writes one infPercurso element holding the UF from field 1 of the first data line. The opening
 * tag, the child and the closing tag are all appended inside the try, with no finally block. Read
 * errors are recorded under ManifestoIdeInfPercurso.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeIdeInfPercursoCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        static readonly int UFPer = 1;

        public MDFeIdeInfPercursoCommand(string data) 
            :base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                // Only the first line is used. Being outside the try, an empty Data fails here and
                // the error is not recorded.
                string[] fields = sr.ReadLine().Split(Separator);
                try
                {
                    // The opening tag is appended before fields[UFPer] is read.
                    sb.Append("<infPercurso>");
                    AddTag("UFPer", fields[UFPer], sb, ManifestoIdeInfPercurso, "<infPercurso>"); 
                    // Reached only if AddTag returns normally. On any exception above, the closing
                    // tag is not appended here.
                    sb.Append("</infPercurso>");
                }
                catch (IndexOutOfRangeException exIndex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoIdeInfPercurso, "<infPercurso>", "", "Falta Campos", exIndex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoIdeInfPercurso, "<infPercurso>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
