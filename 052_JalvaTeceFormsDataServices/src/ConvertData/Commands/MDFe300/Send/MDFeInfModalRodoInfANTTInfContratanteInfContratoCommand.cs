/*
 * Converts one delimited text record into an infContrato XML element appended to a shared
 * StringBuilder. The first line of Data is split on Separator, and fields 1 and 2 become the
 * NroContrato and vContratoGlobal child tags through AddTag. Failures while reading fields are
 * handed to Engine.CreateError instead of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    internal class MDFeInfModalRodoInfANTTInfContratanteInfContratoCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split line; index 0 is not read here. nameof turns each field's
        /// name into its tag name, so renaming one changes the output tag.
        /// </summary>
        private static readonly int NroContrato = 1;
        private static readonly int vContratoGlobal = 2;

        public MDFeInfModalRodoInfANTTInfContratanteInfContratoCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                //Append tag infContrato
                sb.Append("<infContrato>");

                //Read line by line and split fields
                var fields = reader.ReadLine().Split(Separator);

                try
                {                    
                    // A line with fewer than three fields throws here and is reported as "Falta
                    // Campos", separately from any other failure.
                    AddTag(nameof(NroContrato), fields[NroContrato], sb, ManifestoInfModalRodoInfANTTInfContratanteInfContrato, "<infContrato>");
                    AddTag(nameof(vContratoGlobal), fields[vContratoGlobal], sb, ManifestoInfModalRodoInfANTTInfContratanteInfContrato, "<infContrato>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfContratanteInfContrato, "<infContrato>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoInfModalRodoInfANTTInfContratanteInfContrato, "<infContrato>", "", "Problema não identificado", ex.Message));
                }
                // Appended after the try/catch, so the element is closed even when a field error
                // was recorded.
                sb.Append("</infContrato>");
            }
        }
    }
}
