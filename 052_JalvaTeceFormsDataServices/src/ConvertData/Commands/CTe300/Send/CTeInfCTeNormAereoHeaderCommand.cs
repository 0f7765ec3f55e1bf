/*
 * Opens the <aereo> element and fills its nMinu, nOCA and dPrevAereo children from the first line
 * of Data, split on Separator. The element is left open so that a later footer command can close
 * it after any nested elements. A missing column or any other exception inside the try is passed
 * to Engine.CreateError rather than thrown, so conversion goes on. In that case the tags written
 * before the failure stay in the output.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAereoHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        /// <summary>
        /// Positions of each field in the split line; column 0 is not read here.
        /// </summary>
        private static readonly int nMinu = 1;
        private static readonly int nOCA = 2;
        private static readonly int dPrevAereo = 3;
        #endregion       
        public CTeInfCTeNormAereoHeaderCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                sb.Append("<aereo>");
                // The opening tag is appended before this split, so it is kept even when fields
                // are missing. Only the first line of Data is used, and the split runs outside the
                // try.
                var linha1 = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("nMinu",  linha1[nMinu], sb);
                    AddOptionalTag("nOCA",  linha1[nOCA], sb);
                    // Example: with only three columns, nMinu and nOCA are already appended when
                    // linha1[3] throws. The output keeps both, and an error is recorded for the
                    // missing dPrevAereo.
                    AddTag("dPrevAereo", linha1[dPrevAereo], sb, ConhecimentoAereo, "<aereo>");
                }
                //Verificação de erro por falta de campos
                catch (IndexOutOfRangeException ie)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereo, "<aereo>", "", "Falta Campos", ie.Message));
                }
                //Verificação de erro caso não caia em nenhum dos erros anteriores
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereo, "<aereo>", "", "Problema não identificado", e.Message));
                }      
            }
        }
    }
}
