/*
 * Opens the MDFe document from one delimited record whose field 1 is the version and field 2 the
 * Id. It stores the numeric version and a computed check digit on the shared Engine, and may
 * replace the Id's last digit with that check digit. It then appends <MDFe> and an <infMDFe> start
 * tag that stays open for later commands. Exceptions inside the try become TransformError records
 * instead of being thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Commands;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using log4net;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    /// <summary>
    /// Classe que cria o header do arquivo do MDFe
    /// </summary>
    public class MDFeHeaderCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int _version = 1;
        private static readonly int Id = 2;

        /// <summary>
        /// Construtor MDFeHeaderCommand
        /// </summary>
        /// <param name="data">Dados</param>
        public MDFeHeaderCommand(string data) : base(data)
        {
            
        }

        /// <summary>
        /// Executa o comando
        /// </summary>
        /// <param name="sb">conteudo de saida</param>
        public void Execute(StringBuilder sb)
        {
            var fields = Data.Split(Separator);
            var version = fields[_version];
            // An empty version field falls back to the configured AutomaticVersion only when
            // InsertAutomaticFields is on. Dots are stripped so "3.00" becomes "300" for the
            // integer parse, while the versao attribute below keeps the dotted text.
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[_version]))
                version = Engine.Parans.AutomaticVersion.Replace(".", "");
            else
                version = fields[_version].Replace(".", "");

            try
            {
                Engine.Version = Convert.ToInt32(version);
                // Takes 43 characters after a 4-character prefix, so for "MDFe" followed by 44
                // digits the digit is computed from the first 43 digits. An Id shorter than 47
                // characters makes Substring throw, which lands in the general catch.
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(fields[Id].Substring(4, 43));

                if (Engine.Parans.CalcDigitVerifier)
                {
                    var inf_numeroNFe = fields[Id];
                    // A 44-character key already carries a digit, which is dropped before the
                    // computed one is appended. A 43-character key just gets the digit appended.
                    if ((inf_numeroNFe.StartsWith("MDFe") ? inf_numeroNFe.Substring(4) : inf_numeroNFe).Length == 44)
                        inf_numeroNFe = inf_numeroNFe.Remove(inf_numeroNFe.Length - 1);

                    inf_numeroNFe += Engine.DigitVerifier;
                    fields[Id] = inf_numeroNFe;
                }

                sb.Append("<MDFe xmlns=\"http://www.portalfiscal.inf.br/mdfe\">");

                sb.Append("<infMDFe ");
                sb.Append("Id=\"").Append(fields[Id]).Append("\"");

                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(fields[_version]))
                    sb.Append(" versao=\"").Append(Engine.Parans.AutomaticVersion).Append("\">");
                else
                    sb.Append(" versao=\"").Append(fields[_version]).Append("\">");
            }
            catch (IndexOutOfRangeException e)
            {
                Engine.CreateError(new TransformError(NumberLine, InfMDFe, "<infMDFe>", "", "Falta Campos", e.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, InfMDFe, "<infMDFe>", "", "Problema não identificado", ex.Message));
            }
        }

    }
}
