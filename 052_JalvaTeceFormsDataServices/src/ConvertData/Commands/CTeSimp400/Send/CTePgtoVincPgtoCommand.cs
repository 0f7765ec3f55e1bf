/*
 * Writes one complete <pgto> element from the first line of Data. nPag and idTransacao become
 * attributes written straight into sb, and tpMeioPgto, CNPJReceb and CNPJBasePSP become child tags
 * through AddTag with ConhecimentoPgtoVincPgto. The closing </pgto> is appended in finally. Each
 * instance writes a single <pgto>, so several can sit between the pgtoVinc header and footer
 * commands.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTePgtoVincPgtoCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int nPag = 1;
        private static readonly int idTransacao = 2;
        private static readonly int tpMeioPgto = 3;
        private static readonly int CNPJReceb = 4;
        private static readonly int CNPJBasePSP = 5;

        public CTePgtoVincPgtoCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                // Only the first line of Data is used.
                var lineHeader = reader.ReadLine().Split(Separator);

                try
                {
                    // The attribute values are appended exactly as they come from the line. For
                    // nPag 1 and idTransacao T9, the output is <pgto nPag="1" idTransacao="T9">.
                    sb.Append("<pgto nPag=\"").Append(lineHeader[nPag]).Append("\" idTransacao=\"").Append(lineHeader[idTransacao]).Append("\">");
                    AddTag("tpMeioPgto", lineHeader[tpMeioPgto], sb, ConhecimentoPgtoVincPgto, "<pgto>");
                    AddTag("CNPJReceb", lineHeader[CNPJReceb], sb, ConhecimentoPgtoVincPgto, "<pgto>");

                    AddTag("CNPJBasePSP", lineHeader[CNPJBasePSP], sb, ConhecimentoPgtoVincPgto, "<pgto>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoPgtoVincPgto, "<pgto>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoPgtoVincPgto, "<pgto>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</pgto>");
                }
            }
        }
    }
}
