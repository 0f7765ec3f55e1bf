/*
 * Starts the infCarga element and fills its leading values from the first line of its input.
 * vCarga, proPred and the optional xOutCat are written in that order, so the XML keeps the order
 * of the calls. The element is left open here; the footer command closes it by appending
 * </infCarga>.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCargaHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCargaHeaderCommand(string data) : base(data) { }

        /// <summary>
        /// Positions within the split line; index 0 is not read.
        /// </summary>
        private static readonly int vCarga = 1;     // N1a013	vCarga
        private static readonly int proPred = 2;    // N1a014	proPred
        private static readonly int xOutCat = 3;    // Campo OPCIONAL (N1a015)

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                // This is appended before the try, so the opening tag is written even if a field
                // read fails; the footer's finally then closes it.
                sb.Append("<infCarga>");

                // vCarga
                // proPred

                try
                {

                    // vCarga goes through the optional overload but is read with a direct index. A
                    // line therefore needs at least two fields, or this throws before anything is
                    // written inside infCarga.
                    this.AddOptionalTag("vCarga", fields[vCarga], sb);
                    // proPred is required, so it goes through AddTag like the other required
                    // fields.
                    this.AddTag("proPred", fields[proPred], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCarga, "<infCarga>");
                    // xOutCat is at index 3 and optional, so it is written only when the line
                    // has that field.
                    this.AddOptionalTag("xOutCat", fields, xOutCat, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // Errors are filed under ConhecimentoInfCarga with the <infCarga> label, the
                    // same pair that AddTag receives for proPred.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCarga, "<infCarga>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCarga, "<infCarga>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
