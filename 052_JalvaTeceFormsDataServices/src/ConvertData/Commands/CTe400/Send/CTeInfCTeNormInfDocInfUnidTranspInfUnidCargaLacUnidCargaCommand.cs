/*
 * Writes one complete lacUnidCarga element holding the required nLacre from field 1, with field 0
 * as the record code for errors. The opening tag goes out before the split and the closing tag
 * goes out in a finally. So an empty lacUnidCarga pair is still emitted when field 1 is missing.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand
        : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private readonly static int id = 0;
        private readonly static int nLacre = 1;

        public CTeInfCTeNormInfDocInfUnidTranspInfUnidCargaLacUnidCargaCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<lacUnidCarga>");
            string[] dttes = Data.Split(Separator);
            try
            {
                AddTag("nLacre", dttes[nLacre], sb, dttes[id], "<lacUnidCarga>");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line holding a single field makes the dttes[1] lookup throw. This logs Falta
                // Campos under that field's value as the code.
                Engine.CreateError(new TransformError(NumberLine, dttes[id],
                    "<lacUnidCarga>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, dttes[id],
                    "<lacUnidCarga>", "", "Problema não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</lacUnidCarga>");
            }
        }
    }
}
