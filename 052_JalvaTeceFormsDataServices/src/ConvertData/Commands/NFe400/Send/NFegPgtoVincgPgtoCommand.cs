/*
 * Writes one gPgto element from the first line of Data. nPag and idTransacao become attributes of
 * the opening tag, and tpMeioPgto, CNPJReceb and CNPJBasePSP become child tags. The closing tag is
 * appended in finally, and missing fields are reported to the engine instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFegPgtoVincgPgtoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions 1 and 2 feed the attributes; positions 3 to 5 feed the child tags.
        /// </summary>
        private static readonly int nPag = 1, idTransacao = 2, tpMeioPgto = 3, CNPJReceb = 4, CNPJBasePSP = 5;
        public NFegPgtoVincgPgtoCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                // Only the first line is split, so any text after the first line break in Data is
                // ignored.
                string[] c = sr.ReadLine().Split(Separator);
                try
                {
                    // The opening tag is built inside try, so even a short line reaches finally
                    // and gets its closing gPgto tag.
                    sb.Append("<gPgto nPag=\"").Append(c[nPag]).Append("\" idTransacao=\"").Append(c[idTransacao]).Append("\">");
                    AddTag("tpMeioPgto", c[tpMeioPgto], sb, NotaGPgtoVincGPgto, "<gPgto>");
                    AddTag("CNPJReceb", c[CNPJReceb], sb, NotaGPgtoVincGPgto, "<gPgto>");
                    AddTag("CNPJBasePSP", c[CNPJBasePSP], sb, NotaGPgtoVincGPgto, "<gPgto>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaGPgtoVincGPgto, "<gPgto>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaGPgtoVincGPgto, "<gPgto>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gPgto>");
                }
            }
        }
    }
}
