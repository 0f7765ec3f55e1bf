/*
 * Opens a <ferroEnv> element and writes CNPJ, the optional cInt and IE, and xNome from fields 1 to
 * 4 of the whole Data string. There is no finally block, so <ferroEnv> stays open after success
 * and after a logged error alike. Closing it is left to the ferroEnv footer command, which appends
 * </ferroEnv>.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormFerrovFerroEnvHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int CNPJ = 1;
        private static readonly int cInt = 2;
        private static readonly int IE = 3;
        private static readonly int xNome = 4;

        public CTeInfCTeNormFerrovFerroEnvHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<ferroEnv>");
            string[] array = this.Data.Split(Separator);
            try
            {
                AddTag("CNPJ", array[CNPJ], sb, ConhecimentoFerrovFerroEnv, "<ferroEnv>");
                // The cInt and IE tags go through AddOptionalTag, which takes no section or
                // parent. CNPJ and xNome pass both the ConhecimentoFerrovFerroEnv section and the
                // <ferroEnv> parent.
                AddOptionalTag("cInt", array[cInt], sb);
                AddOptionalTag("IE", array[IE], sb);
                AddTag("xNome", array[xNome], sb, ConhecimentoFerrovFerroEnv, "<ferroEnv>");
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrovFerroEnv, "<ferroEnv>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoFerrovFerroEnv, "<ferroEnv>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
