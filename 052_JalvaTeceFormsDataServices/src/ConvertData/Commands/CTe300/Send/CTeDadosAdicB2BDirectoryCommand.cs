/*
 * Emits a B2BDirectory element that holds field 1 of the record, passing the DadosAdicB2BDirectory
 * record constant and tag to AddTag. A record without that field writes nothing and logs a
 * missing-fields error. Any other exception is logged as unidentified.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicB2BDirectoryCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 1 because field 0 is never read by this command.
        /// </summary>
        static readonly int directory = 1;

        public CTeDadosAdicB2BDirectoryCommand(string data) : base(data)
        {
        }


        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(Data))
            {
                string line = reader.ReadLine();
                var dadosarray = Data.Split(Separator);
                try
                {
                    // The value goes to AddTag unchecked, so whatever happens to an empty
                    // directory value is decided inside AddTag.
                    AddTag("B2BDirectory", dadosarray[directory], sb, DadosAdicB2BDirectory, "<B2BDirectory>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BDirectory, "<B2BDirectory>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BDirectory, "<B2BDirectory>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
