/*
 * Builds one Comp element from a delimited record. The first line of Data is split on Separator,
 * and fields 1 to 3 become the tpComp, vComp and xComp tags. The element is closed whether or not
 * a field failed, and errors go to Engine.CreateError under the
 * ManifestoInfModalRodoInfANTTInfPagComp record with <Comp> as parent.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoInfANTTInfPagCompCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Indexes into the split line; each field name doubles as its tag name through nameof.
        /// </summary>
        private static readonly int tpComp = 1;
        private static readonly int vComp = 2;
        private static readonly int xComp = 3;

        public MDFeInfModalRodoInfANTTInfPagCompCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Append tag Comp
                sb.Append("<Comp>");

                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag(nameof(tpComp), fields[tpComp], sb, ManifestoInfModalRodoInfANTTInfPagComp, "<Comp>");
                    AddTag(nameof(vComp), fields[vComp], sb, ManifestoInfModalRodoInfANTTInfPagComp, "<Comp>");
                    // xComp goes through AddOptionalTag, which is given no record or parent
                    // context. A line with only three fields (indexes 0 to 2) still throws here,
                    // because index 3 is read without a length check.
                    AddOptionalTag(nameof(xComp), fields[xComp], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagComp, "<Comp>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagComp, "<Comp>", "", "Problema não identificado", ex.Message));
                }
                sb.Append("</Comp>"); //close tag comp
            }
        }
    }
}
