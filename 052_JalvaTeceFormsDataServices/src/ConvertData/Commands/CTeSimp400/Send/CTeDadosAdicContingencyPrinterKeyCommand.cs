/*
 * Emits the ContingencyPrinterKey element from field 1 of the split record through AddTag, using
 * the DadosAdicContingencyPrinterKey error code and label. Failures are not rethrown: a missing
 * field and any other exception each become a TransformError on the engine, carrying the current
 * line number and the exception message, and nothing is appended.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicContingencyPrinterKeyCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the contingency printer key value.
        /// </summary>
        private static readonly int contingencyPrinterKey = 1; 

        public CTeDadosAdicContingencyPrinterKeyCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(this.Data))
            {
                sr.ReadLine();

                string[] dados = Data.Split(Separator);

                try
                {
                    AddTag("ContingencyPrinterKey", dados[contingencyPrinterKey], sb, AbstractTransformToXmlCTeSimp400.DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>");
                }
                catch (IndexOutOfRangeException up)
                {
                    // The specific IndexOutOfRangeException must precede Exception, since C# does
                    // not compile a base-type catch ahead of a derived one.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Faltou campos necessários", up.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicContingencyPrinterKey, "<ContingencyPrinterKey>", "", "Erro não identificado", e.Message));
                }
            }
        }

    }
}
