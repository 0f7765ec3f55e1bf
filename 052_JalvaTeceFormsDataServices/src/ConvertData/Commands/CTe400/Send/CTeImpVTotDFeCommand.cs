/*
 * Appends the optional vTotDFe field from position 1 of the first line of Data directly to the
 * caller's StringBuilder, with no enclosing element. A missing position or other failure is logged
 * on Engine under <imp> with ConhecimentoImpInfAdicFisco.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpVTotDFeCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Only position 1 is read, so a record needs at least two fields.
        /// </summary>
        private static readonly int vTotDFe = 1;

        public CTeImpVTotDFeCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var values = reader.ReadLine().Split(Separator);
                try
                {
                    // Optional: AddOptionalTag gets no context, so any problem it raises reaches
                    // the handlers below.
                    AddOptionalTag("vTotDFe", values[vTotDFe], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Reached when the line has no separator, since values then holds only index
                    // 0.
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
