/*
 * Writes further children of an infPag element from a delimited record without opening or closing
 * it, so it depends on the header command's open tag. vContrato and indPag are read without a
 * length check. indAltoDesemp, vAdiant and indAntecipaAdiant are written only when the line is
 * long enough.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoInfANTTInfPagMiddleCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Indexes 1 and 2 are not read here; the header command reads its xNome and identity
        /// fields at those positions.
        /// </summary>
        private static readonly int vContrato = 3;
        private static readonly int indPag = 4;
        private static readonly int indAltoDesemp = 5;
        private static readonly int vAdiant = 6;
        private static readonly int indAntecipaAdiant = 7;

        public MDFeInfModalRodoInfANTTInfPagMiddleCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    //Adiciona tags
                    AddTag(nameof(vContrato), fields[vContrato], sb, ManifestoInfModalRodoInfANTTInfPag, "<infPag>");

                    // Length guard: with 6 fields (indexes 0 to 5) indAltoDesemp is written, and
                    // with 5 it is skipped. It is emitted before indPag even though its index is
                    // higher.
                    if(fields.Length > 5)
                        AddOptionalTag(nameof(indAltoDesemp), fields[indAltoDesemp], sb);
                    
                    AddTag(nameof(indPag), fields[indPag], sb, ManifestoInfModalRodoInfANTTInfPag, "<infPag>");

                    // A line of 7 fields gets vAdiant but not indAntecipaAdiant, which needs at
                    // least 8. tpAntecip at index 8 is handled by a separate command.
                    if(fields.Length > 6)
                        AddOptionalTag(nameof(vAdiant), fields[vAdiant], sb);
                    
                    if(fields.Length > 7)
                        AddOptionalTag(nameof(indAntecipaAdiant), fields[indAntecipaAdiant], sb);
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
