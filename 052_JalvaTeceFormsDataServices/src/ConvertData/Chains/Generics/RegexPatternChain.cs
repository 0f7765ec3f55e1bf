using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Class RegexPatternChain
    /// </summary>
    public class RegexPatternChain : AbstractVerifyChain, IVerifyChain
    {
        #region attributes

        /// <summary>
        /// Error message
        /// </summary>
        private string _errorMsg;
        /// <summary>
        /// Regex expression in string
        /// </summary>
        private string _regexPattern;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Builder of class RegexPatternChain
        /// </summary>
        /// <param name="next">Next methodthat will be executed</param>
        /// <param name="id">Unique Identification</param>
        /// <param name="group">Group</param>
        /// <param name="tag">Tag</param>
        /// <param name="empty">Can be empty</param>
        /// <param name="regexPattern">Regex pattern</param>
        /// <param name="errorMsg">Error Message</param>
        public RegexPatternChain(IVerifyChain next, string id, string group, string tag, bool empty, string regexPattern, string errorMsg) : base(next, id, group, tag, empty)
        {
            _errorMsg = errorMsg;
            // The anchors make the whole value match, not just part of it. The parentheses keep an
            // alternation such as "a|b" inside both anchors.
            _regexPattern = "^(" + regexPattern + ")$";
        }
        #endregion

        #region Interfaces

        /// <summary>
        /// Execute of responsability segment
        /// </summary>
        /// <param name="line">Txt line divided in its parts</param>
        /// <param name="command">Parameters required to validate segments in their given specific chain</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string data = line[0];
                bool erro = false;

                // An empty value is an error only when the field is required. The regex is not run
                // on it.
                if (string.IsNullOrEmpty(data))
                {
                    if (!Empty)
                        erro = true;
                }
                else
                {
                    Regex validate = new Regex(_regexPattern);
                    // With the anchors, a valid value yields exactly one match.
                    if (validate.Matches(data).Count != 1)
                        erro = true;
                }

                // For this one field, the IE value and the next field must be both filled or both
                // empty. If line[1] is absent it throws ArgumentOutOfRangeException, which the
                // catch below handles.
                if (Id == "16410" && Tag == "IE" && Grupo == "<prop>")
                {
                    if ((string.IsNullOrEmpty(line[0]) && !string.IsNullOrEmpty(line[1])) ||
                    (!string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1])))
                    {
                        erro = true;
                    }
                }

                if (erro)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, _errorMsg));

                // Errors are only recorded, never returned, so the chain always continues and one
                // line can collect several errors.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException e)
            {
                // A missing field is an error only when the field is required. When the field may
                // be empty, the chain goes on.
                if (!Empty)
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), e.Message));
                else
                    ExecuteNextChain(line, command);
            }
            catch (Exception e)
            {
                // Any other failure is recorded as an error and stops this line's chain.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), e.Message));
            }
        }
        #endregion
    }
}
