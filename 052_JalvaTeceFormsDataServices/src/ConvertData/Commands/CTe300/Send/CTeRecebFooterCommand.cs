/*
 * Finishes the receb element by appending field 5 of the first data line as an optional email
 * child, then closing receb in finally. It does not write the start tag, so it depends on the
 * receb header command having run first.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeRecebFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// email is read from index 5, one past the header's fone index 4, within whichever line
        /// this command receives.
        /// </summary>
        private static readonly int email = 5;

        public CTeRecebFooterCommand(string data) : base(data)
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
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoReceb, "<receb>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoReceb, "<receb>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</receb>");
                }
            }
        }
    }
}
