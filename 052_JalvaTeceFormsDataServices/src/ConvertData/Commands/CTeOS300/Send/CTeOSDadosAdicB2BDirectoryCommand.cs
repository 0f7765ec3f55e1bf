/*
 * Writes the B2BDirectory tag from field 1 of the record through AddTag, tagged with the
 * DadosAdicB2BDirectory code. A record with no field 1 is reported to the engine as missing fields
 * instead of throwing, and any other failure is reported as unidentified; in both cases this
 * method appends nothing itself.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSDadosAdicB2BDirectoryCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the directory value in the split record.
        /// </summary>
        static readonly int directory = 1;

        public CTeOSDadosAdicB2BDirectoryCommand(String data) : base(data)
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
                    // Evaluating line[directory] raises IndexOutOfRangeException for a one-field
                    // record before AddTag runs, which is the case the first catch handles.
                    AddTag("B2BDirectory", line[directory], sb, DadosAdicB2BDirectory, "<B2BDirectory>");
                }
                catch (IndexOutOfRangeException ioex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BDirectory, "<B2BDirectory>", "", "Faltou campos necessários", ioex.Message));
                }
                catch (Exception ex)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, DadosAdicB2BDirectory, "<B2BDirectory>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
