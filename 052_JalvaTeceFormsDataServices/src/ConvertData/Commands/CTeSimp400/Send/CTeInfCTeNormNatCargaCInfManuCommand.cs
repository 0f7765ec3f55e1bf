/*
 * Writes a single cInfManu tag with no enclosing element of its own, so its place in the output
 * depends on elements opened by other commands. The whole Data string is split. A missing field or
 * other failure is reported to the engine under the cInfManu constant.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class
        CTeInfCTeNormNatCargaCInfManuCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly Int32 cInfManu = 1;

        public CTeInfCTeNormNatCargaCInfManuCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            // Data is split directly with no reader, so the split sees the full string, including
            // any line breaks in it.
            String[] fields = Data.Split(Separator);
            try
            {
                // With only one field, fields[1] throws and nothing is appended by this command.
                AddTag("cInfManu", fields[cInfManu], sb,
                    ConhecimentoAereoNatCargaCInfManu, "<cInfManu>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(
                    new TransformError(NumberLine, ConhecimentoAereoNatCargaCInfManu, "<cInfManu>", "", "Falta Campos",
                        e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(
                    new TransformError(NumberLine, ConhecimentoAereoNatCargaCInfManu, "<cInfManu>", "",
                        "Problema não identificado", e.Message));
            }
        }

        #endregion
    }
}
