/*
 * Validates the presumed-credit fields cCredPresumido, pCredPresumido and vCredPresumido of a text
 * record, where each field may hold several entries separated by ## or ;;. One class serves all
 * three: ExecuteChain branches on Tag. The code and percentage branches use the anchored regex set
 * by one constructor, and the value branch uses the digit limits set by another. The
 * cCredPresumido link also cross-checks the three fields for presence, equal entry counts and a
 * limit of four entries. Errors go to command.Engine, and after its checks the link passes the
 * line on through ExecuteNextChain.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class CredPresumidoChain : AbstractVerifyChain, IVerifyChain
    {
        private int _max;
        private int _decimalPlaces;
        private int _min;
        private bool _zero;
        private int _maxIntegerDigits;
        private int _minDecimalDigits;
        /// <summary>
        /// Text reported when an entry fails the regex in the code or percentage branch.
        /// </summary>
        private string _errorMsg;
        /// <summary>
        /// Anchored pattern used by the cCredPresumido and pCredPresumido branches; only the regex
        /// constructor sets it.
        /// </summary>
        private string _regexPattern;
        public CredPresumidoChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max) : base(next, id, group, tag, empty)
        {
            this._min = min;
            this._max = max;
        }

        /// <summary>
        /// Wrapping the pattern in ^( )$ forces the whole entry to match, so a pattern with
        /// alternatives such as A|B cannot match just part of the text.
        /// </summary>
        public CredPresumidoChain(IVerifyChain next, string id, string group, string tag, bool empty, string regexPattern, string errorMsg) : base(next, id, group, tag, empty)
        {
            this._errorMsg = errorMsg;
            this._regexPattern = "^(" + regexPattern + ")$";
        }
        /// <summary>
        /// Settings for the vCredPresumido branch: total digits, exact decimal count, and whether
        /// zero is allowed.
        /// </summary>
        public CredPresumidoChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces, bool zero) : base(next, id, group, tag, empty)
        {
            this._max = max;
            this._decimalPlaces = decimalPlaces;
            this._zero = zero;
        }
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            var numberLine = command.NumberLine;
            try
            {
                // line[0] is read before any branch, so an empty list throws
                // ArgumentOutOfRangeException and goes straight to the outer catch.
                string textLine = line[0];
                var error = false;

                if (this.Tag == "cCredPresumido")
                {
                    if (line.Count > 0)
                    {
                        
                        // Se a quantidade de parâmetros no txt for menor que 3, error
                        if (line.Count < 3)
                        {
                            // A short line is a problem with the whole group, so the error names
                            // all three tags together.
                            command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, "cCredPresumido pCredPresumido vCredPresumido", string.Format(ChainsConstants.msgCredPresumido)));
                        }
                        else
                        {
                            // Verificando se os três campos estão vazios
                            bool verificaVazio = string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]) && string.IsNullOrEmpty(line[2]);

                            // split dos campos
                            string[] line1 = line[0].Split(new string[] { "##", ";;" }, StringSplitOptions.None);
                            // Each field is split into its entries: A##B gives two entries, and an
                            // empty field gives one empty entry, so an all-empty trio counts 1, 1
                            // and 1.
                            string[] line2 = line[1].Split(new string[] { "##", ";;" }, StringSplitOptions.None);
                            string[] line3 = line[2].Split(new string[] { "##", ";;" }, StringSplitOptions.None);

                            // An all-empty trio skips the cross-checks entirely; whether blank is
                            // allowed is left to the Empty rule below.
                            if (!verificaVazio)
                            {
                                // Verifica se os campos cCredPresumido, pCredPresumido e vCredPresumido não são nulos, caso algum seja nulo ele gera erro
                                if (string.IsNullOrEmpty(line[0]))
                                {
                                    // Because of the else-if chain, only the first empty field of
                                    // the three is reported.
                                    command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, "cCredPresumido", string.Format(ChainsConstants.msgCredPresumido)));
                                }
                                else if (string.IsNullOrEmpty(line[1]))
                                {
                                    command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, "pCredPresumido", string.Format(ChainsConstants.msgCredPresumido)));

                                }
                                else if (string.IsNullOrEmpty(line[2]))
                                {
                                    command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, "vCredPresumido", string.Format(ChainsConstants.msgCredPresumido)));
                                }

                                // Verifica se a quantidade de cCredPresumido é igual a quantidade de pCredPresumido e vCredPresumido (Caso sejam diferentes geral erro)
                                if (line1.Length != line2.Length || line1.Length != line3.Length)
                                {
                                    // Example: codes A##B, percentages 1.00##2.00 and value 10.00
                                    // split into 2, 2 and 1 entries, so this error fires.
                                    command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, "vCredPresumido", string.Format("Quantidade dos campos cCredPresumido, pCredPresumido ou vCredPresumido não estão iguais")));
                                }

                                // Verifica se a quantidade de cCredPresumido, pCredPresumido e vCredPresumido não passa de 4
                                if (line1.Length > 4 || line2.Length > 4 || line3.Length > 4)
                                {
                                    // Five entries in any field, such as A##B##C##D##E, exceed the
                                    // limit of four.
                                    command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, "vCredPresumido", string.Format("Quantidade dos campos cCredPresumido, pCredPresumido ou vCredPresumido maior que o permitido")));
                                }

                            }

                            // From here the branch validates the code entries themselves, taken
                            // from line[0].
                            if (string.IsNullOrEmpty(textLine))
                            {
                                if (!this.Empty)
                                {
                                    error = true;
                                }
                            }
                            else
                            {
                                string[] values = textLine.Split(new string[] { "##", ";;" }, StringSplitOptions.None);
                                foreach (var l in values)
                                {
                                    // The count must be exactly one, which with the anchors means
                                    // the whole entry matches. A field such as A## yields an empty
                                    // last entry, which must match as well.
                                    Regex regex = new Regex(_regexPattern);
                                    if (regex.Matches(l).Count != 1)
                                    {
                                        error = true;
                                    }
                                }
                            }

                            // Any number of bad entries collapses into one error for the field.
                            if (error)
                            {
                                command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, this.Tag, this._errorMsg));
                            }
                        }
                    }
                    else
                    {
                        this.Empty = true;
                    }
                }
                else if (this.Tag == "pCredPresumido")
                {
                    try
                    {
                        // Same regex check as the code branch, applied to the entries of line[0].
                        if (string.IsNullOrEmpty(textLine))
                        {
                            if (!this.Empty)
                            {
                                error = true;
                            }
                        }
                        else
                        {
                            string[] line1 = textLine.Split(new string[] { "##", ";;" }, StringSplitOptions.None);
                            foreach (var l in line1)
                            {
                               
                                Regex regex = new Regex(_regexPattern);
                                if (regex.Matches(l).Count != 1)
                                {
                                    error = true;
                                }
                            }
                        }

                        if (error)
                        {
                            command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, this.Tag, this._errorMsg));
                        }
                    }
                    catch (ArgumentOutOfRangeException ex)
                    {
                        // A missing required field is reported; for an optional field the line is
                        // handed to the next link.
                        if (!this.Empty)
                        {
                            command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgFieldMissed), ex.Message));
                        }
                        else
                        {
                            ExecuteNextChain(line, command);
                        }
                    }
                    catch (Exception ex)
                    {
                        command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
                    }
                }
                else if (this.Tag == "vCredPresumido")
                {

                    // Numeric check for the value field, applied entry by entry.
                    if (string.IsNullOrEmpty(textLine))
                    {
                        if (!this.Empty)
                        {
                            error = true;
                        }
                    }
                    else
                    {
                        string[] line1 = textLine.Split(new string[] { "##", ";;" }, StringSplitOptions.None);
                        foreach (var l in line1)
                        {
                            // Counters reset for each entry, but error is shared, so one bad entry
                            // fails the whole field and later entries skip the rule checks.
                            char[] chars = l.ToCharArray();
                            var cont = 0;
                            var decimalPlaces = 0;
                            var integerNumber = 0;
                            var comma = false;
                            foreach (char c in chars)
                            {
                                if (!char.IsDigit((char)c))
                                {
                                    if (c == '.')
                                    {
                                        if (comma) { error = true; continue; }
                                        comma = true;
                                    }
                                    else
                                    {
                                        error = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (comma)
                                    {
                                        decimalPlaces++;
                                    }
                                    else
                                    {
                                        integerNumber++;
                                    }
                                    cont++;
                                }
                            }

                            if (!error)
                            {
                                // A trailing dot fails. An entry with a dot needs exactly
                                // _decimalPlaces decimals, so with 2, 12.5 fails and 12.50 passes;
                                // an entry without a dot skips this rule.
                                if (decimalPlaces == 0)
                                {
                                    if (comma)
                                    {
                                        error = true;
                                    }
                                }
                                else
                                {
                                    if (decimalPlaces != this._decimalPlaces)
                                    {
                                        error = true;
                                    }
                                }

                                if (this._maxIntegerDigits > 0 && integerNumber > this._maxIntegerDigits)
                                {
                                    error = true;
                                }

                                // Digits count against _max when there is a dot, and against _max
                                // minus _decimalPlaces when there is none; with _max 15 and 2
                                // decimals, a whole number may have 13 digits.
                                if (comma)
                                {
                                    if (cont > this._max)
                                    {
                                        error = true;
                                    }
                                    else
                                    {
                                        // Leading zeros in the integer part fail, because parsing
                                        // and printing drop them: 01.00 has the integer part 01,
                                        // which prints back as 1.
                                        if (Convert.ToInt64(l.Substring(0, l.IndexOf("."))).ToString().Length < l.Substring(0, l.IndexOf(".")).Length)
                                        {
                                            error = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (cont > this._max - this._decimalPlaces)
                                    {
                                        error = true;
                                    }
                                    else
                                    {
                                        if (Convert.ToInt64(l).ToString().Length < l.Length)
                                        {
                                            error = true;
                                        }
                                    }
                                }
                                // Zero entries such as 0.00 fail when zero is not allowed;
                                // invariant culture reads the dot as the decimal separator.
                                if (!this._zero)
                                {
                                    if (!error)
                                    {
                                        if (Convert.ToDouble(l, CultureInfo.InvariantCulture) == 0)
                                        {
                                            error = true;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    if (error)
                    {
                        // One message covers the whole field and quotes the unsplit text; its
                        // template depends on _zero.
                        command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, this.Tag, this._zero ? string.Format(ChainsConstants.msgNumericDecimalWithMaxValue, this._max, this._decimalPlaces, textLine) : string.Format(ChainsConstants.msgNumericDecimalVariableWithMinDecimalValue, this._max, this._decimalPlaces, textLine)));
                    }
                }

                // Reached after whichever branch ran, even when errors were reported, so later
                // links still see the line; a tag matching no branch simply passes through.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Usually caused by an empty line list at line[0] above: a required field gets a
                // missing-field error, and an optional one lets the chain continue.
                if (!this.Empty)
                {
                    command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgFieldMissed), ex.Message));
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                // Other failures, such as a FormatException from Convert on an entry like .5, end
                // processing here with an unidentified-problem error and no call to the next link.
                command.Engine.CreateError(new TransformError(numberLine, this.Id, this.Grupo, this.Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
