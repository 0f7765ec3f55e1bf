/*
 * Wraps a single CNPJIPEF value, taken from field 1 of the record's first line, in an infBanc
 * element. Unlike the code and PIX variants, the tag name is a literal rather than nameof, though
 * both would give the same text here.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoInfANTTInfPagInfBancCnpjIpefCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Only index 1 is read; a line with a single field raises IndexOutOfRangeException, which
        /// is reported as "Falta Campos".
        /// </summary>
        private static readonly int CNPJIPEF = 1;

        public MDFeInfModalRodoInfANTTInfPagInfBancCnpjIpefCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Append infBanc
                sb.Append("<infBanc>");

                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("CNPJIPEF", fields[CNPJIPEF], sb, ManifestoInfModalRodoInfANTTInfPagInfBancCnpjIpef, "<infBanc>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagInfBancCnpjIpef, "<infBanc>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagInfBancCnpjIpef, "<infBanc>", "", "Problema não identificado", ex.Message));
                }
                // Closed outside the try, so <infBanc> is balanced even when the value could not
                // be read.
                sb.Append("</infBanc>");
            }
        }
    }
}
