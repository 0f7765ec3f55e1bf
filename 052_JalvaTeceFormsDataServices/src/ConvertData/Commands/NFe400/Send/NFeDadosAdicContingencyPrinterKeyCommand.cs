/*
 * Emits a ContingencyPrinterKey XML element from one delimited text record into the StringBuilder
 * shared by the conversion commands. Execute splits Data on the inherited Separator and passes
 * field 1 to AddTag with the group code DadosAdicContingencyPrinterKey and the label
 * "<ContingencyPrinterKey>". Errors do not escape Execute: each becomes a TransformError handed to
 * Engine.CreateError, so the next command can still run.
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
    public class NFeDadosAdicContingencyPrinterKeyCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the key in the split record; index 0 is never read by this command.
        /// </summary>
        private static readonly int contingencyPrinterKey = 1;

        public NFeDadosAdicContingencyPrinterKeyCommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();

                // A record holding only one field splits into a one-element array, so the index
                // below throws IndexOutOfRangeException.
                string[] myval = Data.Split(Separator);

                try
                {
                    AddTag("ContingencyPrinterKey", myval[contingencyPrinterKey], sb, AbstractTransformToXmlNFe400.DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>");
                }
                catch (IndexOutOfRangeException iore)
                {
                    // Handled ahead of the general catch because C# rejects a catch for a derived
                    // exception placed after one for its base type; the message reports missing
                    // required fields.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.DadosAdicContingencyPrinterKey,
                                "<ContingencyPrinterKey>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    // Any other exception, such as one raised inside AddTag, is logged as an
                    // unidentified error with its own message.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.DadosAdicContingencyPrinterKey,
                                "<ContingencyPrinterKey>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
            }
        }
    }
}
