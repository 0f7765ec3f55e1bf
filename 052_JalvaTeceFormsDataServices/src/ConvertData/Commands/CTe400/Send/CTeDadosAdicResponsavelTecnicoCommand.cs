/*
 * Writes one Contingencia element holding chave, hashCSRT and tpEmis, taken from columns 1 to 3 of
 * the record. The element is opened before the try and closed in finally, so the output stays
 * balanced when a column is missing. In that case the tags written before the failure remain, and
 * the error is recorded under RespTecContingencias.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicResponsavelTecnicoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Atributtes
        //campos separados por ";"
        private static readonly int chave = 1;
        private static readonly int hashCSRT = 2;
        private static readonly int tpEmis = 3;
        #endregion

        public CTeDadosAdicResponsavelTecnicoCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            string[] campos = Data.Split(Separator);
            // This is appended outside the try, so the closing tag in finally always has a
            // partner.
            sb.Append("<Contingencia>");
            try
            {
                // A record with only three fields writes chave and hashCSRT, then fails on tpEmis
                // at index 3.
                AddTag("chave", campos[chave], sb, ResponsavelTecnico, "<RespTecContingencias>");
                AddTag("hashCSRT", campos[hashCSRT], sb, ResponsavelTecnico, "<RespTecContingencias>");
                AddTag("tpEmis", campos[tpEmis], sb, ResponsavelTecnico, "<RespTecContingencias>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, ResponsavelTecnico, "<RespTecContingencias>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, ResponsavelTecnico, "<RespTecContingencias>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</Contingencia>");
            }
        }
        #endregion
    }
}
