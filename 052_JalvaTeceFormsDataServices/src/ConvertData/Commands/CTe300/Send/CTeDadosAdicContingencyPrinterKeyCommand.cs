/*
 * Emits a ContingencyPrinterKey element holding field 1 of the record, under the
 * DadosAdicContingencyPrinterKey record constant. If the field is missing, nothing is appended and
 * a missing-fields error is logged. Any other exception is logged as unidentified.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicContingencyPrinterKeyCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 1 because field 0 is never read by this command.
        /// </summary>
        static readonly int contingencyPrinterKey = 1;

        public CTeDadosAdicContingencyPrinterKeyCommand(string data) : base(data)
        {
        }

 
        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string line = reader.ReadLine();
                var dadosarray = Data.Split(Separator);
                try
                {
                    // The key is passed on unchecked, so whatever happens to an empty value is
                    // decided inside AddTag.
                    AddTag("ContingencyPrinterKey", dadosarray[contingencyPrinterKey], sb, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
