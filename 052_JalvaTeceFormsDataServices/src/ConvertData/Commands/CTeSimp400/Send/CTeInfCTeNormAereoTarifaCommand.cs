/*
 * Writes a complete <tarifa> element from the first line of the record data. The element holds CL
 * and vTar, which go through AddTag, and cTar, which goes through AddOptionalTag. A missing field
 * or other failure is reported to the engine under the tarifa constant. The finally still closes
 * the element, so the output stays balanced after an error.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAereoTarifaCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 CL = 1;

        private static readonly Int32 cTar = 2;

        private static readonly Int32 vTar = 3;

        public CTeInfCTeNormAereoTarifaCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<tarifa>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    // The calls run in output order: CL, then cTar, then vTar. With only three
                    // fields, CL and cTar are written and fields[3] throws, which is reported as
                    // "Falta Campos".
                    AddTag("CL", fields[CL], sb, ConhecimentoAereo, "<aereo>");
                    AddOptionalTag("cTar", fields[cTar], sb);
                    AddTag("vTar", fields[vTar], sb, ConhecimentoAereo, "<aereo>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAereoTarifa, "<tarifa>", "", "Falta Campos",
                            e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoAereoTarifa, "<tarifa>", "",
                            "Problema não identificado", e.Message));
                }
                finally
                {
                    // Appended whether the tags succeed or a catch handles the failure, so
                    // </tarifa> always follows the opening tag written above.
                    sb.Append("</tarifa>");
                }
            }
        }

        #endregion
    }
}
