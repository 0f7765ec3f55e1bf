/*
 * Emits the ePrintServerAddress element from field 1 of the line through AddTag, labelled
 * DadosAdicEPrintServerAddress. The field is read inside the try, so a line without it appends
 * nothing and yields a 'missing fields' error for this line number. Any other failure inside
 * AddTag is reported as unidentified.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicEPrintServerAddressCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the server address in the line split on Separator.
        /// </summary>
        static readonly int ePrintServerAddress = 1;

        public CTeOSDadosAdicEPrintServerAddressCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();
                var str = Data.Split(Separator);
                try
                {
                    // The element name starts in lower case here, unlike the other additional-data
                    // tags.
                    AddTag("ePrintServerAddress", str[ePrintServerAddress], sb, DadosAdicEPrintServerAddress, "<ePrintServerAddress>");
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicEPrintServerAddress, "<ePrintServerAddress>", "", "Faltou campos necessários", ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicEPrintServerAddress, "<ePrintServerAddress>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
