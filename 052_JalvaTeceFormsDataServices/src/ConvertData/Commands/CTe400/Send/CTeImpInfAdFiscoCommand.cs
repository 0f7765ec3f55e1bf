/*
 * Appends the optional vTotTrib and infAdFisco fields from the first line of Data straight into
 * the caller's StringBuilder. It opens no element of its own. Failures inside the try are logged
 * on Engine with ConhecimentoImpInfAdicFisco as context and <imp> as the location.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpInfAdFiscoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Two positions read, so a record needs three fields for both to be handled.
        /// </summary>
        private static readonly int vTotTrib = 1;
        private static readonly int infAdFisco = 2;


        public CTeImpInfAdFiscoCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var values = reader.ReadLine().Split(Separator);

                try
                {
                    // Neither field is required, so AddOptionalTag receives no error context for
                    // either.
                    AddOptionalTag("vTotTrib", values[vTotTrib], sb);
                    AddOptionalTag("infAdFisco", values[infAdFisco], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // <imp> is only the reported location; this command writes no <imp> tag. With
                    // two fields, vTotTrib is handled first, then values[2] throws here.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpInfAdicFisco, "<imp>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpInfAdicFisco, "<imp>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
