/*
 * Writes a complete <infQ> element from the first line of the record data, with three required
 * tags in the order cUnid, tpMed, qCarga. Failures are reported to the engine with String.Empty in
 * the fourth error argument, not thrown. The finally closes the element even after an error.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormInfCargaInfQHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 cUnid = 1;
        private static readonly Int32 tpMed = 2;
        private static readonly Int32 qCarga = 3;

        public CTeInfCTeNormInfCargaInfQHeaderCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<infQ>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("cUnid", fields[cUnid], sb, ConhecimentoInfQ, "<infQ>");
                    AddTag("tpMed", fields[tpMed], sb, ConhecimentoInfQ, "<infQ>");
                    // The tags are written in call order. A line with three fields writes cUnid
                    // and tpMed, then fields[3] throws, so the element closes with two of its
                    // three tags and "Falta Campos" is recorded.
                    AddTag("qCarga", fields[qCarga], sb, ConhecimentoInfQ, "<infQ>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoInfQ, "<infQ>", String.Empty,
                            "Falta Campos",
                            e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoInfQ, "<infQ>", String.Empty,
                            "Problema não identificado", e.Message));
                }
                finally
                {
                    // This runs after success or after either catch, so </infQ> always follows the
                    // opening tag once the try is entered.
                    sb.Append("</infQ>");
                }
            }
        }

        #endregion
    }
}
