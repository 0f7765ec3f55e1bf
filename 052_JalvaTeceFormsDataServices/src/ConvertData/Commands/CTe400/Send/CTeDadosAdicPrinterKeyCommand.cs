/*
 * Writes the PrinterKey element of the additional-data group from column 1 of a separator-split
 * record into the shared StringBuilder. A short record or any other failure goes to
 * Engine.CreateError instead of being thrown, so Execute returns normally and no tag is written.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicPrinterKeyCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Atributtes
        //campos separados por ";"
        private static readonly int printerKey = 1;
        #endregion

        public CTeDadosAdicPrinterKeyCommand(string data) : base(data)
        {
        }

        #region Methods
        public void Execute(StringBuilder sb)
        {
            using (var r = new StringReader(Data))
            {
                r.ReadLine();
                // Columns come from the whole Data string, and the line read just above is not
                // used.
                string[] campos = Data.Split(Separator);
                try
                {
                    AddTag("PrinterKey", campos[printerKey], sb, DadosAdicPrinterKey, "<PrinterKey>");
                }
                catch (IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", "", "Faltou campos necessários", e.Message));
                }
                catch(Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicPrinterKey, "<PrinterKey>", "", "Erro não identificado", e.Message));
                }
            }
        }
        #endregion
    }
}
