/*
 * Appends an optional tpAntecip tag to an already open infPag element from field 8 of a delimited
 * record. It writes no element tags of its own and reports errors under the infPag record and
 * parent.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoInfANTTInfPagTpAntecipCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int tpAntecip = 8;

        public MDFeInfModalRodoInfANTTInfPagTpAntecipCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // A line needs at least 9 fields (indexes 0 to 8) for the tag to be written.
                    // Shorter lines are skipped silently, so the "Falta Campos" branch is not
                    // reached through this index.
                    if(fields.Length > 8)
                        AddOptionalTag(nameof(tpAntecip), fields[tpAntecip], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPag, "<infPag>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPag, "<infPag>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
