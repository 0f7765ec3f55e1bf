/*
 * Opens the emit element and writes the issuer's document number, IE, name and optional trade name
 * from the first line of the data. The element is left open, and MDFeEmitFooterCommand appends the
 * closing tag. Field read errors are recorded under ManifestoEmit.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeEmitHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        static readonly int CNPJ = 1;
        static readonly int IE = 2;
        static readonly int xNome = 3;
        static readonly int xFant = 4;

        public MDFeEmitHeaderCommand(string data) 
            : base(data)
        {
            
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            // Only the first line of Data is split. Later lines, if any, are ignored. An empty
            // Data makes ReadLine return null, and the Split call sits outside the try, so that
            // exception reaches the caller and is not recorded.
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<emit>");
                string[] fields = sr.ReadLine().Split(Separator);
                try
                {
                    // The tag name depends on the character count of field 1. Example: 14
                    // characters gives CNPJ and 11 gives CPF. Punctuation counts too, so a
                    // formatted 11-digit value longer than 11 characters is written as CNPJ.
                    AddTag((fields[CNPJ].Length > 11) ? ("CNPJ") : ("CPF"), fields[CNPJ], sb, ManifestoEmit, "<emit>");
                    AddTag("IE", fields[IE], sb, ManifestoEmit, "<emit>");
                    AddTag("xNome", fields[xNome], sb, ManifestoEmit, "<emit>");
                    // A line too short for index 4 throws here after CNPJ/CPF, IE and xNome have
                    // already been appended.
                    AddOptionalTag("xFant", fields[xFant],sb);

                }
                catch (IndexOutOfRangeException exIndex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoEmit, "<emit>", "", "Falta Campos", exIndex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoEmit, "<emit>", "", "Problema não identificado", ex.Message));
                }
            }
        }
    }
}
