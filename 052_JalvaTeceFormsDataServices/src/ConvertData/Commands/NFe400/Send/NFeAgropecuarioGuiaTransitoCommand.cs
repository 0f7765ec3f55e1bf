/*
 * Turns one separated text record into a guiaTransito XML element and appends it to the caller's
 * StringBuilder. Execute reads only the first line of Data and splits it on the inherited
 * Separator. Fields 1, 2 and 4 are written as required tags and field 3 as an optional tag; field
 * 0 is not read. A missing field or any other exception is recorded through Engine.CreateError
 * with the current NumberLine rather than thrown, and the closing tag is always written.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeAgropecuarioGuiaTransitoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeAgropecuarioGuiaTransitoCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<guiaTransito>");

                // Only the first line is split, so any further lines in Data do not reach the
                // output.
                string[] SN = strReader.ReadLine().Split(Separator);

                try
                {
                    AddTag("tpGuia", SN[tpGuia], sb, NotaAgropecuarioGuiaTransito, "<tpGuia>");
                    AddTag("UFGuia", SN[UFGuia], sb, NotaAgropecuarioGuiaTransito, "<UFGuia>");
                    // The array-and-index overload is used here, so this line does not index SN
                    // itself.
                    AddOptionalTag("serieGuia", SN, serieGuia, sb);
                    AddTag("nGuia", SN[nGuia], sb, NotaAgropecuarioGuiaTransito, "<nGuia>");
                }
                catch (IndexOutOfRangeException exception)
                {
                    // A record with fewer than five fields stops at the first missing index, and
                    // the tags after it are skipped.
                    Engine.CreateError(new TransformError(NumberLine, NotaAgropecuarioGuiaTransito, "<guiaTransito>", string.Empty, "Faltou campos necessários", exception.Message));
                }
                catch (Exception exception)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaAgropecuarioGuiaTransito, "<guiaTransito>", string.Empty, "Erro não identificado", exception.Message));
                }
                finally
                {
                    // Because this is in finally, the element stays closed even after an error has
                    // been recorded.
                    sb.Append("</guiaTransito>");
                }
            }
        }

        private static readonly int tpGuia = 1;
        private static readonly int UFGuia = 2;
        private static readonly int serieGuia = 3;
        private static readonly int nGuia = 4;
    }
}
