/*
 * Writes one Comp element with xNome and vComp children from fields 1 and 2 of the split record,
 * reporting problems under the ConhecimentoDetComp code. The opening tag is appended before
 * splitting and the closing tag in finally, so the Comp element is closed even when fields are
 * missing.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDetCompCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions; index 0 of the split record is not read.
        /// </summary>
        private static readonly int xNome = 1;
        private static readonly int vComp = 2;
        public CTeDetCompCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<Comp>");

            string[] dados = Data.Split(Separator);

            try
            {
                AddTag("xNome", dados[xNome], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetComp, "<Comp>");
                // With only two fields, xNome is written, this call throws, and the catch records
                // the error before finally closes Comp.
                AddTag("vComp", dados[vComp], sb, AbstractTransformToXmlCTeSimp400.ConhecimentoDetComp, "<Comp>");
            }
            catch(IndexOutOfRangeException up)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetComp, "<Comp>", "", "Faltou campos necessários", up.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.ConhecimentoDetComp, "<Comp>", "", "Erro não identificado", e.Message));
            }
            finally
            {
                sb.Append("</Comp>");
            }
        }

    }
}
