/*
 * Opens the CTeOS root and the infCte element from a record that holds the version in field 1 and
 * the Id in field 2, and stores the numeric version and a verifier digit on the shared engine.
 * Both elements get the same versao value: field 1, or the engine's automatic version when
 * automatic fields are on and field 1 is empty. The footer command closes both elements.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    public class CTeOSHeaderCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
    {
        static readonly int _version = 1;
        static readonly int Id = 2;

        public CTeOSHeaderCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var line = this.Data.Split(Separator);
            // Field 1 is read before the try, so a record without it throws out of Execute instead
            // of being reported to the engine.
            string versao = line[_version];
            string newVersao;
            if (this.Engine.Parans.InsertAutomaticFields && String.IsNullOrEmpty(versao))
            {
                newVersao = this.Engine.Parans.AutomaticVersion.Replace(".", "");
            }
            else
            {
                newVersao = versao.Replace(".", "");
            }

            try
            {
                // Converts the stripped version text, as in 300.
                this.Engine.Version = Convert.ToInt32(newVersao);
                // Skips the first three characters of the Id and passes the next 43; an Id shorter
                // than 46 characters makes Substring throw, which is reported as an unidentified
                // problem before anything is appended.
                this.Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(line[Id].Substring(3, 43));

                if (Engine.Parans.CalcDigitVerifier)
                {
                    string nfeId = line[Id];
                    // When OnlyNumerics of the Id has 44 characters, the Id's last character is
                    // dropped so the computed digit takes its place; otherwise the digit is simply
                    // appended, so for example 43 digits become 44.
                    if (nfeId.OnlyNumerics().Length == 44)
                        nfeId = nfeId.Remove(nfeId.Length - 1);

                    nfeId += Engine.DigitVerifier;
                    line[Id] = nfeId;
                }
                sb.Append("<CTeOS xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"").Append(this.Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(versao) ? this.Engine.Parans.AutomaticVersion : versao).Append("\">");
                sb.Append("<infCte ");
                sb.Append("Id=\"")
                  .Append(line[Id])
                  .Append("\"");                
                if (this.Engine.Parans.InsertAutomaticFields && String.IsNullOrEmpty(versao))
                {
                    sb.Append(" versao=\"")
                      .Append(this.Engine.Parans.AutomaticVersion)
                      .Append("\">");
                }
                else
                {
                    sb.Append(" versao=\"")
                      .Append(line[_version])
                      .Append("\">");
                }

            }
            catch (IndexOutOfRangeException ioex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, InfCTe, "<infCte>", "", "Falta Campos", ioex.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, InfCTe, "<infCte>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
