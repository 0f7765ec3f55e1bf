/*
 * Emits a PrinterKey element from field 1 of a delimited record into the shared StringBuilder via
 * AddTag, with DadosAdicPrinterKey and "<PrinterKey>" as group code and label. Out-of-range and
 * other exceptions are both caught and reported through Engine.CreateError as a TransformError, so
 * Execute does not throw for a short record.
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
    public class NFeDadosAdicPrinterKeyCommand : AbstractTransformToXmlNFe400
       , ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the key once Data is split; a one-field record leaves this index out of
        /// range.
        /// </summary>
        private static readonly int printerKey = 1;

        public NFeDadosAdicPrinterKeyCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();

                string[] myval = Data.Split(Separator);

                try
                {
                    AddTag("PrinterKey", myval[printerKey], sb, AbstractTransformToXmlNFe400.DadosAdicPrinterKey, "<PrinterKey>");
                }
                catch (IndexOutOfRangeException iore)
                {
                    // Logged as missing required fields; the original exception's message is kept
                    // in the last argument.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.DadosAdicPrinterKey,
                                "<PrinterKey>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    // Fallback for any other failure, such as one thrown by AddTag.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.DadosAdicPrinterKey,
                                "<PrinterKey>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
            }
        }
    }
}
