/*
 * Finishes the exped element by writing the optional email from column 5 of the first line of
 * Data. It then appends the exped close tag in finally, so the tag is written even when the line
 * is too short or the tag call fails. Failures go to Engine.CreateError under exped, and
 * CTeExpedHeaderCommand opens the element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeExpedFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        private static readonly int email = 5;
        #endregion
        
        public CTeExpedFooterCommand(string data) : base(data) { }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            using (var r = new StringReader(Data))
            {
                var line = r.ReadLine();
                // Only the first line is split, so "X;a;b;c;d;mail" gives the email mail; later
                // lines of Data play no part.
                string[] campos = line.Split(Separator);
                try
                {
                    AddOptionalTag("email", campos[email], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoExped, "<exped>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoExped, "<exped>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</exped>");
                }
            }
        }
        #endregion
    }
}
