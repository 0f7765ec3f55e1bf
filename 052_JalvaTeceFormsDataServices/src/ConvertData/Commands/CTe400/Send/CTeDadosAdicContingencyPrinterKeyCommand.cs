/*
 * Emits a ContingencyPrinterKey element from field 1 of the record via AddTag, reporting under the
 * DadosAdicContingencyPrinterKey register. A short record is logged through Engine.CreateError and
 * nothing is written.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicContingencyPrinterKeyCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int contingencyPrinterKey = 1;

        public CTeDadosAdicContingencyPrinterKeyCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var st = new StringReader(Data))
            {
                st.ReadLine();

                var _tagsData = Data.Split(Separator);

                try
                {
                    // A record split into only one field throws here, and the catch below records
                    // "Faltou campos necessários".
                    AddTag("ContingencyPrinterKey", _tagsData[contingencyPrinterKey], sb, AbstractTransformToXmlCTe400.DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>");
                }
                catch (IndexOutOfRangeException iEx)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Faltou campos necessários", iEx.Message));
                }
                catch (Exception ex)
                {
                    // Any other exception from AddTag is logged with a generic message rather than
                    // thrown.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
