/*
 * Writes a self-contained <tarifa> element from the first line of Data, split on Separator. CL and
 * vTar are passed to AddTag, while cTar goes through AddOptionalTag with only its name and value.
 * Failures from indexing or the add calls are sent to Engine.CreateError with the tarifa section
 * and tag, not thrown.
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
    public class CTeInfCTeNormAereoTarifaCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        private static readonly int CL = 1;
        private static readonly int cTar = 2;
        private static readonly int vTar = 3;
        #endregion

        public CTeInfCTeNormAereoTarifaCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                sb.Append("<tarifa>");
                var linha1 = stringReader.ReadLine().Split(Separator);
                try
                {
                    // AddTag is given a section and parent tag as context, which AddOptionalTag
                    // for cTar does not receive.
                    AddTag("CL", linha1[CL], sb, ConhecimentoAereo, "<aereo>");
                    AddOptionalTag("cTar", linha1[cTar], sb);
                    AddTag("vTar",  linha1[vTar], sb, ConhecimentoAereo, "<aereo>");
                }
                //Verificação de erro por falta de campos
                catch (IndexOutOfRangeException ie)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoTarifa, "<tarifa>", "", "Falta Campos", ie.Message));
                }
                //Verificação de erro caso não caia em nenhum dos erros anteriores
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoTarifa, "<tarifa>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    // Appended in finally so that </tarifa> always follows <tarifa>. A missing
                    // vTar at index 3 still leaves CL and cTar inside a closed element.
                    sb.Append("</tarifa>");
                }
            }
        }
    }
}
