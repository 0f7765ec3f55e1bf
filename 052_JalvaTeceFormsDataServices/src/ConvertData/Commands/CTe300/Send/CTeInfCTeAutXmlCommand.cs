/*
 * Writes one <autXML> element holding either a CNPJ or a CPF tag, taken from field 1 of the first
 * line of Data; any later lines are ignored. Failures go to the engine tagged with
 * ConhecimentoRem, and the element is closed either way.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using c = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe300;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeAutXmlCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeAutXmlCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based position of the document number in the split first line.
        /// </summary>
        private static readonly int cnpj_cpf = 1;

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sb.Append("<autXML>");
                string[] dt = sr.ReadLine().Split(Separator);
                try
                {
                    // The tag is chosen by length alone. A 14-character value becomes CNPJ; an
                    // 11-character value, or anything shorter, becomes CPF.
                    if (dt[cnpj_cpf].Length > 11)
                    {this.AddTag("CNPJ", dt[cnpj_cpf], sb, c.ConhecimentoRem, "<autXML>");}
                    else
                    {this.AddTag("CPF", dt[cnpj_cpf], sb, c.ConhecimentoRem, "<autXML>");}
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Errors use the ConhecimentoRem identifier, the same one passed to AddTag
                    // above.
                    this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoRem, "<autXML>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, c.ConhecimentoRem, "<autXML>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Once the try has been entered, this runs after either catch as well, so
                    // </autXML> always matches the opening tag written before the try.
                    sb.Append("</autXML>");
                }
            }
        }

        #endregion ITransformToXmlCommand Members
    }
}
