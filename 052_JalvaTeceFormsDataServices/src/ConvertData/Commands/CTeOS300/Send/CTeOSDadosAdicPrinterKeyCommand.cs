/*
 * Writes the PrinterKey element of the additional-data section from field 1 of a record split on
 * Separator. Errors from a record with no second field, or from AddTag, go to Engine.CreateError
 * with NumberLine, the DadosAdicPrinterKey section and the PrinterKey tag, so Execute does not
 * throw for them.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicPrinterKeyCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the split field that holds the key; field 0 is not read.
        /// </summary>
        private static readonly int printerKey = 1;

        public CTeOSDadosAdicPrinterKeyCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();

                var campos = Data.Split(Separator);

                try
                {
                    AddTag("PrinterKey", campos[printerKey], sb, DadosAdicPrinterKey, "<PrinterKey>");
                }
                catch (IndexOutOfRangeException err)
                {
                    // A record with no separator splits into one item, so campos[1] throws and no
                    // PrinterKey element is written.
                    Engine.CreateError(new TransformError(
                            NumberLine,
                            DadosAdicPrinterKey,
                            "<PrinterKey>",
                            "",
                            $"Faltou campos necessários",
                            err.Message
                        )
                    );
                }
                catch (Exception err)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", "",
                        "Erro não identificado", err.Message));
                }
            }
        }
    }
}
