/*
 * Turns one data line into a veicNovos element with six children, chassi, cCor, xCor, cMod, vUnit
 * and vFrete, read from fields 1 to 6 in that order. Every child goes through AddTag with the same
 * group constant and tag text, so any error logged from this command carries the same context. The
 * end tag is appended in finally, so the element closes even when parsing stops partway.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormVeicNovosCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int chassi = 1;
        private static readonly int cCor = 2;
        private static readonly int xCor = 3;
        private static readonly int cMod = 4;
        private static readonly int vUnit = 5;
        /// <summary>
        /// This is the highest index used, so a line needs at least seven fields, counting field 0,
        /// to write every child.
        /// </summary>
        private static readonly int vFrete = 6;

        public CTeInfCTeNormVeicNovosCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<veicNovos>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chassi", linha[chassi], sb, ConhecimentoVeicNovos, "<veicnovos>");
                    AddTag("cCor", linha[cCor], sb, ConhecimentoVeicNovos, "<veicnovos>");
                    AddTag("xCor", linha[xCor], sb, ConhecimentoVeicNovos, "<veicnovos>");
                    AddTag("cMod", linha[cMod], sb, ConhecimentoVeicNovos, "<veicnovos>");
                    AddTag("vUnit", linha[vUnit], sb, ConhecimentoVeicNovos, "<veicnovos>");
                    AddTag("vFrete", linha[vFrete], sb, ConhecimentoVeicNovos, "<veicnovos>");


                }
                catch (IndexOutOfRangeException ex)
                {
                    // For a five-field line, chassi through cMod are written, vUnit throws, and
                    // vFrete is skipped.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoVeicNovos, "<veicnovos>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoVeicNovos, "<veicnovos>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</veicNovos>");
                }
            }
        }
    }
}
