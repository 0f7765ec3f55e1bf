namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    /// <summary>
    /// Classe de verificação a partir de uma regex
    /// </summary>
    public class CharactersRegexPatternChain : AbstractVerifyChain, IVerifyChain
    {
        private string _errorMsg;
        private string _regexPattern;
        private int _min;
        private int _max;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CharactersRegexPatternChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        /// <param name="min">Valor mínimo permitido no campo.</param>
        /// <param name="max">Valor máximo permitido no campo.</param>
        /// <param name="regexPattern">Define o pattern da regex</param>
        /// <param name="errorMsg">Define o template de menssagem de erro</param>
        public CharactersRegexPatternChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max, string regexPattern, string errorMsg)
            : base(next, id, group, tag, empty)
        {
            _errorMsg = errorMsg;
            // The pattern is anchored and grouped so the whole value must match, e.g. "a|b"
            // becomes "^(a|b)$" and "ab" fails.
            _regexPattern = "^(" + regexPattern + ")$";
            _min = min;
            _max = max;
        }

        /// <summary>
        /// Método utilizado para verificar um campo com a regra.
        /// </summary>
        /// <param name="line">Valores de uma linha que serão inseridos em um node do xml.</param>
        /// <param name="command">Objeto <see cref="ITransformToXmlCommand"/> comando para a execução dos chains.</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string transformChar = line[0];

                bool isError = false;

                if (string.IsNullOrEmpty(transformChar))
                {
                    if (!Empty)
                    {
                        isError = true;
                    }
                }
                else
                {
                    // Length uses the bounds stored here, not a base-class range, and is measured
                    // before CDATA removal.
                    if (transformChar.Length < _min || transformChar.Length > _max)
                    {
                        isError = true;
                    }

                    #region ACC005201 - Inicio

                    while (transformChar.IndexOf("<![CDATA[") > -1 && transformChar.IndexOf("]]>") > -1)
                    {
                        int alfa = transformChar.IndexOf("<![CDATA[");
                        int fim = transformChar.IndexOf("]]>", alfa);
                        if (fim < 0)
                        {
                            break;
                        }
                        int gama = fim + 3 - alfa;
                        transformChar = transformChar.Remove(alfa, gama);
                    }

                    while (transformChar.IndexOf("<~[CDATA[") > -1 && transformChar.IndexOf("]]>") > -1)
                    {
                        int alfa = transformChar.IndexOf("<~[CDATA[");
                        int fim = transformChar.IndexOf("]]>", alfa);
                        if (fim < 0)
                        {
                            break;
                        }
                        int gama = fim + 3 - alfa;
                        transformChar = transformChar.Remove(alfa, gama);
                    }

                    Regex _chainReplaceGenerico = new Regex("[\"'<>€]");
                    if (_chainReplaceGenerico.Match(transformChar).Success)
                    {
                        isError = true;
                    }

                    // The regex is tested on the text left after CDATA sections are removed, so
                    // CDATA content never has to fit the pattern.
                    var r = new Regex(_regexPattern);
                    // With the anchors at most one match is possible, so this fails exactly when
                    // the value does not match.
                    if (r.Matches(transformChar).Count != 1) {
                        isError = true;
                    }

                    #endregion ACC005201 - Fim
                }
                if (isError)
                {
                    // The message template gets min, max and the value as {0}, {1} and {2}.
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(_errorMsg, _min, _max, transformChar)));
                }

                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, ChainsConstants.msgFieldMissed, ex.Message));
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, ChainsConstants.msgProblemUnidentified, ex.Message));
            }
        }
    }
}
