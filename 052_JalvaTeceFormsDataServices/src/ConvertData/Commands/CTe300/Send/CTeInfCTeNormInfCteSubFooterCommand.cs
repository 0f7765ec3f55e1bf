/*
 * Finishes the infCteSub element. It reads the first line of its input, writes indAlteraToma when
 * the line reaches index 2, and appends </infCteSub> to close the element that the header command
 * opened.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCteSubFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCteSubFooterCommand(string data) : base(data) { }

        private static readonly int indAlteraToma = 2; // nd1a013: indAlteraToma

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // indAlteraToma
                    if (fields.Length > 2)
                    {
                        // Because of the length check above, a line of two fields (indices 0 and
                        // 1) skips this tag without throwing. A line of three or more fields
                        // passes fields[2] to the optional overload.
                        this.AddOptionalTag("indAlteraToma", fields[indAlteraToma], sb);
                    }
                }
                catch (IndexOutOfRangeException e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSub, "<infCteSub>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSub, "<infCteSub>", "", "Problema não identificado", e.Message));
                }
                // This sits after try/catch rather than in finally. Both handlers catch and record
                // the exception, so it still runs after a failed read.
                sb.Append("</infCteSub>");
            }
        }
    }
}
