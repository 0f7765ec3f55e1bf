/*
 * Opens the infCteSub element and writes its chCte value, taken from index 1 of the first line of
 * its input. The element is left open; the footer command later adds indAlteraToma and the closing
 * tag.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCteSubHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCteSubHeaderCommand(string data) : base(data) { }

        private static readonly int chCte = 1;  // nd1a012: chCte

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                // This is appended before parsing, so <infCteSub> is present even when chCte
                // cannot be read.
                sb.Append("<infCteSub>");

                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // chCte
                    this.AddTag("chCte", fields[chCte], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSub, "<infCteSub>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A line with only index 0 makes fields[1] throw. No chCte is written, and a
                    // "Falta Campos" error is recorded for this line number.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSub, "<infCteSub>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSub, "<infCteSub>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
