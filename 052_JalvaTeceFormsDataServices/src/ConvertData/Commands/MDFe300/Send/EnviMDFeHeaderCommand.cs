/*
 * Opens the enviMDFe root element with its namespace and a versao attribute taken from field 1 of
 * the record line. When automatic fields are enabled and that field is empty, the engine's
 * configured version is written instead. In every other case the field is written as it is, and an
 * empty value also produces an error record. Failures while reading fields go to
 * Engine.CreateError instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class EnviMDFeHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        static readonly int _version = 1;

        public EnviMDFeHeaderCommand(string data) 
            : base(data)
        {
        }

        public void Execute(System.Text.StringBuilder sb)
        {
            // A line with only field 0 throws at the first fields[_version] read. By then the
            // xmlns text has been appended but the closing '>' has not, and the catch below
            // records the error.
            string[] fields = Data.Split(Separator);
            try
            {
                sb.Append("<enviMDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\"");
                // Example: automatic fields on and field 1 empty writes
                // Engine.Parans.AutomaticVersion. Automatic fields off and field 1 empty writes
                // versao="" and then reports the missing version.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[_version]))
                {
                    sb.AppendFormat(" versao=\"{0}\"", Engine.Parans.AutomaticVersion);
                }
                else
                {
                    sb.AppendFormat(" versao=\"{0}\"", fields[_version]);
                    if (string.IsNullOrEmpty(fields[_version]))
                    {
                        Engine.CreateError(new TransformError(NumberLine,MDFe, "<enviMDFe>", "", "Campo versão obrigatório.",""));
                    }
                }
                sb.Append(">");
            }
            catch (IndexOutOfRangeException exIndex)
            {
                Engine.CreateError(new TransformError(NumberLine, MDFeIdLote, "<enviMDFe>", "", "Faltou campos necessários", exIndex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, MDFeIdLote, "<enviMDFe>", "", "Erro não identificado", ex.Message));
            }
        }
    }
}
