/*
 * Writes one refCte tag from index 1 of the first line of its input and adds no enclosing element.
 * A missing index or any other failure is recorded as a TransformError under
 * ConhecimentoInfCteSubTomaICMSRefCte instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCteSubTomaICMSRefCteCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCteSubTomaICMSRefCteCommand(string data) : base(data) { }

        private static readonly int refCte = 1; // nd1a011	refCte

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    // AddTag gets the same section constant and <refCte> label that the error
                    // records below use.
                    this.AddTag("refCte", fields[refCte], sb, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefCte, "<refCte>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // This is reached when the line has fewer than two fields. The index fails
                    // before AddTag is called, so nothing is appended.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefCte, "<refCte>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCteSubTomaICMSRefCte, "<refCte>", "", "Problema não identificado", e.Message));
                }
            }
        }
    }
}
