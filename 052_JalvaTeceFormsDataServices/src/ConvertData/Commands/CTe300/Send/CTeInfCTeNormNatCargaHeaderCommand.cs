/*
 * Opens <natCarga> and writes the optional xDime value from column 1 of Data split on Separator.
 * The element stays open so that cInfManu commands can add children before the footer closes it.
 * Failures are logged with the natCarga context, not thrown.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormNatCargaHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        #region Fields
        private static readonly int xDime = 1;
        #endregion
        public CTeInfCTeNormNatCargaHeaderCommand(string data)
            : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<natCarga>");
            var linha1 = Data.Split(Separator);
            try
            {
                // xDime is the only field read. If the line has a single column, the index error
                // is logged and <natCarga> remains open with no children.
                AddOptionalTag("xDime",  linha1[xDime], sb);
            }
            //Verificação de erro por falta de campos
            catch (IndexOutOfRangeException ie)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoNatCarga, "<natCarga>", "", "Falta Campos", ie.Message));
            }
            //Verificação de erro caso não caia em nenhum dos erros anteriores
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoNatCarga, "<natCarga>", "", "Problema não identificado", e.Message));
            }        
        }
    }
}
