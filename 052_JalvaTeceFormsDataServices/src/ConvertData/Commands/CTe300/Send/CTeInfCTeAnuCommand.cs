/*
 * Produces an <infCteAnu> element with chCte and dEmi from fields 1 and 2 of the first line of
 * Data, both through AddTag. Missing fields or other exceptions become TransformErrors tagged with
 * NumberLine and ConhecimentoInfCTeAnu, and the element is closed in a finally block.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeAnuCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeAnuCommand(string data) : base(data) { }

        /// <summary>
        /// Field positions; field 0 is not used here.
        /// </summary>
        private static readonly int chCte = 1;
        private static readonly int dEmi = 2;
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                sb.Append("<infCteAnu>");

                string[] campos = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chCte", campos[chCte], sb, ConhecimentoInfCTeAnu, "<infCteAnu>");
                    AddTag("dEmi", campos[dEmi], sb, ConhecimentoInfCTeAnu, "<infCteAnu>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeAnu, "<infCteAnu>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeAnu, "<infCteAnu>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // In finally, so the closing tag is written even when a catch has logged an
                    // error.
                    sb.Append("</infCteAnu>");
                }
            }
        }
    }
}
