/*
 * Writes a single B2BPDFDirectory element from field 1 of Data through AddTag. It adds no wrapper
 * tags. Errors are reported through Engine.CreateError under DadosAdicB2BPDFDirectory with
 * "<B2BPDFDirectory>".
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

    public class NFeDadosAdicB2BPDFDirectoryCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based position of the value in the split Data.
        /// </summary>
        private static readonly int directory = 1;

        public NFeDadosAdicB2BPDFDirectoryCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {

                strReader.ReadLine();


                // The whole Data string is split, not the line returned by ReadLine.
                var lineData = Data.Split(Separator);

                try
                {
                    // The only output step; if field 1 is missing, nothing is appended to sb.
                    AddTag("B2BPDFDirectory", lineData[directory], sb, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>");

                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          DadosAdicB2BPDFDirectory,
                                                          "<B2BPDFDirectory>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    // Any other exception is recorded with its message, and Execute returns
                    // normally.
                    Engine.CreateError(new TransformError(NumberLine,
                                                          DadosAdicB2BPDFDirectory,
                                                          "<B2BPDFDirectory>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }


            }
        }
    }
}
