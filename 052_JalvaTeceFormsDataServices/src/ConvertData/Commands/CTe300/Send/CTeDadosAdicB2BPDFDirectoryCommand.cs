/*
 * Emits a B2BPDFDirectory element carrying field 1 of the record, tagged with the
 * DadosAdicB2BPDFDirectory record constant. When the field is absent, no element is written and a
 * missing-fields error is logged. Any other exception is reported as unidentified.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeDadosAdicB2BPDFDirectoryCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 1 because field 0 is never read by this command.
        /// </summary>
        static readonly int directory = 1;

        public CTeDadosAdicB2BPDFDirectoryCommand(string data) : base(data)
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
                    // The value is passed on unchecked, so whatever happens to an empty PDF
                    // directory value is decided inside AddTag.
                    AddTag("B2BPDFDirectory", dadosarray[directory], sb, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
