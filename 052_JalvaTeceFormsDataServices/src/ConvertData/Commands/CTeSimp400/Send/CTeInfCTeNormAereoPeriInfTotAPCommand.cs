/*
 * Writes a complete <infTotAP> element, with two required tags from the first line of the record
 * data. Unlike the header commands, it closes its own element, and it does so in a finally. That
 * keeps the element balanced even when a field is missing or a tag write fails and the error is
 * reported to the engine instead of thrown.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class
        CTeInfCTeNormAereoPeriInfTotAPCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 qTotProd = 1;

        private static readonly Int32 uniAP = 2;

        public CTeInfCTeNormAereoPeriInfTotAPCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<infTotAP>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    // The tags are appended in call order, qTotProd then uniAP. If the line has
                    // only two fields, qTotProd is written before fields[2] throws.
                    AddTag("qTotProd", fields[qTotProd], sb, ConhecimentoAereoPeriInfTotAP, "<infTotAP>");
                    AddTag("uniAP", fields[uniAP], sb, ConhecimentoAereoPeriInfTotAP, "<infTotAP>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAereoPeriInfTotAP, "<infTotAP>", "", "Falta Campos",
                            e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAereoPeriInfTotAP, "<infTotAP>", "",
                            "Problema não identificado", e.Message));
                }
                finally
                {
                    // This runs after success or after either catch, so the closing tag is always
                    // appended once the try is entered. It does not run if the split above throws,
                    // because the split is outside the try.
                    sb.Append("</infTotAP>");
                }
            }
        }

        #endregion
    }
}
