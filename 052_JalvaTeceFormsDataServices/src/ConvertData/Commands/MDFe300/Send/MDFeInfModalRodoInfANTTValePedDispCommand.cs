/*
 * Turns a delimited record into a disp element built from fields 1 to 5. CNPJForn and vValePed go
 * through AddTag with the record and <disp> context, and the others go through AddOptionalTag.
 * </disp> is appended after the catch blocks.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoInfANTTValePedDispCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions; the names double as tag names via nameof, except field 2, whose tag is
        /// chosen below.
        /// </summary>
        private static readonly int CNPJForn = 1;
        private static readonly int CNPJCPFPg = 2;
        private static readonly int nCompra = 3;
        private static readonly int vValePed = 4;
        private static readonly int tpValePed = 5;

        public MDFeInfModalRodoInfANTTValePedDispCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Append tag disp
                sb.Append("<disp>");

                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    //Add tags
                    AddTag(nameof(CNPJForn), fields[CNPJForn], sb, ManifestoInfModalRodoInfANTTValePedDisp, "<disp>");

                    // Field 2 picks the tag by length: more than 11 characters, for example 14,
                    // gives CNPJPg, and 11 or fewer gives CPFPg. An empty or whitespace value also
                    // takes the CNPJPg branch, so CPFPg is only used for non-blank values of up to
                    // 11 characters.
                    if (fields[CNPJCPFPg].Length > 11 || string.IsNullOrWhiteSpace(fields[CNPJCPFPg]))
                    {
                        AddOptionalTag("CNPJPg", fields[CNPJCPFPg], sb);
                    }
                    else
                    {
                        AddOptionalTag("CPFPg", fields[CNPJCPFPg], sb);
                    }

                    AddOptionalTag(nameof(nCompra), fields[nCompra], sb);
                    AddTag(nameof(vValePed), fields[vValePed], sb, ManifestoInfModalRodoInfANTTValePedDisp, "<disp>");

                    // tpValePed needs at least 6 fields. A line of 5 fields (indexes 0 to 4) still
                    // runs every earlier call.
                    if(fields.Length > 5)
                        AddOptionalTag(nameof(tpValePed), fields[tpValePed], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTValePedDisp, "<disp>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTValePedDisp, "<disp>", "", "Problema não identificado", ex.Message));
                }
                sb.Append("</disp>"); //close tag dispositivo
            }
        }
    }
}
