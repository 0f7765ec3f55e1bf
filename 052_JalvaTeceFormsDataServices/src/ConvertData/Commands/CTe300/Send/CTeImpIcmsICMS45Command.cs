/*
 * Writes the <ICMS45> group, which carries only the CST from position 1 of the record's first
 * line; errors are reported under ConhecimentoImpICMS45.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Masc;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformUtils;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpIcmsICMS45Command : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpIcmsICMS45Command(string data) 
            : base(data)
        { }


        private static readonly int CST = 1;

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<ICMS45>");

                string[] field = reader.ReadLine().Split(Separator);

                try
                {

                    AddTag("CST", field[CST], sb, ConhecimentoImpICMS45, "<ICMS45>");
                }
                catch (System.IndexOutOfRangeException ioorex)
                {
                    // Because the index is evaluated before AddTag runs, a failure here leaves
                    // just the empty <ICMS45></ICMS45> pair in sb.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS45, "<ICMS45>", "", "Falta Campos", ioorex.Message));

                }
                catch (System.Exception ex)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, ConhecimentoImpICMS45, "<ICMS45>", "", "Problema não identificado", ex.Message));

                }
                finally
                {
                    // This is in the finally block, so the element is closed even when reading CST
                    // fails, for example when the record splits into a single piece with no
                    // position 1.
                    sb.Append("</ICMS45>");
                }

            }
        }

    }
}
