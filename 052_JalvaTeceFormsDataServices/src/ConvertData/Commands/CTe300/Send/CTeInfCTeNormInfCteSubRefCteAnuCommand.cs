/*
 * Writes a single refCteAnu tag from index 1 of the first line of its input, without opening or
 * closing an element of its own. Read errors are recorded through the engine under
 * ConhecimentoInfCteSubRefCteAnu with the <infCteSub> label, so they point at the enclosing
 * element.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCteSubRefCteAnuCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCteSubRefCteAnuCommand(string data) : base(data) { }

        private static readonly int refCteAnu = 1;  // nd1a014: refCteAnu

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                // Only the first line of Data is parsed; any later lines are ignored.
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // refCteAnu
                    this.AddTag("refCteAnu", fields[refCteAnu], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubRefCteAnu, "<infCteSub>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A one-field line fails the index and produces this error instead of the tag.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubRefCteAnu, "<infCteSub>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubRefCteAnu, "<infCteSub>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
