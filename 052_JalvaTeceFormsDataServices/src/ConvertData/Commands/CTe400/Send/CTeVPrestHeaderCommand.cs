/*
 * Opens a vPrest element and writes vTPrest and vRec as required values and vTPrestLiq as
 * optional, taking fields 1 to 3 from the first line of Data. The element is left open so that
 * child elements, such as the Comp blocks, can be added before the vPrest footer command closes
 * it. Errors are logged under the ConhecimentoVPrest code instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeVPrestHeaderCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int vTPrest = 1;
        private static readonly int vRec = 2;
        private static readonly int vTPrestLiq = 3;

        public CTeVPrestHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader cte = new StringReader(Data))
            {
                // This is written before the fields are read, so the opening tag is present even
                // if a lookup fails.
                sb.Append("<vPrest>");
                string[] ctes = cte.ReadLine().Split(Separator);
                try
                {
                    // Output order is vTPrest, vRec, vTPrestLiq, the field order in the line.
                    AddTag("vTPrest", ctes[vTPrest], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVPrest, "<vPrest>");

                    AddTag("vRec", ctes[vRec], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVPrest, "<vPrest>");

                    // The array-and-index overload is used here, so a line that stops after vRec
                    // does not throw on this line.
                    AddOptionalTag("vTPrestLiq", ctes, vTPrestLiq, sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Tags written before the missing field stay in sb, and vPrest remains open.
                    Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoVPrest,
                        "<vPrest>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoVPrest,
                        "<vPrest>", "", "Problema não identificado",
                        ex.Message));
                }
            }
        }
    }
}
