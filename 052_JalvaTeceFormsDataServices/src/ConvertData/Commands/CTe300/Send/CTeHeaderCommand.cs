/*
 * Opens the CTe document with the namespaced CTe root and an infCte start tag carrying Id and
 * versao attributes. It also stores the numeric version and a check digit on the shared Engine.
 * The version comes from field 1, or from the engine's AutomaticVersion when automatic fields are
 * enabled and field 1 is empty. All appends come after every computation, so a failure logs an
 * error and leaves the buffer untouched.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeHeaderCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        static readonly int _version = 1;
        static readonly int Id = 2;

        public CTeHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // The split and the version reads happen before the try, so a record with fewer than
            // two fields is logged as missing fields before them.
            var dadosarray = this.Data.Split(Separator);
            if (dadosarray.Length <= _version)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, InfCTe, "<infCte>", "", "Falta Campos", ""));
                return;
            }

            var versaoarray = dadosarray[_version];
            StringBuilder versaoAtual;
            // Dots are stripped so the version can be parsed as an integer: 3.00 becomes 300.
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(dadosarray[_version])) {
                versaoAtual = new StringBuilder(Engine.Parans.AutomaticVersion.Replace(".",""));
            } else
            {
                 versaoAtual = new StringBuilder(dadosarray[_version].Replace(".", ""));

            }
            try
            {
                // Engine.Version holds the digits-only form, while the versao attribute below
                // keeps the text as given. An empty or non-numeric version throws here and is
                // logged as an unidentified problem.
                Engine.Version = Convert.ToInt32(versaoAtual.ToString());
                // The check digit is computed from the 43 characters after the first three of the
                // Id. An Id shorter than 46 characters makes Substring throw, which is logged as
                // an unidentified problem. A missing field 2 is logged as missing fields instead.
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(dadosarray[Id].Substring(3, 43));
                if (Engine.Parans.CalcDigitVerifier)
                {
                    string id = dadosarray[Id];
                    // When the Id already carries 44 digits, its last one is dropped before the
                    // computed digit is appended, so the count stays 44. With 43 digits the digit
                    // is simply added. The result replaces field 2, which is what the Id attribute
                    // shows.
                    if (id.OnlyNumerics().Length == 44) {
                        id = id.Remove(id.Length - 1);
                    }
                    id = id + Engine.DigitVerifier;
                    dadosarray[Id] = id;
                }

                sb.Append("<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\">")
                 .Append("<infCte ").Append("Id=\"").Append(dadosarray[Id]).Append("\"");
                // Same condition as the version choice above, so the attribute text matches the
                // source of Engine.Version.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(dadosarray[_version]))
                {
                    sb.Append(" versao=\"").Append(Engine.Parans.AutomaticVersion).Append("\">");
                } else
                {
                    sb.Append(" versao=\"").Append(dadosarray[_version]).Append("\">");
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, InfCTe, "<infCte>", "", "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, InfCTe, "<infCte>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
