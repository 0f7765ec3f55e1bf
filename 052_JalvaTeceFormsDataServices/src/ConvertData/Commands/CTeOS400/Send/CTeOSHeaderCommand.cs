/*
 * Opens the CTeOS document and its infCte element from the header line, whose field 1 is the
 * version and field 2 the Id. It also sets the engine's shared Version and DigitVerifier and can
 * rewrite the Id's last digit. All output is appended after the parsing, so a failure inside the
 * try appends nothing.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS400.Send
{
   public class CTeOSHeaderCommand : AbstractTransformToXmlCTeOS400, ITransformToXmlCommand
    {
        static readonly int _version = 1;
        static readonly int Id = 2;

        public CTeOSHeaderCommand(string data) : base(data)
        {
            
        }

        public void Execute( StringBuilder sb)
        {
            var head = Data.Split(Separator);
            // Field 1 is read outside the try, so a line with a single field throws
            // IndexOutOfRangeException out of Execute instead of recording an error.
            var version = head[_version];
            string number;
            // With automatic fields on, an empty version is replaced by
            // Engine.Parans.AutomaticVersion. Example: "4.00" gives number "400".
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(head[_version]))
            {
                number = Engine.Parans.AutomaticVersion.Replace(".", "");
            }
            else
            {
                number = head[_version].Replace(".", "");
            }

            try
            {
                // This converts the version text, with its dots removed, into Engine.Version.
                Engine.Version = Convert.ToInt32(number);
                // Substring(3, 43) needs an Id of at least 46 characters; a shorter Id throws
                // ArgumentOutOfRangeException into the general catch after Engine.Version has
                // already been set.
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(head[Id].Substring(3, 43));
                if (Engine.Parans.CalcDigitVerifier)
                {
                    var query = head[Id];
                    // If the Id already holds 44 digits, its last character is dropped before the
                    // computed digit is appended. A 43-digit key gains its digit, and a 44-digit
                    // key has its last digit replaced.
                    if (query.OnlyNumerics().Length == 44)
                    {
                        query = query.Remove(query.Length - 1);
                    }
                    query += Engine.DigitVerifier;
                    head[Id] = query;
                }

                sb.Append("<CTeOS xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"").Append(Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(version) ? Engine.Parans.AutomaticVersion : version).Append("\">");
                sb.Append("<infCte "); 
                sb.Append("Id=\"").Append(head[Id]).Append("\"");
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(head[_version]))
                {
                    sb.Append(" versao=\"").Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                {
                    sb.Append(" versao=\"").Append(head[_version]).Append("\">");
                }
            }
            catch (IndexOutOfRangeException ioore)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, InfCTe, "<infCte>", "", "Falta Campos", ioore.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformEngines.TransformError(NumberLine, InfCTe, "<infCte>", "", "Problema não identificado", ex.Message));
            }
        }
    }
}
