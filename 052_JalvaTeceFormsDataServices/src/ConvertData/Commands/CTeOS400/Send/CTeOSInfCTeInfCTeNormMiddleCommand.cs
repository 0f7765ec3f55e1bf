/*
 * Writes the optional refCTeCanc child of infCTeNorm from field 1 with no wrapper of its own, so
 * it runs between the infCTeNorm header and footer commands. Errors are logged against the
 * infCTeNorm code and context.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSInfCTeInfCTeNormMiddleCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        public CTeOSInfCTeInfCTeNormMiddleCommand(string data) : base(data)
        {
        }

        #region Constants

        private static readonly int refCTeCanc = 1;
        #endregion

        public void Execute(StringBuilder sb)
        {
            var lines = Data.Split(Separator);

            try
            {
                // Being optional covers only the value: a record with fewer than two parts still
                // throws on the index and is reported as Falta Campos.
                AddOptionalTag("refCTeCanc", lines[refCTeCanc], sb);              
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNorm, "<infCTeNorm>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoInfCTeNorm, "<infCTeNorm>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
