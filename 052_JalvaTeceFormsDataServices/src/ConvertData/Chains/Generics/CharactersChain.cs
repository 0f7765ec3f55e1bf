namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    /// <summary>
    /// Classe de verificação para campos de caracteres
    /// </summary>
    public class CharactersChain : RangeVerifyChain, IVerifyChain
    {
        /// <summary>
        /// When set, any ASCII letter in the value is an error and the error text switches to the
        /// numeric message; digits are not otherwise required, so "12-3" passes this test.
        /// </summary>
        private bool _onlyNumeric = false;
        /// <summary>
        /// Defaults to true, so a value made only of spaces is accepted unless a constructor turns
        /// this off.
        /// </summary>
        private bool _allowOnlyWhiteSpaces = true;


        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CharactersChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        /// <param name="min">Valor mínimo permitido no campo.</param>
        /// <param name="max">Valor máximo permitido no campo.</param>
        public CharactersChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max)
            : base(next, id, group, tag, empty, min, max)
        {
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CharactersChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        /// <param name="min">Valor mínimo permitido no campo.</param>
        /// <param name="max">Valor máximo permitido no campo.</param>
        /// <param name="allowOnlyWhiteSpaces">Indica se o campo pode conter apenas espaços em branco</param>
        public CharactersChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max, bool allowOnlyWhiteSpaces)
            : base(next, id, group, tag, empty, min, max)
        {
            _allowOnlyWhiteSpaces = allowOnlyWhiteSpaces;
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CharactersChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        /// <param name="min">Valor mínimo permitido no campo.</param>
        /// <param name="max">Valor máximo permitido no campo.</param>
        /// <param name="allowOnlyWhiteSpaces">Indica se o campo pode conter apenas espaços em branco</param>
        /// <param name="onlyNumerics">Indica se o campo pode conter apenas numeros</param>
        public CharactersChain(IVerifyChain next, string id, string group, string tag, bool empty, int min, int max, bool allowOnlyWhiteSpaces, bool onlyNumerics)
              : base(next, id, group, tag, empty, min, max)
        {
            _allowOnlyWhiteSpaces = allowOnlyWhiteSpaces;
            _onlyNumeric = onlyNumerics;
        }

        /// <summary>
        /// Método utilizado para verificar um campo com a regra.
        /// </summary>
        /// <param name="line">Valores de uma linha que serão inseridos em um node do xml.</param>
        /// <param name="command">Objeto <see cref="ITransformToXmlCommand"/> comando para a execução dos chains.</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // An empty line list makes line[0] throw ArgumentOutOfRangeException, which is handled
            // below as a missing field.
            try
            {
                //Primeiro campo da lista é o conteudo do campo. O segundo campo é unico para o RTC 010 HashCSRT onde o primeiro
                // campo é idCSRT, deste modo, para evitar duplicação de logica, a lista de objetos <param name="line"> foi implementada.
                string transformChar = line[0];

                bool isError = false;

                // Null and "" are the only values treated as absent; a value of spaces falls to
                // the checks in the else branch.
                if (string.IsNullOrEmpty(transformChar))
                {
                    if (!Empty)
                    {
                        isError = true;
                    }
                }
                else
                {
                    // Only the space character is stripped here, so a value made only of tabs is
                    // not caught by this test.
                    if (!_allowOnlyWhiteSpaces && (transformChar.Replace(" ", "").Length == 0))
                    {
                        isError = true;
                    }
                    if (_onlyNumeric && Regex.IsMatch(transformChar, "[a-zA-Z]"))
                    {
                        isError = true;
                    }
                    // Any leading or trailing whitespace is an error; this also rejects "   " even
                    // when only-whitespace values are allowed.
                    if (transformChar.Length != transformChar.Trim().Length)
                    {
                        isError = true;
                    }
                    // Length is checked on the raw value, before the CDATA sections are cut out
                    // below.
                    if (transformChar.Length < Min || transformChar.Length > Max)
                    {
                        isError = true;
                    }

                    #region ACC005201 - Inicio

                    // Each pass removes from the first "<![CDATA[" to the next "]]>", e.g.
                    // "a<![CDATA[x]]>b" becomes "ab"; if no "]]>" follows the opener, the count
                    // is negative and Remove throws, which lands in the missing-field catch.
                    while (transformChar.IndexOf("<![CDATA[") > -1 && transformChar.IndexOf("]]>") > -1)
                    {
                        int alfa = transformChar.IndexOf("<![CDATA[");
                        int gama = transformChar.IndexOf("]]>", alfa) + 3 - alfa;
                        transformChar = transformChar.Remove(alfa, gama);
                    }

                    // Same removal for the "<~[CDATA[" opener, run after the first loop so both
                    // forms are stripped.
                    while (transformChar.IndexOf("<~[CDATA[") > -1 && transformChar.IndexOf("]]>") > -1)
                    {
                        int alfa = transformChar.IndexOf("<~[CDATA[");
                        int gama = transformChar.IndexOf("]]>", alfa) + 3 - alfa;
                        transformChar = transformChar.Remove(alfa, gama);
                    }

                    // Quotes, angle brackets and the euro sign are rejected in whatever text is
                    // left after the CDATA sections are removed.
                    Regex _chainReplaceGenerico = new Regex("[\"'<>€]");
                    if (_chainReplaceGenerico.Match(transformChar).Success)
                    {
                        isError = true;
                    }

                    #endregion ACC005201 - Fim
                }
                if (isError)
                {
                    // The error text reports the value after CDATA removal, not the raw input.
                    if (_onlyNumeric)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgNumericIntegerWithZero, Min, Max, transformChar), ""));
                    }
                    else
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(Empty ? ChainsConstants.msgCharactersOptional : ChainsConstants.msgCharacters, Min, Max, transformChar), ""));
                    }
                }

                // The next chain still runs after an error, so one line can collect errors from
                // several rules.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // With an optional field a missing value is not an error and the chain continues;
                // with a required field the chain stops here.
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgFieldMissed), ex.Message));
                }
                else
                {
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                // Any other failure records a generic error and does not run the rest of the
                // chain.
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
