/*
 * Writes the B2BPDFDirectory tag from field 1 of the record through AddTag under the
 * DadosAdicB2BPDFDirectory code. A missing field 1 is reported to the engine as missing fields and
 * other exceptions as unidentified errors; in neither case does this method append anything.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicB2BPDFDirectoryCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the PDF directory value in the split record.
        /// </summary>
        static readonly int directory = 1;

        public CTeOSDadosAdicB2BPDFDirectoryCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(this.Data))
            {
                reader.ReadLine();

                var line = this.Data.Split(Separator);

                try
                {
                    // Evaluating line[directory] throws before AddTag runs when the record has
                    // only one field, which is the case the first catch handles.
                    AddTag("B2BPDFDirectory", line[directory], sb, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>");
                }
                catch (IndexOutOfRangeException ioex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", "Faltou campos necessários", ioex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
