/*
 * Starts the consultation document and records its version on the shared engine. The digits of the
 * version field are joined and parsed into Engine.Version. Then the XML declaration, the opening
 * consulta tag and a versao tag holding the field unchanged are appended.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Consult
{
    public class MDFeConsultHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int _version = 1;

        public MDFeConsultHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var split = Data.Split(Separator);

            var version = split[_version];
            var versionNumbers = new StringBuilder();

            foreach (var v in version.ToCharArray())
                if (char.IsDigit(v))
                    versionNumbers.Append(v);

            // Example: 3.00 gives 300. A field with no digits makes Convert.ToInt32 throw, and
            // this method catches nothing.
            this.Engine.Version = Convert.ToInt32(versionNumbers.ToString());

            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><consulta>");
            sb.Append("<versao>").Append(split[_version]).Append("</versao>");
        }
    }
}
