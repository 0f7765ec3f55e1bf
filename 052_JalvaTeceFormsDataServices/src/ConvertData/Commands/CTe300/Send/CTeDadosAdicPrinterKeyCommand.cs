/*
 * Writes the PrinterKey element for an additional-data record: the record text is split on
 * Separator, field 1 becomes the tag value, and a missing or failing field is reported to Engine
 * as a TransformError instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicPrinterKeyCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int printerKey = 1;

        public CTeDadosAdicPrinterKeyCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using var strRd = new StringReader(Data);
            strRd.ReadLine();
            var array = Data.Split(Separator);
            try
            {
                // Field 0 is not read; index 1 holds the key. On a line with only one field,
                // array[printerKey] throws before AddTag is called, so nothing is appended and the
                // IndexOutOfRangeException branch runs.
                AddTag("PrinterKey", array[printerKey], sb, DadosAdicPrinterKey, "<PrinterKey>");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", "", "Erro não identificado", e.Message));
            }
           
        }
    }
}
