/*
 * Validates an MDF-e key or Id. After an optional prefix, the body must contain only digits or
 * uppercase letters, the value must start with MDFe, and the body after MDFe must be 44
 * characters. When CalcDigitVerifier is off, the last character must equal
 * DataServiceHelper.CheckVerifierDigit over the first 43; when it is on, a 43-character body is
 * also accepted and no digit is checked. Bad characters stop the chain; other failures are
 * reported and the chain continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.Extensions.Helper;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.MDFe
{
    public class MDFeKeyChain : AbstractVerifyChain, IVerifyChain
    {
        private int MaxNumberNumberWithDigit = 44;
        private int MaxNumberNumberNoDigit = 43;

        public MDFeKeyChain(IVerifyChain next, string id, string group, string tag, bool empty)
            : base(next, id, group, tag, empty) { }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {

            // Limits start at 44 (with check digit) and 43 (without) on every call.
            MaxNumberNumberWithDigit = 44;
            MaxNumberNumberNoDigit = 43;

            string result = string.Empty;
            // For chMDFe, "MDFe" is prepended, so the prefix and length checks below apply to
            // the bare key.
            if (Tag == "chMDFe")
            {
                result = "MDFe";
            }
            // origin keeps the raw field so that error messages show what was read rather than the
            // prefixed form.
            string origin = line[0];
            result += line[0];

            // intr is the body without a leading MDFe or ID and is used only for the character
            // test; codes 65–90 are ASCII A–Z.
            string intr = result.StartsWith("MDFe") ? result.Substring(4) : result.StartsWith("ID") ? result.Substring(2) : result;
            if (intr.Any(c => !char.IsDigit(c) && (c < 65 || c > 90)))
            {
                result = origin;
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                // Returns without calling ExecuteNextChain, so no later link runs for this line.
                return;
            }


            if (!result.StartsWith("MDFe"))
            {
                result = origin;
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdLiteral, "MDFe", result)));
            }
            if (command.Engine.Parans.CalcDigitVerifier)
            {
                // Lengths are measured after the four-character MDFe prefix, so a 48-character
                // result gives 44.
                if (MaxNumberNumberNoDigit != result.Length - 4 && MaxNumberNumberWithDigit != result.Length - 4)
                {
                    result = origin;
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                }
            }
            else
            {
                if (MaxNumberNumberWithDigit != result.Length - 4)
                {
                    result = origin;
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKey, MaxNumberNumberWithDigit, result)));
                }
                else
                {
                    // The first 43 body characters feed CheckVerifierDigit, and its result is
                    // compared with the one character after them, the last of a 48-character
                    // result.
                    string dv = DataServiceHelper.CheckVerifierDigit(result.Substring(4, MaxNumberNumberNoDigit));
                    if (dv != result.Substring(MaxNumberNumberNoDigit + 4, MaxNumberNumberWithDigit - MaxNumberNumberNoDigit))
                    {
                        result = origin;
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgIdKeyDigit, dv, result)));
                    }
                }
            }

            ExecuteNextChain(line, command);
        }
    }
}
