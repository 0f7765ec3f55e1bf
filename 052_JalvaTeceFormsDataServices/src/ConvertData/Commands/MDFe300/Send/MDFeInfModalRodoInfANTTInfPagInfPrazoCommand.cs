/*
 * Converts one delimited record into an infPrazo element with nParcela, dVenc and vParcela
 * children from fields 1 to 3. The first two go through AddOptionalTag, and only vParcela goes
 * through AddTag with the record and parent context. The element is closed after the catch blocks.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoInfANTTInfPagInfPrazoCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Indexes into the split line, read in ascending order; nameof supplies each tag name.
        /// </summary>
        private static readonly int nParcela = 1;
        private static readonly int dVenc = 2;
        private static readonly int vParcela = 3;

        public MDFeInfModalRodoInfANTTInfPagInfPrazoCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Append tag infPrazo
                sb.Append("<infPrazo>");

                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // All three indexes are read without a length check. A line with fewer than
                    // four fields stops at the first missing one, and whatever the earlier calls
                    // wrote stays in the builder.
                    AddOptionalTag(nameof(nParcela), fields[nParcela], sb);
                    AddOptionalTag(nameof(dVenc), fields[dVenc], sb);
                    AddTag(nameof(vParcela), fields[vParcela], sb, ManifestoInfModalRodoInfANTTInfPagInfPrazo, "<infPrazo>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagInfPrazo, "<infPrazo>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagInfPrazo, "<infPrazo>", "", "Problema não identificado", ex.Message));
                }
                sb.Append("</infPrazo>"); //close tag
            }
        }
    }
}
