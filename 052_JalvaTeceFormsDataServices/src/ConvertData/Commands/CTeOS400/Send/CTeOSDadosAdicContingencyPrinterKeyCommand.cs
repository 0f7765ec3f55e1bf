/*
 * Emits the ContingencyPrinterKey element of the additional-data block from field 1 of the line
 * through AddTag, with DadosAdicContingencyPrinterKey as the record label. Errors do not stop the
 * conversion: they go to Engine.CreateError with the current NumberLine, a missing field as
 * 'Faltou campos necessários' and anything else as 'Erro não identificado'.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
    public class CTeOSDadosAdicContingencyPrinterKeyCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 1 holds the key; the value at position 0 is not read.
        /// </summary>
        static readonly int contingencyPrinterKey = 1;

        public CTeOSDadosAdicContingencyPrinterKeyCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();
                var str = Data.Split(Separator);
                try
                {
                    // If the line has only one field, str[1] throws before AddTag runs, so no
                    // partial element is written.
                    AddTag("ContingencyPrinterKey", str[contingencyPrinterKey], sb, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>");
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Faltou campos necessários", ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
