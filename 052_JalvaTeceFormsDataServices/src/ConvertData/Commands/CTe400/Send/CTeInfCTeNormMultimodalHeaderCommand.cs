/*
 * Opens <multimodal> and writes the required COTM and indNegociavel tags from columns 1 and 2 of
 * the whole Data string. The element is left for CTeInfCTeNormMultimodalFooterCommand to close.
 * Failures go to Engine.CreateError under ConhecimentoMultimodal.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormMultimodalHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int COTM = 1;
        private static readonly int indNegociavel = 2;

        public CTeInfCTeNormMultimodalHeaderCommand(string data) : base(data)
        {
        }
        
        /// <summary>
        ///     Transform Operation
        /// </summary>
        /// <param name="sb">String Builder</param>
        public void Execute(StringBuilder sb)
        {
            sb.Append("<multimodal>");
            var readLine = Data.Split(Separator);
            try
            {
                AddTag("COTM", readLine[COTM], sb, ConhecimentoMultimodal, "<multimodal>");
                // With a two-field record, COTM is already written when this indexing throws, so
                // the builder holds a partial element and a 'Falta Campos' error is raised.
                AddTag("indNegociavel", readLine[indNegociavel], sb, ConhecimentoMultimodal, "<multimodal>");
            }
            catch (IndexOutOfRangeException exception)
            {
                // This handler must come before the general Exception catch below, because C#
                // rejects a catch clause that an earlier, broader one makes unreachable.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoMultimodal, "<multimodal>", "",
                    "Falta Campos", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoMultimodal, "<multimodal>", "",
                    "Problema não identificado", exception.Message));
            }
        }
    }
}
