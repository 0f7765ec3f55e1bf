/*
 * Writes the ePrintServerAddress tag from field 1 of the record through AddTag under the
 * DadosAdicEPrintServerAddress code. A missing field 1 is reported to the engine as missing fields
 * and any other exception as unidentified, and the method then returns without output.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicEPrintServerAddressCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the server address value in the split record.
        /// </summary>
        static readonly int ePrintServerAddress = 1;

        public CTeOSDadosAdicEPrintServerAddressCommand(String data) : base(data)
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
                    // XML element names are case-sensitive, so the lower-case e in
                    // ePrintServerAddress differs from the capital E in the class name.
                    AddTag("ePrintServerAddress", line[ePrintServerAddress], sb, DadosAdicEPrintServerAddress, "<ePrintServerAddress>");
                }
                catch (IndexOutOfRangeException ioex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicEPrintServerAddress, "<ePrintServerAddress>", "", "Faltou campos necessários", ioex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicEPrintServerAddress, "<ePrintServerAddress>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
