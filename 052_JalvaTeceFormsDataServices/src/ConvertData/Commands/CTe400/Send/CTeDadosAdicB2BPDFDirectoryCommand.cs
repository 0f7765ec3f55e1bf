/*
 * Emits a B2BPDFDirectory element holding field 1 of the record, written by AddTag under the
 * DadosAdicB2BPDFDirectory register. No other field is read.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeDadosAdicB2BPDFDirectoryCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        // Indices das propriedade
        private static readonly int directory = 1;

        public CTeDadosAdicB2BPDFDirectoryCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var st = new StringReader(Data))
            {
                st.ReadLine();

                var _tagsData = Data.Split(Separator);

                try
                {
                    // Example: a record with only field 0 throws here, is logged as "Faltou campos
                    // necessários", and adds nothing to the output.
                    AddTag("B2BPDFDirectory", _tagsData[directory], sb, AbstractTransformToXmlCTe400.DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>");
                }
                catch (IndexOutOfRangeException iEx)
                {
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", "Faltou campos necessários", iEx.Message));
                }
                catch (Exception ex)
                {
                    // Exceptions other than a missing field, such as one raised inside AddTag, are
                    // logged under a generic message.
                    Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
