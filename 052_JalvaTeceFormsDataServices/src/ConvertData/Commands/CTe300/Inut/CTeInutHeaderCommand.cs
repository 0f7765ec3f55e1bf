/*
 * Starts the inutCTe XML document from a header record. It reads the version from field 1, stores
 * it on the shared Engine as an integer, and writes the XML declaration plus the opening <inutCTe>
 * tag with that version as the versao attribute. When the field is empty and
 * Engine.Parans.InsertAutomaticFields is set, Engine.Parans.AutomaticVersion is used instead. The
 * root element is left open for the <infInut> content and is closed by CTeInutFooterCommand.
 * Failures are reported through Engine.CreateError instead of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Inut
{
    public class CTeInutHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Position of the version field in the separated record; index 0 is not read here.
        /// </summary>
        private static readonly int _version = 1;

        public CTeInutHeaderCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] strArray = Data.Split(Separator);
            try
            {
                // Reads index 1 inside the try, so a record with no second field is reported as a
                // conversion error.
                string text = strArray[_version];
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(strArray[_version]))
                {
                    text = Engine.Parans.AutomaticVersion;
                    // Dots are stripped before parsing, so a version written as "3.00" becomes 300
                    // for Engine.Version, while the versao attribute below keeps the dotted text.
                    text = text.Replace(".", "");
                }
                else
                {
                    text = strArray[_version].Replace(".", "");
                }

                // Convert.ToInt32 throws FormatException on non-numeric text, which lands in the
                // general catch. Because that happens before the Append below, no XML declaration
                // or root tag is written for this record.
                Engine.Version = Convert.ToInt32(text);
                sb.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?><inutCTe xmlns=""http://www.portalfiscal.inf.br/cte"" versao=""");
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(strArray[_version]))
                {
                    sb.Append(Engine.Parans.AutomaticVersion).Append(@""">");
                }
                else
                {
                    sb.Append(strArray[_version]).Append(@""">");
                }
                if (!Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(strArray[_version]))
                {
                    Engine.CreateError(new TransformError(base.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInut, "<inutCTe>", "", "Campo versao obrigatório", ""));
                }
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(base.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInut, "<inutCTe>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e1)
            {
                Engine.CreateError(new TransformError(base.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInut, "<inutCTe>", "", "Erro não identificado", e1.Message));
            }
        }
    }
}
