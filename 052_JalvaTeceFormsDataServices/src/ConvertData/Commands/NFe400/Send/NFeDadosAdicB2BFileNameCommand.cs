/*
 * Writes a single B2BFileName element from field 1 of Data through AddTag. It adds no wrapper
 * tags. Errors are reported under DadosAdicB2BFileName with "<B2BFileName>".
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

    public class NFeDadosAdicB2BFileNameCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based position of the value in the split Data.
        /// </summary>
        private static readonly int _fileName = 1;

        public NFeDadosAdicB2BFileNameCommand(string data) : base(data)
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
                    // The only output step; if field 1 is missing, nothing is appended and the
                    // error is recorded below.
                    AddTag("B2BFileName", lineData[_fileName], sb, DadosAdicB2BFileName, "<B2BFileName>");

                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          DadosAdicB2BFileName,
                                                          "<B2BFileName>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    // Any other exception is recorded with its message as "Erro não identificado",
                    // and Execute returns normally.
                    Engine.CreateError(new TransformError(NumberLine,
                                                          DadosAdicB2BFileName,
                                                          "<B2BFileName>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }


            }
        }
    }
}
