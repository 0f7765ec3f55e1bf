/*
 * Writes a vehicle element wrapped in the grupo opening tag. It contains a required placa from
 * field 1, then optional UF and RNTC from fields 2 and 3, followed by the closing tag made from
 * grupo. NFeTranspVeicTranspCommand and NFeTranspReboqueCommand reuse this class unchanged.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeUtilExecuteVehicle : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int id = 0;
        private static readonly int placa = 1;
        private static readonly int UF = 2;
        private static readonly int RNTC = 3;

        private string grupo;

        public NFeUtilExecuteVehicle(string data, string grupo) : base(data)
        {
            this.grupo = grupo;
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append(grupo);
            var c = Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // Field 0, the record identifier, is what AddTag and the error reports name when
                // placa is missing.
                AddTag("placa", c[placa], sb, c[id], grupo);
                AddOptionalTag("UF", c, UF, sb);
                AddOptionalTag("RNTC", c, RNTC, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, c[id], grupo, "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, c[id], grupo, "", "Erro não identificado", e.Message));
            }
            finally
            {
                // Turns the opening tag into its closing one, for example "<abc>" into "</abc>",
                // and keeps that value in grupo.
                grupo = grupo.Replace("<", "</");
                sb.Append(grupo);
            }

        }
    }
}
