/*
 * Opens the natCarga element and writes xDime through AddOptionalTag from field 1 of Data, split
 * on Separator. The element is left open for the commands that follow, and the natCarga footer
 * command closes it.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormNatCargaHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int xDime = 1;

        public CTeInfCTeNormNatCargaHeaderCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<natCarga>");
            string[] lineSplit = Data.Split(Separator);
            try
            {
                // A record with only one field throws at index 1 after the opening tag is already
                // written, so natCarga stays open with no xDime.
                AddOptionalTag("xDime", lineSplit[xDime], sb);
            }
            catch (IndexOutOfRangeException error)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoNatCarga, "<natCarga>", "", "Falta Campos", error.Message));
            }
            catch (Exception error)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoNatCarga, "<natCarga>", "", "Problema não identificado", error.Message));
            }
        }
    }
}
