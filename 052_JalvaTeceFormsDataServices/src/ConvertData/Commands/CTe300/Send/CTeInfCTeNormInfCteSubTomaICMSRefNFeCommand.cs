/*
 * Writes one refNFe tag from index 1 of the first line of its input and does not open or close an
 * element itself. Failures are recorded through the engine under
 * ConhecimentoInfCteSubTomaICMSRefNFe with the <refNFe> label, the same pair that AddTag receives.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCteSubTomaICMSRefNFeCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCteSubTomaICMSRefNFeCommand(string data) : base(data) { }

        private static readonly int refNFe = 1;     // TEM nd1a014	refNFe

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    this.AddTag("refNFe", fields[refNFe], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNFe, "<refNFe>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A line with only index 0 fails fields[1]. No refNFe tag is appended, and
                    // this error is recorded for NumberLine.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNFe, "<refNFe>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefNFe, "<refNFe>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
