/*
 * Emits the B2BPDFDirectory element from field 1 of the line through AddTag, labelled
 * DadosAdicB2BPDFDirectory. When the line has no field 1, the index throws before anything is
 * written, so the builder is unchanged and a 'missing fields' error is recorded. Other exceptions
 * become unidentified errors.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicB2BPDFDirectoryCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the PDF directory value after splitting Data on Separator.
        /// </summary>
        static readonly int directory = 1;

        public CTeOSDadosAdicB2BPDFDirectoryCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                reader.ReadLine();
                var str = Data.Split(Separator);
                try
                {
                    AddTag("B2BPDFDirectory", str[directory], sb, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>");
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", "Faltou campos necessários", ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BPDFDirectory, "<B2BPDFDirectory>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
