/*
 * Writes a veicNovos element from fields 1 to 6 of one separated data line. Its six children are
 * chassi, cCor, xCor, cMod, vUnit and vFrete, each written through AddTag with the
 * ConhecimentoVeicNovos group. The AddTag calls and the TransformError entries pass the lower-case
 * label "<veicnovos>". Exceptions are logged through Engine.CreateError, and the finally block
 * closes the element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormVeicNovosCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeNormVeicNovosCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// A full line has seven fields, indices 0 to 6; index 0 is not read.
        /// </summary>
        private static readonly int chassi = 1;
        private static readonly int cCor = 2;
        private static readonly int xCor = 3;
        private static readonly int cMod = 4;
        private static readonly int vUnit = 5;
        private static readonly int vFrete = 6;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<veicNovos>");
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // Each value is indexed at its own call, so tags that were already appended
                    // stay in the output when a later index is missing.
                    AddTag("chassi", fields[chassi], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVeicNovos, "<veicnovos>");

                    AddTag("cCor", fields[cCor], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVeicNovos, "<veicnovos>");

                    AddTag("xCor", fields[xCor], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVeicNovos, "<veicnovos>");

                    AddTag("cMod", fields[cMod], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVeicNovos, "<veicnovos>");

                    AddTag("vUnit", fields[vUnit], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVeicNovos, "<veicnovos>");

                    AddTag("vFrete", fields[vFrete], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoVeicNovos, "<veicnovos>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: a line of five fields writes chassi through cMod, then fields[5]
                    // throws. vUnit and vFrete are omitted and "Falta Campos" is recorded.
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoVeicNovos, "<veicnovos>",
                        "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoVeicNovos, "<veicnovos>",
                        "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This runs after both catches, so the element is also closed in the failing
                    // example.
                    sb.Append("</veicNovos>");
                }
            }
        }
    }
}
