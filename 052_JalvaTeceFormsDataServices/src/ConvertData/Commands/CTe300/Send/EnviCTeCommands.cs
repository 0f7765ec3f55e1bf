/*
 * Opens and closes the enviCTe root element. The header reads field 1 of its line as the version.
 * When automatic fields are on and that field is empty, it falls back to Parans.AutomaticVersion.
 * It strips dots to set Engine.Version as an integer, then writes the start tag with the namespace
 * and versao attribute. The footer only appends the closing tag.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class EnviCTeFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public EnviCTeFooterCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            sb.Append("</enviCTe>");
        }
    }

    public class EnviCTeHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int _version = 1;

        public EnviCTeHeaderCommand(string data) : base(data)
        { }

        public void Execute(StringBuilder sb)
        {
            var array = Data.Split(Separator);
            // A line with no version field is treated as having an empty version field.
            string versionField = array.Length > _version ? array[_version] : "";
            string automaticVersion = versionField;
            // Example: a field of "3.00" gives "300". With automatic fields on and an empty field,
            // AutomaticVersion is dot-stripped the same way.
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(versionField))
            {
                automaticVersion = Engine.Parans.AutomaticVersion;
                automaticVersion = automaticVersion.Replace(".", "");
            }
            else 
            {
                automaticVersion = versionField.Replace(".", "");
            }
            
            try
            {
                // Version is set before anything is appended. A non-numeric or empty version
                // therefore throws FormatException into the general catch, and no enviCTe tag is
                // written.
                Engine.Version = Convert.ToInt32(automaticVersion.ToString());

                sb.Append("<enviCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(versionField))
                {
                    // The attribute keeps the dotted form, such as 3.00, while Engine.Version
                    // holds the dot-free integer.
                    sb.Append(" versao=\"").Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                    sb.Append("versao=\"").Append(versionField).Append("\">");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(0, CTeIdLote, "<enviCTe>", "", "Falta Campos", e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(0, CTeIdLote, "<enviCTe>", "", "Problema não identificado", e.Message));
            }
        }
    }
}
