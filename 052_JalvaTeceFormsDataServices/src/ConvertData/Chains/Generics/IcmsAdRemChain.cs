/*
 * Checks the pRedAdRem and motRedAdRem pair, choosing its behaviour from the Tag this link was
 * built with. For pRedAdRem, the line carries the value at index 0 and its companion at index 1.
 * The two must both be filled or both be blank, and a filled value must match the regex pattern
 * given to the constructor. For motRedAdRem, the value must equal one entry of the enumerator
 * array. The pRedAdRem link rewrites the Empty flag from the pair's blankness before the later
 * checks read it. Errors go to command.Engine.CreateError, and the line passes to the next link
 * unless a caught exception ends the call.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public class IcmsAdRemChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Set only by the enumerator constructor; read by the motRedAdRem branch.
        /// </summary>
        private string[] _enumerator;
        private string _errorMsg;
        private string _regexPattern;

        public IcmsAdRemChain(IVerifyChain next, string id, string group, string tag, bool empty, string regexPattern, string errorMsg)
            : base(next, id, group, tag, empty)
        {
            _errorMsg = errorMsg;
            // Anchors the caller's pattern and wraps it in a group so that alternation is anchored
            // as a whole. For example, "a|b" becomes "^(a|b)$", so "ab" no longer matches.
            _regexPattern = @"^(" + regexPattern + ")$";
        }

        public IcmsAdRemChain(IVerifyChain next, string id, string group, string tag, bool empty, string[] enumerator)
            : base(next, id, group, tag, empty)
        {
            _enumerator = enumerator;
        }

        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // An empty list yields an empty string here instead of throwing.
                string data = line.Count > 0 ? line[0] : string.Empty;
                var erro = false;

                if (Tag == "pRedAdRem")
                {
                    if (line.Count > 0)
                    {
                        // Only one field is present, so the companion is missing; a pairing error
                        // is raised under both names and the value checks are skipped.
                        if (line.Count < 2)
                        {
                            var itemError = new TransformError(
                                    command.NumberLine,
                                    this.Id,
                                    this.Grupo,"pRedAdRem motRedAdRem",
                                    string.Format("Os campos pRedAdRem e motRedAdRem devem aparecer em conjunto ou não serem informados."));
                            command.Engine.CreateError(itemError);
                        }
                        else
                        {
                            // Overwrites the Empty flag passed to the constructor. The pair counts
                            // as optional only when both fields are blank, and this value drives
                            // the checks below and the catch blocks.
                            Empty = (string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1]));
                            if (!Empty)
                            {
                                // Exactly one side is blank, so the error is reported under the
                                // name of the blank field.
                                if (string.IsNullOrEmpty(line[0]))
                                {
                                    var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo, "pRedAdRem",
                                                    string.Format(ChainsConstants.msgIcmsAdRem));
                                    command.Engine.CreateError(itemError);
                                }
                                else if (string.IsNullOrEmpty(line[1]))
                                {
                                    var itemError = new TransformError(
                                                    command.NumberLine,
                                                    this.Id,
                                                    this.Grupo,"motRedAdRem",
                                                    string.Format(ChainsConstants.msgIcmsAdRem));
                                    command.Engine.CreateError(itemError);
                                }
                            }

                            if (string.IsNullOrEmpty(data))
                            {
                                if (!Empty)
                                    erro = true;
                            }
                            else
                            {
                                // Verify returns true for an invalid value, the same meaning erro
                                // has here.
                                erro = Verify(data, command)
                                ; 
                            }

                            if (erro)
                            {
                                var itemError = new TransformError(
                                    command.NumberLine,
                                    this.Id,
                                    this.Grupo,
                                    this.Tag,
                                    _errorMsg);
                                command.Engine.CreateError(itemError);
                            }
                        }
                    }
                    else
                    {
                        // No fields at all means the group is absent, so no error is raised.
                        this.Empty = true;
                    }

                }
                else if (Tag == "motRedAdRem" && line.Count > 0)
                {
                    // A blank code is an error only when Empty is false. Otherwise the value must
                    // equal an enumerator entry exactly, using case-sensitive string Equals.
                    if (string.IsNullOrEmpty(data))
                    {
                        if (!Empty)
                            erro = true;
                    }
                    else if (!this._enumerator.ToList().Any(x => x.Equals(data)))
                        erro = true;

                    if (erro)
                    {
                        var enuns = string.Empty;
                        // Builds the allowed list for the message, e.g. "1, 2, 3, ", keeping the
                        // trailing separator.
                        for (int i = 0; i < this._enumerator.Length; i++)
                            enuns += this._enumerator[i] + ", ";
                        string msg = string.Format(ChainsConstants.msgEnum, enuns, data);
                        var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag, msg, "");
                        command.Engine.CreateError(itemError);
                    }
                }

                // Replaces an empty list with one blank field, so the next links can read line[0]
                // without throwing.
                if (line.Count == 0 && Tag == "pRedAdRem")
                    line = new List<string>() { "" };

                ExecuteNextChain(line, command);
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                // Reached when line[0] or line[1] is missing; a field that is currently optional
                // keeps going down the chain.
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
                var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                   string.Format(ChainsConstants.msgProblemUnidentified), ex.Message);
                command.Engine.CreateError(itemError);
            }
        }

        /// <summary>
        /// Returns true when data is invalid, meaning a non-blank value that does not produce
        /// exactly one match of the anchored pattern. Exceptions raised here, such as one from a
        /// malformed pattern, are reported directly and leave the result false.
        /// </summary>
        private bool Verify(string data, ITransformToXmlCommand command)
        {
            bool erro = false ;

            try
            {
                if (string.IsNullOrEmpty(data))
                {
                    if (!Empty)
                        erro = true;
                }
                else
                {
                    // A new Regex is built from the stored pattern on each call.
                    var rg = new Regex(_regexPattern);
                    int matchesCount = rg.Matches(data).Count;
                    if (matchesCount != 1)
                    {
                        erro = true;
                    }
                }

            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                if (!Empty)
                {
                    var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                       string.Format(ChainsConstants.msgFieldMissed), ex.Message);
                    command.Engine.CreateError(itemError);
                }
            }
            catch (System.Exception ex)
            {
                var itemError = new TransformError(command.NumberLine, this.Id, this.Grupo, this.Tag,
                                                   string.Format(ChainsConstants.msgProblemUnidentified), ex.Message);
                command.Engine.CreateError(itemError);
            }
            return erro;
        }


    }
}
