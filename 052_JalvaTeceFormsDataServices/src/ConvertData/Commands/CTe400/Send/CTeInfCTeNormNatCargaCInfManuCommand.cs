/*
 * Appends a single cInfManu tag taken from field 1 of Data. It writes no wrapper element of its
 * own, so the tag lands inside whatever element earlier commands left open in sb. Missing or
 * failing fields are recorded through Engine.CreateError and not thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormNatCargaCInfManuCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int cInfManu = 1;

        public CTeInfCTeNormNatCargaCInfManuCommand(string data)
            : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            // Splits the whole Data string, not just its first line, so every Separator in Data
            // produces a field.
            string[] lineSplit = Data.Split(Separator);
            try
            {
                AddTag("cInfManu", lineSplit[cInfManu], sb, ConhecimentoAereoNatCargaCInfManu, "<cInfManu>");
            }
            catch (IndexOutOfRangeException error)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoNatCargaCInfManu, "<cInfManu>", "", "Falta Campos", error.Message));
            }
            catch (Exception error)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoAereoNatCargaCInfManu, "<cInfManu>", "", "Problema não identificado", error.Message));
            }
        }
    }
}
