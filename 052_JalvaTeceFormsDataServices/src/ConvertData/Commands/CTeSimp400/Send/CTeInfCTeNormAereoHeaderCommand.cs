/*
 * Opens an <aereo> element and writes its child tags from the first line of the record data. It
 * leaves the element open so that tags appended to the same builder afterwards land inside it,
 * until the footer command writes </aereo>. Fields are picked by fixed positions after splitting
 * on the base class Separator. A missing field or any other failure while writing tags goes to
 * Engine.CreateError rather than being thrown, so the builder keeps whatever was appended before
 * the failure.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAereoHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line, and index 0 is never read by this command.
        /// </summary>
        private static readonly Int32 nMinu = 1;

        private static readonly Int32 nOCA = 2;

        private static readonly Int32 dPrevAereo = 3;

        public CTeInfCTeNormAereoHeaderCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<aereo>");
                // Only the first line of Data is split. This call sits outside the try, so only
                // failures from indexing and tag writing become transform errors below.
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    AddOptionalTag("nMinu", fields[nMinu], sb);
                    AddOptionalTag("nOCA", fields[nOCA], sb);
                    AddTag("dPrevAereo", fields[dPrevAereo], sb, ConhecimentoAereo, "<aereo>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAereo, "<aereo>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAereo, "<aereo>", "",
                            "Problema não identificado", e.Message));
                }
            }
        }

        #endregion
    }
}
