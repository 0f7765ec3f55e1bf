/*
 * Emits an ePrintServerAddress element holding field 1 of the record through AddTag, under the
 * DadosAdicEPrintServerAddress register. Errors are handed to Engine.CreateError instead of being
 * thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicEPrintServerAddressCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int ePrintServerAddress = 1;

        public CTeDadosAdicEPrintServerAddressCommand(string data) : base(data)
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
                    // A one-field record throws on this index. The catch logs "Faltou campos
                    // necessários" and the output is left untouched.
                    AddTag("ePrintServerAddress", _tagsData[ePrintServerAddress], sb, AbstractTransformToXmlCTe400.DadosAdicEPrintServerAddress, "<ePrintServerAddress>");
                }
                catch (IndexOutOfRangeException iEx)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicEPrintServerAddress, "<ePrintServerAddress>", "", "Faltou campos necessários", iEx.Message));
                }
                catch (Exception ex)
                {
                    // Other exceptions, such as one from AddTag, get the generic message.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicEPrintServerAddress, "<ePrintServerAddress>", "", "Erro não identificado", ex.Message));
                }
            }
        }

    }
}
