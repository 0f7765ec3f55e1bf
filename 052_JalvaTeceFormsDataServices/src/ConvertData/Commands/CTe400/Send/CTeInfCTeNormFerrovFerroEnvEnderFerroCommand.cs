/*
 * Emits a self-contained <enderFerro> address element from the first line of Data, using columns 1
 * to 8 in order. xLgr, cMun, xMun, CEP and UF are required; nro, xCpl and xBairro are optional.
 * Errors while reading columns or adding tags are passed to Engine.CreateError with the
 * ConhecimentoFerrovFerroEnvEnderFerro context and the '<enderferro>' label. The finally block
 * always appends </enderFerro>, so this command leaves no open tag for another command to close.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class
        CTeInfCTeNormFerrovFerroEnvEnderFerroCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Column positions 1 to 8 of the split line. Index 0 is not read, so a complete record has
        /// at least nine fields.
        /// </summary>
        private static readonly int xLgr = 1;
        private static readonly int nro = 2;
        private static readonly int xCpl = 3;
        private static readonly int xBairro = 4;
        private static readonly int cMun = 5;
        private static readonly int xMun = 6;
        private static readonly int CEP = 7;
        private static readonly int UF = 8;

        public CTeInfCTeNormFerrovFerroEnvEnderFerroCommand(string data) : base(data)
        {
        }
        
        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                sb.Append("<enderFerro>");
                // Only the first line of Data is read, and this split runs outside the try, so its
                // failures are not reported through Engine.CreateError.
                var readLine = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("xLgr", readLine[xLgr], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                    AddOptionalTag("nro", readLine[nro], sb);
                    AddOptionalTag("xCpl", readLine[xCpl], sb);
                    AddOptionalTag("xBairro", readLine[xBairro], sb);
                    AddTag("cMun", readLine[cMun], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                    AddTag("xMun", readLine[xMun], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                    AddTag("CEP", readLine[CEP], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");
                    // UF is the last column read. A record of exactly eight fields (indexes 0 to
                    // 7) writes every tag up to CEP and then fails here as 'Falta Campos'.
                    AddTag("UF", readLine[UF], sb, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>");                    
                }
                catch (IndexOutOfRangeException exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>",
                        "", "Falta Campos", exception.Message));
                }
                catch (Exception exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrovFerroEnvEnderFerro, "<enderferro>",
                        "", "Problema não identificado", exception.Message));
                }
                finally
                {
                    sb.Append("</enderFerro>");
                }
            }
        }
    }
}
