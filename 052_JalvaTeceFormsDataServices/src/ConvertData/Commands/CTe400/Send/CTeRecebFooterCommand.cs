/*
 * Finishes the receb element that CTeRecebHeaderCommand opens without closing. It writes an
 * optional email tag from field 5 of its own data line, then appends </receb>. Failures are logged
 * to Engine.CreateError under the ConhecimentoReceb group, and the finally block writes the
 * closing tag in either case.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeRecebFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeRecebFooterCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Only index 5 is read, so a line needs at least six fields for email to be reached.
        /// </summary>
        private static readonly int email = 5;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    // AddOptionalTag gets no group or label; the index is still read first, so a
                    // shorter line goes to the first catch.
                    AddOptionalTag("email", fields[email], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(
                        new TransformError(this.NumberLine,
                            AbstractTransformToXmlCTe400.ConhecimentoReceb,
                            "<receb>", "",
                            "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoReceb,
                        "<receb>", "",
                        "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Because receb is closed here, this command must run after the header and
                    // after any other content meant to sit inside receb.
                    sb.Append("</receb>");
                }
            }
        }
    }
}
