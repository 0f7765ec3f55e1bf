namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para permitir caracteres apenas numericos (Inteiro positivos)
    /// </summary>
    public class CSRTChain : NumericIntegerWithoutZeroChain
    {
        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CSRTChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        /// <param name="maxLength">Tamanho máximo que deverá ter aceito.</param>
        /// <param name="zero">Indica se permite zero no campo.</param>
        public CSRTChain(IVerifyChain next, string id, string group, string tag, bool empty, int maxLength, bool zero)
             : base(next, id, group, tag, empty, maxLength, zero)
        {
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CSRTChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        /// <param name="maxLength">Tamanho máximo que deverá ter aceito.</param>
        /// <param name="minLength">Tamanho mínimo que deverá ter aceito.</param>
        /// <param name="zero">Indica se permite zero no campo.</param>
        public CSRTChain(IVerifyChain next, string id, string group, string tag, bool empty, int maxLength, int minLength, bool zero)
             : base(next, id, group, tag, empty, maxLength, minLength, zero)
        {
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CSRTChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        /// <param name="maxLength">Tamanho máximo que deverá ter aceito.</param>
        /// <param name="zero">Indica se permite zero no campo.</param>
        /// <param name="minValue">Valor minimo</param>
        /// <param name="maxValue">Valor máximo</param>
        public CSRTChain(IVerifyChain next, string id, string group, string tag, bool empty, int maxLength, bool zero, int minValue, int maxValue)
             : base(next, id, group, tag, empty, maxLength, zero, minValue, maxValue)
        {
        }

        /// <summary>
        /// Método utilizado para execução do chain.
        /// </summary>
        /// <param name="line">Valores de uma linha que serão inseridos em um node do xml.</param>
        /// <param name="command">Objeto <see cref="ITransformToXmlCommand"/> comando para a execução dos chains.</param>
        public override void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                string transformChar = line[0];

                // idCSRT and hashCSRT are validated together: line[1] carries the hash when the
                // tag is idCSRT.
                if (Tag == "idCSRT" && line.Count > 0) // BAR0131
                {
                    // An error is raised when only one of the two is filled or when the hash entry
                    // is absent from the list.
                    if (line.Count < 2 || ((!string.IsNullOrEmpty(line[0]) && string.IsNullOrEmpty(line[1])) || (string.IsNullOrEmpty(line[0]) && !string.IsNullOrEmpty(line[1])))) // BAR0131 - GAP023 - GAP129
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "idCSRT hashCSRT", string.Format("Os campos idCSRT e hashCSRT devem aparecer em conjunto ou não serem informados.")));
                    }
                }

                // Verify runs even after a pairing error, so the id value is still checked and the
                // next chain still runs.
                Verify(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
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
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }

        /// <summary>
        /// Método utilizado para verificar um campo com a regra.
        /// </summary>
        /// <param name="line">Valores de uma linha que serão inseridos em um node do xml.</param>
        /// <param name="command">Objeto <see cref="ITransformToXmlCommand"/> comando para a execução dos chains.</param>
        public void Verify(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                //Primeiro campo da lista é o conteudo do campo. O segundo campo é unico para o RTC 010 HashCSRT onde o primeiro
                // campo é idCSRT, deste modo, para evitar duplicação de logica, a lista de objetos <param name="line"> foi implementada.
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
                    // Every character must be a digit; signs, spaces and separators are errors.
                    foreach (char c in transformChar.ToCharArray())
                    {
                        if (!char.IsDigit(c))
                        {
                            isError = true;
                        }
                    }
                    if (!isError)
                    {
                        if (transformChar.Length < _minLength || transformChar.Length > _maxLength)
                        {
                            isError = true;
                        }
                        else
                        {
                            // Values of more than 19 digits skip the numeric checks, since they
                            // may not fit in a long; only length limits them.
                            if (transformChar.Length <= 19)
                            {
                                // 19 digits can still exceed long.MaxValue, e.g.
                                // "9999999999999999999", making Convert throw and fall into the
                                // generic catch.
                                if (!_zero && Convert.ToInt64(transformChar) <= 0)
                                {
                                    isError = true;
                                }
                                else
                                {
                                    // Leading zeros make the parsed number shorter than the text,
                                    // e.g. "0123" parses to 123, so they are rejected.
                                    if (Convert.ToInt64(transformChar).ToString().Length < transformChar.Length)
                                    {
                                        isError = true;
                                    }
                                    else
                                    {
                                        // A value range is applied only when both bounds are set;
                                        // -1 on either side disables it.
                                        if (_minValue != -1 && _maxValue != -1)
                                        {
                                            if (Convert.ToInt64(transformChar) < _minValue || Convert.ToInt64(transformChar) > _maxValue)
                                            {
                                                isError = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (isError)
                {
                    // The message reports the length bounds, not the value bounds, even when the
                    // value range failed.
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(Empty ? ChainsConstants.msgNumericIntegerWithoutZeroOptional : ChainsConstants.msgNumericIntegerWithoutZero, _minLength, _maxLength, transformChar)));
                }

                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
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
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, string.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
