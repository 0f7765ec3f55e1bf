/*
 * Writes one complete infQ element from the first line of its input. The opening tag is appended,
 * then cUnid, tpMed and qCarga are read from indices 1 to 3 and added in that order through
 * AddTag. A finally block closes the element, so this command needs no separate footer.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCargaInfQHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCargaInfQHeaderCommand(string data) : base(data) { }

        /// <summary>
        /// Positions in the split line; index 0 is not read.
        /// </summary>
        private static readonly int cUnid = 1;  // N1a017	cUnid
        private static readonly int tpMed = 2;  // N1a018	tpMed
        private static readonly int qCarga = 3; // N1a019	qCarga

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                // This is appended before the split, so the element is already open when the line
                // is parsed.
                sb.Append("<infQ>");
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {

                    // cUnid
                    // tpMed
                    // qCarga
                    this.AddTag("cUnid", fields[cUnid], sb, AbstractTransformToXmlCTe300.ConhecimentoInfQ, "<infQ>");
                    this.AddTag("tpMed", fields[tpMed], sb, AbstractTransformToXmlCTe300.ConhecimentoInfQ, "<infQ>");
                    // qCarga needs a line of at least four fields. With three fields (indices 0 to
                    // 2), cUnid and tpMed are written, fields[3] throws, and a "Falta Campos"
                    // error is recorded; finally still closes infQ, which leaves a partial
                    // element.
                    this.AddTag("qCarga", fields[qCarga], sb, AbstractTransformToXmlCTe300.ConhecimentoInfQ, "<infQ>");
                }
                catch (IndexOutOfRangeException e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfQ, "<infQ>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfQ, "<infQ>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</infQ>");
                }
            }
        }
    }
}
