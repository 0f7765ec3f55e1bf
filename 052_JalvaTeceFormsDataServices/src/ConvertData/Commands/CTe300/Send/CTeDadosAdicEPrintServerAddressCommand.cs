/*
 * Emits an ePrintServerAddress element holding field 1 of the record, under the
 * DadosAdicEPrintServerAddress record constant. A record without that field writes nothing and
 * logs missing fields. Any other exception is logged as unidentified.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicEPrintServerAddressCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 1 because field 0 is never read by this command.
        /// </summary>
        static readonly int ePrintServerAddress = 1;

        public CTeDadosAdicEPrintServerAddressCommand(string data) : base(data)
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
                    // The address goes to AddTag unchecked, so whatever happens to an empty
                    // address is decided inside AddTag.
                    AddTag("ePrintServerAddress", dadosarray[ePrintServerAddress], sb, DadosAdicEPrintServerAddress, "<ePrintServerAddress>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicEPrintServerAddress, "<ePrintServerAddress>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicEPrintServerAddress, "<ePrintServerAddress>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
