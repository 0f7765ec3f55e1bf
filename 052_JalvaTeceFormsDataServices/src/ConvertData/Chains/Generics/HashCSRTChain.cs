/*
 * Checks the first field of a parsed line as text whose length must lie within bounds, and reports
 * any problem to the command's engine before passing the line to the next link in the verification
 * chain. Min, Max and the Empty flag come from RangeVerifyChain. ExecuteChain folds every check
 * into one error flag and raises at most one TransformError per call. A missing field is reported
 * only when the field is required; an optional one lets the chain continue. StringToByteArray
 * turns hex text into bytes and does not depend on the chain state.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class HashCSRTChain : RangeVerifyChain, IVerifyChain
    {

        /// <summary>
        /// Defaults to true, so the shorter constructor accepts values made only of spaces; the
        /// longer constructor can set it to false.
        /// </summary>
        private bool _allowOnlyWhiteSpaces = true;

        public HashCSRTChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max)
            : base(next, id, group, tag, empty, min, max)
        { }

        public HashCSRTChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max, Encoding encoding, bool allowOnlyWhiteSpaces)
            : base(next, id, group, tag, empty, min, max)
        {
            _allowOnlyWhiteSpaces = allowOnlyWhiteSpaces;
        }



        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string cont = line[0];
                var erro = false;

                if (string.IsNullOrEmpty(cont))
                {
                    if (!Empty)
                        erro = true;
                }
                else
                {

                    // Only runs when spaces-only values are disallowed: "   " becomes "" once
                    // spaces are removed, so it is flagged. Replace removes only the space
                    // character, not tabs.
                    if (!_allowOnlyWhiteSpaces && cont.Replace(" ", "").Length == 0)
                        erro = true;

                    // Any leading or trailing whitespace makes the lengths differ, e.g. " ab" has
                    // length 3 but trims to length 2.
                    if (cont.Length != cont.Trim().Length)
                        erro = true;

                    if (cont.Length < Min || cont.Length > Max)
                        erro = true;
                }


                if (erro)
                {
                    // Optional and required fields use different message templates; both are
                    // filled with Min, Max and the raw value.
                    var itemError = new TransformError(
                        command.NumberLine,
                        this.Id,
                        this.Grupo,
                        this.Tag,
                        string.Format(Empty ? ChainsConstants.msgBase64Optional : ChainsConstants.msgBase64, Min, Max, cont),
                        ""
                    );
                    command.Engine.CreateError(itemError);
                }
                // Runs even after an error so that later links still check the same line.
                ExecuteNextChain(line, command);
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                // line[0] on an empty list throws ArgumentOutOfRangeException and lands here; an
                // optional field simply continues down the chain.
                if (!Empty)
                {
                    var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                       string.Format(ChainsConstants.msgFieldMissed), ex.Message);
                    command.Engine.CreateError(itemError);
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (System.Exception ex)
            {
                // Any other exception becomes a generic error, and the remaining links are not run
                // for this line.
                var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                   string.Format(ChainsConstants.msgProblemUnidentified), ex.Message);
                command.Engine.CreateError(itemError);
            }
        }

        public byte[] StringToByteArray(string hex)
        {
            // Takes every even index and parses two characters as base 16, e.g. "0aFF" gives
            // {0x0A, 0xFF}. On odd-length input the last Substring runs past the end and throws.
            return Enumerable.Range(0, hex.Length)
                         .Where(x => x % 2 == 0)
                         .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                         .ToArray();
        }

    }
}
