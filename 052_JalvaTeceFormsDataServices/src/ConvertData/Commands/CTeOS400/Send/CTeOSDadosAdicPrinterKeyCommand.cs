/*
 * Writes a PrinterKey entry in the additional-data section. Data is split on the inherited
 * Separator, and field 1 becomes the value of a tag always named "PrinterKey", with
 * DadosAdicPrinterKey and "<PrinterKey>" passed to AddTag as context. A line too short to have
 * field 1 is reported through Engine.CreateError with NumberLine, not thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSDadosAdicPrinterKeyCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Only index 1 is read, so any line with at least one separator is long enough.
        /// </summary>
        private static readonly int printerKey = 1;

        public CTeOSDadosAdicPrinterKeyCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var stringReader = new StringReader(Data))
            {
                stringReader.ReadLine();
                var linha = Data.Split(Separator);
                try
                {
                    AddTag("PrinterKey", linha[printerKey], sb, DadosAdicPrinterKey, "<PrinterKey>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Reached when Data contains no separator, which leaves a single-element
                    // array.
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", "", "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", "", "Erro não identificado", e.Message));
                }
            }
        }
    }
}
