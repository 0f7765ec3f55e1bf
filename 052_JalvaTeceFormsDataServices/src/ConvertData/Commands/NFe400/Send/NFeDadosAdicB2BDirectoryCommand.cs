/*
 * Writes a single B2BDirectory element from field 1 of Data through AddTag. It adds no wrapper
 * tags. Errors are reported through Engine.CreateError under DadosAdicB2BDirectory with
 * "<B2BDirectory>".
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    public class NFeDadosAdicB2BDirectoryCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based position of the value in the split Data.
        /// </summary>
        private static readonly int directory = 1;

        public NFeDadosAdicB2BDirectoryCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {

                strReader.ReadLine();


                // The whole Data string is split, not a line read from strReader.
                var lineData = Data.Split(Separator);

                try
                {
                    // The only output step; if field 1 is missing, nothing is appended.
                    AddTag("B2BDirectory", lineData[directory], sb, DadosAdicB2BDirectory, "<B2BDirectory>");

                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          DadosAdicB2BDirectory,
                                                          "<B2BDirectory>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    // Any other failure is logged as "Erro não identificado" with the exception
                    // message, and Execute returns normally.
                    Engine.CreateError(new TransformError(NumberLine,
                                                          DadosAdicB2BDirectory,
                                                          "<B2BDirectory>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }


            }
        }
    }
}
