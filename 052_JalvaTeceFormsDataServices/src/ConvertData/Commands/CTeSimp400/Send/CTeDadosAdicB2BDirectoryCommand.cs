/*
 * Turns one record into the B2BDirectory element by handing field 1 of the split record to AddTag,
 * together with the DadosAdicB2BDirectory error code and the "<B2BDirectory>" label used in error
 * reports. When the record has no field 1, nothing is appended and the failure goes to the engine
 * as a TransformError with the current line number.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System.IO;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeDadosAdicB2BDirectoryCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index of the directory value in the split record.
        /// </summary>
        private static readonly int directory = 1;

        public CTeDadosAdicB2BDirectoryCommand(string data) : base(data)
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
                    AddTag("B2BDirectory", dados[directory], sb, AbstractTransformToXmlCTeSimp400.DadosAdicB2BDirectory, "<B2BDirectory>");
                }
                catch (IndexOutOfRangeException up)
                {
                    // IndexOutOfRangeException is caught before Exception because C# rejects a
                    // base-type catch placed ahead of a derived one; both report the same code and
                    // label and differ only in message.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicB2BDirectory, "<B2BDirectory>", "", "Faltou campos necessários", up.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTeSimp400.DadosAdicB2BDirectory, "<B2BDirectory>", "", "Erro não identificado", e.Message));
                }
            }
        }

    }
}
