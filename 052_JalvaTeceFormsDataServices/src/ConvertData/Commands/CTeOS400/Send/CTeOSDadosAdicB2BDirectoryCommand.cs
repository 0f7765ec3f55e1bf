/*
 * Emits the B2BDirectory element from field 1 of the line through the base class's AddTag,
 * labelled DadosAdicB2BDirectory. A line with no field 1 leaves the builder untouched and records
 * a 'missing fields' error. Any other exception from AddTag is recorded as an unidentified error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSDadosAdicB2BDirectoryCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the directory value in the split line; position 0 is not read.
        /// </summary>
        static readonly int directory = 1;
        public CTeOSDadosAdicB2BDirectoryCommand(string data) : base(data)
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
                    AddTag("B2BDirectory",str[directory], sb, DadosAdicB2BDirectory,  "<B2BDirectory>");
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BDirectory, "<B2BDirectory>", "", "Faltou campos necessários", ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, DadosAdicB2BDirectory, "<B2BDirectory>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
