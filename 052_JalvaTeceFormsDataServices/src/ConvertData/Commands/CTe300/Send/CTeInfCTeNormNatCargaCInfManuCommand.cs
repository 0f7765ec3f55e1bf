/*
 * Writes a bare cInfManu tag with no wrapping element, using column 1 of the whole Data string
 * split on Separator. It is meant to run between the natCarga header and footer commands, once per
 * value. A short line is logged as missing fields and produces no tag.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormNatCargaCInfManuCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        private static readonly int cInfManu = 1;
        #endregion
        public CTeInfCTeNormNatCargaCInfManuCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            // Data is split as a whole, not line by line, so a multi-line Data keeps line breaks
            // inside its parts. The split sits outside the try.
            var linha1 = Data.Split(Separator);
            try
            {
               AddTag("cInfManu", linha1[cInfManu], sb, ConhecimentoAereoNatCargaCInfManu, "<cInfManu>");
            }
            //Verificação de erro por falta de campos
            catch (IndexOutOfRangeException ie)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoNatCargaCInfManu, "<cInfManu>", "", "Falta Campos", ie.Message));
            }
            //Verificação de erro caso não caia em nenhum dos erros anteriores
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoNatCargaCInfManu, "<cInfManu>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
