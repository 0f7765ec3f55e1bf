/*
 * Starts the distribution request document by writing the XML declaration and the distDFeInt root
 * with its versao attribute. It also records the layout version on Engine.Version as an integer.
 * The version is field 1 of the delimited line. When Parans.InsertAutomaticFields is on and that
 * field is empty, Parans.AutomaticVersion is used instead. The attribute receives the version text
 * unchanged, while a copy without dots is parsed, so a bad version is reported and leaves the
 * builder untouched.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.DFe
{
    using System;
    using System.Linq;
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeDFeHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int _Version = 1;

        public NFeDFeHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var fields = this.Data.Split(AbstractTransformToXml.Separator);
            // A line without field 1 is recorded as missing fields before the read below.
            if (fields.Length <= _Version)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeHeader,
                                    "<distDFeInt>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    string.Empty));
                return;
            }

            var version = fields[_Version];

            if (this.Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[_Version]))
            {
                version = this.Engine.Parans.AutomaticVersion;
                // For example, an automatic version of "4.01" is stripped to "401", which becomes
                // Engine.Version 401, while "4.01" goes into the attribute.
                version = version.Replace(".", string.Empty);
            }
            else
            {
                // An empty field with automatic filling off stays empty here. Convert.ToInt32 of
                // an empty string throws FormatException, which the generic catch records as
                // unidentified.
                version = fields[_Version].Replace(".", string.Empty);
            }

            try
            {
                // Conversion runs before the declaration is appended, so a value such as "v4"
                // yields only an error and no root tag.
                this.Engine.Version = Convert.ToInt32(version);
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><distDFeInt xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"");

                // The condition is tested again so the attribute carries the automatic version
                // with its dot rather than the parsed number.
                if (this.Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[_Version]))
                {
                    sb.Append(this.Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                {
                    sb.Append(fields[_Version]).Append("\">");
                    if (string.IsNullOrEmpty(fields[_Version]))
                    {
                        this.Engine.CreateError(new TransformError(
                                            this.NumberLine,
                                            AbstractTransformToXmlNFe400.NotaDFeHeader,
                                            "<distDFeInt>",
                                            string.Empty,
                                            "Campo  versão obrigatório.",
                                            string.Empty));
                    }
                }
            }
            catch (IndexOutOfRangeException itor)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeHeader,
                                    "<distDFeInt>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    itor.Message));
            }
            catch (Exception ex)
            {
                // Collects FormatException or OverflowException from the conversion, for example a
                // version longer than Int32 can hold, plus any other failure.
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaDFeHeader,
                                    "<distDFeInt>",
                                    string.Empty,
                                    "Erro não identificado",
                                    ex.Message));
            }
        }
    }
}
