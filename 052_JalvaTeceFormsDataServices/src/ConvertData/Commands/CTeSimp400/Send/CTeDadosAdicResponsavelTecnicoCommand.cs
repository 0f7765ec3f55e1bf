/*
 * Writes a Contingencia element holding chave, hashCSRT and tpEmis from fields 1 to 3 of the split
 * record via AddTag. Unlike its neighbours it derives from AbstractTransformToXmlCTe400 and
 * reports under that class's ResponsavelTecnico code. The opening tag is written before the try
 * and the closing one in finally, so the element is always closed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicResponsavelTecnicoCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field indexes; a complete record has at least four fields.
        /// </summary>
        private static readonly int chave = 1;
        private static readonly int hashCSRT = 2;
        private static readonly int tpEmis = 3;

        public CTeDadosAdicResponsavelTecnicoCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] dados = Data.Split(Separator);

            sb.Append("<Contingencia>");

            try
            {
                AddTag("chave", dados[chave], sb, AbstractTransformToXmlCTe400.ResponsavelTecnico, "<RespTecContingencias>");
                AddTag("hashCSRT", dados[hashCSRT], sb, AbstractTransformToXmlCTe400.ResponsavelTecnico, "<RespTecContingencias>");
                // With only three fields, chave and hashCSRT are written, this call throws, and
                // the error is recorded before finally closes the element.
                AddTag("tpEmis", dados[tpEmis], sb, AbstractTransformToXmlCTe400.ResponsavelTecnico, "<RespTecContingencias>");
            }
            catch (IndexOutOfRangeException up)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe400.ResponsavelTecnico, "<RespTecContingencias>", "", "Faltou campos necessários", up.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe400.ResponsavelTecnico, "<RespTecContingencias>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</Contingencia>");
            }
        }

    }
}
