/*
 * Writes one complete Comp element: xNome and vComp from fields 1 and 2 of the first line of Data.
 * Both are required and reported under the ConhecimentoVPrestComp code. The opening and closing
 * tags are both written here, so repeated calls produce sibling Comp elements.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeVPrestCompCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int xNome = 1;
        private static readonly int vComp = 2;

        public CTeVPrestCompCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader nftes = new StringReader(Data))
            {
                sb.Append("<Comp>");
                // Only the first line of Data is read.
                string[] nftet = nftes.ReadLine().Split(Separator);

                try
                {
                    AddTag("xNome", nftet[xNome], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVPrestComp, "<Comp>");

                    AddTag("vComp", nftet[vComp], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVPrestComp, "<Comp>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // With a line holding only fields 0 and 1, xNome is written and the vComp
                    // lookup throws into this handler.
                    Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoVPrestComp,
                        "<Comp>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoVPrestComp,
                        "<Comp>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Closing in the finally keeps Comp balanced even after a failed lookup.
                    sb.Append("</Comp>");
                }
            }
        }
    }
}
