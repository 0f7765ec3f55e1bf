/*
 * Opens the CTe document: it writes the namespaced CTe start tag and an infCte start tag carrying
 * Id and versao, and leaves both open for later commands. Before writing, it stores the numeric
 * version in Engine.Version and a verifier digit in Engine.DigitVerifier. Both come from this
 * record and are shared with the rest of the engine. When Engine.Parans.CalcDigitVerifier is set,
 * the Id is rewritten to end with the computed digit. Any failure is handed to Engine.CreateError.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using System;
using System.Security;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{

    public class CTeHeaderCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        #region Indices das propriedades

        private static readonly int _version = 1;
        private static readonly int Id = 2;
        #endregion

        public CTeHeaderCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var _tagsData = Data.Split(Separator);
            // The version is read before the try, so a record without it is logged here.
            if (_tagsData.Length <= CTeHeaderCommand._version)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.InfCTe, "<infCte>", "", "Falta Campos", ""));
                return;
            }
            var _version = _tagsData[CTeHeaderCommand._version];

            // Dots are stripped so the value can be parsed. Example: AutomaticVersion or field
            // "4.00" becomes "400".
            if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(_tagsData[CTeHeaderCommand._version]))
            {
                _version = Engine.Parans.AutomaticVersion.Replace(".", "");
            }
            else
            {
                _version = _tagsData[CTeHeaderCommand._version].Replace(".", "");
            }

            try
            {
                // Engine.Version would be 400 for "4.00". A non-numeric value throws
                // FormatException, logged by the general catch. So does an empty field when
                // automatic fields are off.
                Engine.Version = Convert.ToInt32(_version);
                // Skips a three-character prefix and takes the next 43 characters. An Id shorter
                // than 46 characters throws ArgumentOutOfRangeException; a missing field 2 is
                // logged as "Falta Campos". Both values are set before anything is appended, so a
                // failure here leaves the output untouched.
                Engine.DigitVerifier = DataServiceHelper.CheckVerifierDigit(_tagsData[CTeHeaderCommand.Id].Substring(3, 43));

                if (Engine.Parans.CalcDigitVerifier)
                {
                    string id = _tagsData[CTeHeaderCommand.Id];
                    string key = id.StartsWith("CTe") ? id.Substring(3) : id;

                    // With a "CTe" prefix and 44 key characters, the existing last digit is
                    // dropped before the computed one is added. The result stays at 47 characters;
                    // a 43-character key simply gains its digit.
                    if (key.Length == 44)
                    {
                        id = id.Remove(id.Length - 1);
                    }

                    id += Engine.DigitVerifier;

                    // Written back so the Id attribute below uses the corrected value.
                    _tagsData[CTeHeaderCommand.Id] = id;
                }

                sb.Append("<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\">");
                sb.Append("<infCte ");

                sb.Append("Id=\"").Append(SecurityElement.Escape(_tagsData[CTeHeaderCommand.Id])).Append("\"");

                // The versao attribute keeps its dots, unlike Engine.Version. Example: "4.00" is
                // written as is.
                if (Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(_tagsData[CTeHeaderCommand._version]))
                {   
                    sb.Append(" versao=\"").Append(Engine.Parans.AutomaticVersion).Append("\">");
                }
                else
                {
                    sb.Append(" versao=\"").Append(SecurityElement.Escape(_tagsData[CTeHeaderCommand._version])).Append("\">");
                }
            }
            catch (IndexOutOfRangeException iEx)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.InfCTe, "<infCte>", "", "Falta Campos", iEx.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, AbstractTransformToXmlCTe400.InfCTe, "<infCte>", "", "Problema não identificado", ex.Message));
            }
        }

    }
}
