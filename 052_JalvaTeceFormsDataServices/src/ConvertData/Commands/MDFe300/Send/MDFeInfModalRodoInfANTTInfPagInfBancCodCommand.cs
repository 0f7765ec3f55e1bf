/*
 * Writes an infBanc element holding codBanco and codAgencia from fields 1 and 2 of the record's
 * first line. It is one of three commands that each produce infBanc, the others carrying CNPJIPEF
 * or PIX, and each reports errors under its own record constant.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeInfModalRodoInfANTTInfPagInfBancCodCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions; the tag names come from these identifiers through nameof, so they must
        /// match the XML element names.
        /// </summary>
        private static readonly int codBanco = 1;
        private static readonly int codAgencia = 2;

        public MDFeInfModalRodoInfANTTInfPagInfBancCodCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {                
                //Append tag infBanc
                sb.Append("<infBanc>");

                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                // If field 2 is missing, the exception comes after AddTag has already run for
                // codBanco, and whatever that call wrote stays in the builder.
                try
                {
                    AddTag(nameof(codBanco), fields[codBanco], sb, ManifestoInfModalRodoInfANTTInfPagInfBancCod, "<infBanc>");
                    AddTag(nameof(codAgencia), fields[codAgencia], sb, ManifestoInfModalRodoInfANTTInfPagInfBancCod, "<infBanc>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagInfBancCod, "<infBanc>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfPagInfBancCod, "<infBanc>", "", "Problema não identificado", ex.Message));
                }
                sb.Append("</infBanc>"); //close tag infBanc
            }
        }
    }
}
