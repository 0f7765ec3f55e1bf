/*
 * Opens <ferroEnv> and writes the required CNPJ and xNome tags, with optional cInt and IE, from
 * columns 1 to 4 of the whole Data string. The element is not closed here;
 * CTeInfCTeNormFerrovFerroEnvFooterCommand appends </ferroEnv>. This header therefore has to come
 * first, with any child output in between. Failures go to Engine.CreateError under
 * ConhecimentoFerrovFerroEnv.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class
        CTeInfCTeNormFerrovFerroEnvHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int cInt = 2;
        private static readonly int IE = 3;
        private static readonly int xNome = 4;

        public CTeInfCTeNormFerrovFerroEnvHeaderCommand(string data) : base(data)
        {
        }
        
        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            // This is written before the try and never undone, so a record that fails still leaves
            // <ferroEnv> open for the footer to close.
            sb.Append("<ferroEnv>");
            var readLine = Data.Split(Separator);
            try
            {
                AddTag("CNPJ", readLine[CNPJ], sb, ConhecimentoFerrovFerroEnv, "<ferroEnv>");
                AddOptionalTag("cInt", readLine[cInt], sb);
                AddOptionalTag("IE", readLine[IE], sb);
                AddTag("xNome", readLine[xNome], sb, ConhecimentoFerrovFerroEnv, "<ferroEnv>");
                
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrovFerroEnv, "<ferroEnv>", "",
                    "Falta Campos", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoFerrovFerroEnv, "<ferroEnv>", "",
                    "Problema não identificado", exception.Message));
            }
        }
    }
}
