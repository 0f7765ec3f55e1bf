/*
 * Writes the ContingencyPrinterKey tag from field 1 of the record through AddTag under the
 * DadosAdicContingencyPrinterKey code. A record lacking field 1 is reported to the engine as
 * missing fields and any other exception as an unidentified error; in either case this method
 * appends nothing and returns normally.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicContingencyPrinterKeyCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the printer key value in the split record.
        /// </summary>
        static readonly int contingencyPrinterKey = 1;

        public CTeOSDadosAdicContingencyPrinterKeyCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {

            using (var reader = new StringReader(this.Data))
            {
                reader.ReadLine();

                var line = this.Data.Split(Separator);

                try
                {
                    // The index is evaluated before AddTag is called, so a one-field record fails
                    // here without touching the builder.
                    AddTag("ContingencyPrinterKey", line[contingencyPrinterKey], sb, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>");
                }
                catch (IndexOutOfRangeException ioex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Faltou campos necessários", ioex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Erro não identificado", ex.Message));
                }

            }
        }
    }
}
