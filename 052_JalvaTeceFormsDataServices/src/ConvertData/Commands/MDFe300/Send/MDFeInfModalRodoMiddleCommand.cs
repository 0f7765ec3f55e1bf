/*
 * Adds an optional codAgPorto tag from field 1 of a delimited record to the builder without
 * opening or closing any element. Read errors are reported with <rodo> as the parent tag, so the
 * output only nests correctly when a rodo element is open at that point.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoMiddleCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        //Indexes
        private static readonly int codAgPorto = 1;

        public MDFeInfModalRodoMiddleCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // A line with only index 0 throws here and is reported as "Falta Campos"; no
                    // tag is written in that case.
                    AddOptionalTag(nameof(codAgPorto), fields[codAgPorto], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodo, "<rodo>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodo, "<rodo>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
