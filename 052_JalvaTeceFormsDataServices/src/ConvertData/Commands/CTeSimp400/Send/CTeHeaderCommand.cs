/*
 * Opens the CTeSimp document and its infCte element from the header line, using field 1 as the
 * version and field 3 as the access key Id. As side effects it sets Engine.Version and
 * Engine.DigitVerifier, both computed before any XML is appended. When Parans.CalcDigitVerifier is
 * set, the Id is rewritten to end with that computed digit. When InsertAutomaticFields is on and
 * the version field is empty, Parans.AutomaticVersion is used instead.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o comando CTeInfCTe do CTeSimp
    /// </summary>
    public class CTeHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeHeaderCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Second element of the split line, holding the version text.
        /// </summary>
        private static readonly int _version = 1;
        /// <summary>
        /// Fourth element of the split line, holding the access key Id.
        /// </summary>
        private static readonly int Id = 3;

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            string[] values = Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // This initial value is always replaced by one of the two branches below.
                string version = values[_version];

                // The same test is repeated when writing the versao attribute, so Engine.Version
                // and the attribute always come from the same source.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(values[_version]))
                    version = Engine.Parans.AutomaticVersion.Replace(".", string.Empty);
                else
                    version = values[_version].Replace(".", string.Empty);

                // Dots are removed before conversion, so "4.00" becomes 400. Non-numeric text
                // throws FormatException, which reaches the generic catch before anything is
                // appended.
                Engine.Version = Convert.ToInt32(version);

                // Takes 43 characters after the first three. For "CTe" plus 44 digits, that is the
                // first 43 digits, without the last one. An Id shorter than 46 characters throws
                // ArgumentOutOfRangeException, which the generic catch records.
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(values[Id].Substring(3, 43));

                if (Engine.Parans.CalcDigitVerifier)
                {
                    string strAccessKey = values[Id];
                    // The length is measured without the "CTe" prefix. With 44 digits, the last
                    // character is dropped before the computed digit is appended, so the key stays
                    // at 44 digits.
                    if ((strAccessKey.StartsWith("CTe") ? strAccessKey.Substring(3) : strAccessKey).Length == 44)
                    {
                        strAccessKey = strAccessKey.Remove(strAccessKey.Length-1);
                    }
                    strAccessKey = strAccessKey + Engine.DigitVerifier;
                    values[Id] = strAccessKey;
                }

                // Nothing is appended before this point, so a failure above leaves sb untouched.
                sb.Append("<CTeSimp xmlns=\"http://www.portalfiscal.inf.br/cte\">");

                sb.Append("<infCte ");
                // Writes the Id, already rewritten above when CalcDigitVerifier is set.
                sb.Append("Id=\"").Append(values[Id]).Append("\"");

                // The attribute keeps the dotted text as given, while Engine.Version holds the
                // dot-free number.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(values[_version]))
                    sb.Append(" versao=\"").Append(Engine.Parans.AutomaticVersion).Append("\">");
                else
                    sb.Append(" versao=\"").Append(values[_version]).Append("\">");
            }
            catch (IndexOutOfRangeException ex)
            {
                // Missing fields are reported as "Falta Campos" under the InfCTe code.
                Engine.CreateError(new TransformError(NumberLine, InfCTe, "<infCte>", string.Empty, "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                // Other failures, including failed conversions, are recorded generically.
                Engine.CreateError(new TransformError(NumberLine, InfCTe, "<infCte>", string.Empty, "Problema não identificado", ex.Message));
            }
        }
    }
}
