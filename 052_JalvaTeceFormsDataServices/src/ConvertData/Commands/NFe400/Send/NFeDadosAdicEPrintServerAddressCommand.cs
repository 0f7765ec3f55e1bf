/*
 * Writes the ePrintServerAddress element for one text record into the shared StringBuilder. Field
 * 1 of the record, split on Separator, goes to AddTag with DadosAdicEPrintServerAddress and
 * "<ePrintServerAddress>". A short record or any other exception becomes a TransformError passed
 * to Engine.CreateError rather than propagating to the caller.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDadosAdicEPrintServerAddressCommand : AbstractTransformToXmlNFe400
       , ITransformToXmlCommand
    {
        /// <summary>
        /// Field position of the address; the split array needs at least two entries.
        /// </summary>
        private static readonly int ePrintServerAddress = 1;

        public NFeDadosAdicEPrintServerAddressCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();

                string[] myval = Data.Split(Separator);

                try
                {
                    // When the index throws, AddTag is never called, so no ePrintServerAddress
                    // element is written for that record.
                    AddTag("ePrintServerAddress", myval[ePrintServerAddress], sb, AbstractTransformToXmlNFe400.DadosAdicEPrintServerAddress, "<ePrintServerAddress>");
                }
                catch (IndexOutOfRangeException iore)
                {
                    // Index failures are caught first; placed after the catch for Exception, this
                    // clause would not compile.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.DadosAdicEPrintServerAddress,
                                "<ePrintServerAddress>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    // Everything else is logged as "Erro não identificado" together with the
                    // exception's own message.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.DadosAdicEPrintServerAddress,
                                "<ePrintServerAddress>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
            }
        }

    }
}
