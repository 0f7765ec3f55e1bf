/*
 * Finishes the dest element by writing the optional email from column 6 of the first line of Data,
 * then closing dest. The closing tag is appended in finally, so it follows even when the line is
 * too short or AddOptionalTag fails. This keeps the element opened by CTeDestHeaderCommand
 * balanced, and the failure is recorded as a dest error.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDestFooterCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Attributes
        private static readonly int email = 6;
        #endregion

        public CTeDestFooterCommand(string data) : base(data) { }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            using (var r = new StringReader(Data))
            {
                var line = r.ReadLine();
                // Only the first line is split and later lines in Data are ignored, so column 6 is
                // the seventh field of that line.
                string[] campos = line.Split(Separator);
                try
                {
                    AddOptionalTag("email", campos[email], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoDest, "<dest>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoDest, "<dest>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</dest>");
                }
            }
        }
        #endregion
    }
}
