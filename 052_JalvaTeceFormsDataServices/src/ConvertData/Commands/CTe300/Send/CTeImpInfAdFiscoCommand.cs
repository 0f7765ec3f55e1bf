/*
 * Appends the optional vTotTrib and infAdFisco tags from fields 1 and 2 of the first line of Data.
 * It writes no wrapping element of its own, so the tags land inside whatever element is open in
 * sb. Errors are reported against the "<imp>" element name with the ConhecimentoImpInfAdicFisco
 * context.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeImpInfAdFiscoCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeImpInfAdFiscoCommand(string data) : base(data) { }

        private static readonly int vTotTrib = 1;
        private static readonly int infAdFisco = 2;
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string[] campos = reader.ReadLine().Split(Separator);
                try
                {
                    // Both use AddOptionalTag, but the index itself is still required: a line with
                    // only two parts throws before infAdFisco is written.
                    AddOptionalTag("vTotTrib", campos[vTotTrib], sb);
                    AddOptionalTag("infAdFisco", campos[infAdFisco], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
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
