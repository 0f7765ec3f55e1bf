/*
 * Writes a complete <infCteSub> element from the first line of the record data, with a required
 * chCte and an optional indAlteraToma. The class is internal, so only its own assembly can create
 * it. Errors are reported to the engine rather than thrown, and the finally closes the element
 * either way.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    internal class CTeInfCteSubHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are positions in the split line, and index 0 is not read.
        /// </summary>
        private static readonly Int32 chCte = 1;

        private static readonly Int32 indAlteraToma = 2;

        public CTeInfCteSubHeaderCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            using (var strReader = new StringReader(Data))
            {
                sb.Append("<infCteSub>");
                String[] fields = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chCte", fields[chCte], sb, ConhecimentoinfCteSub, "<infCteSub>");
                    // Optional in the output, but its index must exist. With two fields, chCte is
                    // written and fields[2] throws, which is reported as "Falta Campos".
                    AddOptionalTag("indAlteraToma", fields[indAlteraToma], sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoinfCteSub, "<infCteSub>", "", "Falta Campos",
                            e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(
                        new TransformError(NumberLine, ConhecimentoinfCteSub, "<infCteSub>", "",
                            "Problema não identificado", e.Message));
                }
                finally
                {
                    // Appended after success or after either catch, keeping <infCteSub> balanced.
                    sb.Append("</infCteSub>");
                }
            }
        }

        #endregion
    }
}
