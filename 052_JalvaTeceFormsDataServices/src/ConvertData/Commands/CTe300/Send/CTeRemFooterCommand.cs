/*
 * Closes the rem element after adding the optional email child from field 6 of the first data
 * line. It writes no start tag, so the rem header command must have opened rem first. </rem> is
 * appended in finally, even when the line is too short and the error is logged through Engine.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeRemFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// For a line of six fields (indices 0 to 5), this index throws, no email is written, and
        /// rem is still closed.
        /// </summary>
        private static readonly int email = 6;

        public CTeRemFooterCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var linha = reader.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("email", linha[email], sb);

                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRem, "<rem>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoRem, "<rem>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</rem>");
                }
            }
        }
    }
}
