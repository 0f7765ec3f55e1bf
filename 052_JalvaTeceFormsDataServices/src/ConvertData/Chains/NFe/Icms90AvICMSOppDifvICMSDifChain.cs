/*
 * Validates a field of the vICMSOp, pDif and vICMSDif group. For the vICMSOp tag it first checks
 * that the first three entries are all filled or all blank; for pDif it matches the value against
 * a whole-value regular expression; for every other tag, vICMSOp included, it checks a fixed-place
 * decimal format with Verify. The numeric constructor sets what Verify reads and the regex
 * constructor sets what the pDif path reads, so an instance needs the constructor that matches its
 * tag. Errors go to command.Engine, and ExecuteNextChain runs afterwards unless an exception
 * reaches the outer catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.NFe
{
    public class Icms90AvICMSOppDifvICMSDifChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// _max and _decimalPlaces feed Verify: _max limits total digits when there is a point, and
        /// _max - _decimalPlaces limits digits when there is none.
        /// </summary>
        private int _max;
        private int _decimalPlaces;
        private bool _zero;
        private string[] _enumerator;
        /// <summary>
        /// Reported unchanged when a pDif value fails the regular expression.
        /// </summary>
        private string _errorMsg;
        private string _regexPattern;

        public Icms90AvICMSOppDifvICMSDifChain(IVerifyChain next, string id, string group, string tag, bool empty, int max, int decimalPlaces) : base(next, id, group, tag, empty)
        {
            this._max = max;
            this._decimalPlaces = decimalPlaces;
            this._zero = true;
        }

        public Icms90AvICMSOppDifvICMSDifChain(IVerifyChain next, string id, string group, string tag, bool empty, string[] enumerator) : base(next, id, group, tag, empty)
        {
            this._enumerator = enumerator;
        }

        public Icms90AvICMSOppDifvICMSDifChain(IVerifyChain next, string id, string group, string tag, bool empty, string regexPattern, string errorMsg)
        : base(next, id, group, tag, empty)
        {
            this._errorMsg = errorMsg;
            // Wrapping the pattern in ^( )$ forces it to match the whole value, and the
            // parentheses keep an alternation such as a|b anchored as one unit.
            this._regexPattern = "^(" + regexPattern + ")$";
        }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            //Espera receber parametros line 3 items empty1, empty2, empty3
            try
            {
                // An empty line yields an empty value, which the non-pDif path accepts.
                var data = (line.Count > 0) ? line[0] : string.Empty;

                var isError = false;

                if (Tag == "vICMSOp" && line.Count > 0)
                {
                    var dadosGrupo = line.Take(3).ToList();

                    // A non-empty line gives Count 1 or 2 here, so a line shorter than three
                    // entries is reported.
                    if (dadosGrupo.Count > 0 && dadosGrupo.Count < 3)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vICMSOp",
                                 $"Os campos vICMSOp, pDif e vICMSDif devem aparecer em conjunto ou não serem informados."));
                    }
                    else if (!dadosGrupo.All(string.IsNullOrWhiteSpace) && dadosGrupo.Any(x => string.IsNullOrWhiteSpace(x)))
                    {
                        // Three entries with some blank and some filled, such as 50.00, blank,
                        // 5.00, are rejected.
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "vICMSOp", $"Os campos vICMSOp, pDif e vICMSDif devem aparecer em conjunto ou não serem informados."));
                    }
                }

                // pDif is checked only against the regular expression, never against Verify's
                // decimal rules, and its own catch blocks let the chain continue after a problem.
                if (Tag == "pDif" && line.Count > 0)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(data))
                        { //Se estiver vazio e nao aceitar vazio, tem erro
                            if (!Empty)
                            {
                                isError = true;
                            }
                        }
                        else
                        {
                            Regex rg = new Regex(_regexPattern);
                            // ^ can only match at the start, so the anchored pattern matches at
                            // most once, and any count other than 1 means the value failed.
                            int countMatches = rg.Matches(data).Count;

                            if (countMatches != 1)
                                isError = true;
                        }

                        if (isError)
                        {
                            // The supplied message is used without formatting.
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, _errorMsg));
                        }
                    }
                    catch (ArgumentOutOfRangeException ex)
                    {
                        if (!Empty)
                        {
                            command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                                string.Format(ChainsConstants.msgFieldMissed), ex.Message));
                        }
                    }
                    catch (Exception ex)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                            string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
                    }
                }
                else
                {
                    // The decimal format of other tags is checked here and reported as an error.
                    isError = Verify(data);

                    if (isError)
                    {
                        // Unlike the pDif path, this message is fixed and names only the tag.
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                            $"O campo {Tag} está em formato decimal inválido."));
                    }
                }

                // Reached after every branch, even after reported errors; the inner catch blocks
                // in the pDif branch do not skip it.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Only exceptions that escape the checks land here, and in that case the remaining
                // links are not run.
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                        string.Format(ChainsConstants.msgFieldMissed), ex.Message));
                }
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                    string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }

        /// <summary>
        /// Returns true when data is not an unsigned decimal with exactly _decimalPlaces digits
        /// after a '.' within the digit limits; it reports nothing itself.
        /// </summary>
        private bool Verify(string data)
        {
            char[] characters = data.ToCharArray();
            int decimalPlacesCount = 0, digitsCount = 0;
            int integerDigits = 0;
            bool hasDecimalPoint = false;
            bool error = false;

            // A second point flags an error but the scan continues, while any other non-digit,
            // such as '-' or ',', stops it; the point itself is never counted as a digit.
            foreach (char c in characters)
            {
                if (!char.IsDigit(c))
                {
                    if (c == '.')
                    {
                        if (hasDecimalPoint)
                        {
                            error = true;
                            continue;
                        }
                        else
                        {
                            hasDecimalPoint = true;
                            continue;
                        }
                    }
                    error = true;
                    break;
                }
                else if (hasDecimalPoint)
                {
                    decimalPlacesCount++;
                }
                else
                {
                    integerDigits++;
                }
                digitsCount++;
            }

            if (!error)
            {
                // With 2 places, 3.5 fails and 3.50 passes, and 3. fails because a point needs
                // digits after it.
                if (decimalPlacesCount != 0)
                {
                    if (decimalPlacesCount != _decimalPlaces)
                        error = true;
                }
                else if (hasDecimalPoint)
                {
                    error = true;
                }

                // The integer part before the point must have no leading zeros: 00.50 parses to 0,
                // whose text is shorter than 00, so it fails.
                if (hasDecimalPoint)
                {
                    if (digitsCount > _max)
                        error = true;
                    else if (Convert.ToInt64(data.Substring(0, data.IndexOf("."))).ToString().Length < data.Substring(0, data.IndexOf(".")).Length)
                        error = true;
                }
                else
                {
                    // With _max 13 and 2 places, up to 11 digits pass; the whitespace guard keeps
                    // an empty value away from Convert.ToInt64, so it passes.
                    if (digitsCount > _max - _decimalPlaces)
                        error = true;
                    else if (!string.IsNullOrWhiteSpace(data))
                    {
                        if (Convert.ToInt64(data).ToString().Length < data.Length)
                            error = true;
                    }
                }

                if (!_zero && !error)
                {
                    if (Convert.ToDouble(data) == 0)
                        error = true;
                }
            }
            return error;
        }
    }
}
