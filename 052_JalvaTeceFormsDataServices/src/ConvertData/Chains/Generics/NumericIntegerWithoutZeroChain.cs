using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Classe responsável por conter as validações da chain geradas no arquivo xml
    /// </summary>
    public class NumericIntegerWithoutZeroChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Número máximo
        /// </summary>
        protected readonly int _maxLength;

        /// <summary>
        /// Número mínimo
        /// </summary>
        protected readonly int _minLength;

        /// <summary>
        /// Arquivo pode ser informado como 0 (Zero)
        /// </summary>
        protected readonly bool _zero;

        /// <summary>
        /// A value of -1 means unset. The value-range check applies only when both bounds are
        /// given.
        /// </summary>
        protected readonly int _minValue = -1;
        protected readonly int _maxValue = -1;

        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="NumericIntegerWithoutZeroChain"/>
        /// </summary>
        /// <param name="next">TransformError Próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        /// <param name="maxLength">TransformError Número máximo</param>
        /// <param name="zero">TransformError Arquivo pode ser informado como 0 (Zero)</param>
        public NumericIntegerWithoutZeroChain(IVerifyChain next, string id, string group, string tag, bool empty, int maxLength,bool zero)
            : base(next, id, group, tag, empty)
        {
            _maxLength = maxLength;
            // With these constructors a blank value never reaches the length check, so the
            // effective minimum length is 1.
            _minLength = 1;
            _zero = zero;

        }

        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="NumericIntegerWithoutZeroChain"/>
        /// </summary>
        /// <param name="next">TransformError Próxima <see cref="IVerifyChain"/></param>
        /// <param name="id">TransformError Id</param>
        /// <param name="group">TransformError Grupo</param>
        /// <param name="tag">TransformError Tag</param>
        /// <param name="empty">TransformError Bool que avalia se o objeto é vazio</param>
        /// <param name="maxLength">TransformError  Inteiro informando o compriment máximo da string</param>
        /// <param name="minLength">TransformError  Inteiro informando o compriment mínimo da string</param>
        /// <param name="zero">TransformError Arquivo pode ser informado como 0 (Zero)</param>
        public NumericIntegerWithoutZeroChain(IVerifyChain next, string id, string group, string tag, bool empty, int maxLength, int minLength, bool zero)
            : base(next, id, group, tag, empty)
        {
            _maxLength = maxLength;
            _minLength = minLength;
            _zero = zero;

        }

        public NumericIntegerWithoutZeroChain(IVerifyChain next, string id, string group, string tag, bool empty, int maxLength, bool zero,int minValue,int maxValue)
            : base(next, id, group, tag, empty)
        {
            _maxLength = maxLength;
            _minLength = 1;
            _zero = zero;
            _minValue = minValue;
            _maxValue = maxValue;
        }

        /// <summary>
        /// Execução de chain para validar as informações de NumericChain
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public virtual void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            try
            {
                // Pega o valor a ser avaliado
                string value = line[0];
                bool error = false;

                // Se não conseguiu captar alguma das letras obrigatórias
                // excessão será lançada e adicionada as instâncias de tratamento
                if (string.IsNullOrEmpty(value))
                {
                    // Se houver algum problema com a letra captada seta erro
                    if (!Empty)
                        error = true;
                }
                else
                {
                    // Verifica se existe algum caractere não numérico no texto captado.
                    foreach (var cha in value.ToCharArray())
                    {
                        if (!Char.IsDigit(cha))
                            error = true;
                    }

                    // The length and value checks run only when every character is a digit.
                    if (!error)
                    {
                        // Verifica a quantidade de caracteres captados da expressão regular foi diferente do delimitado
                        if (value.Length < _minLength || value.Length > _maxLength)
                            error = true;
                        else if (value.Length <= 19)
                        {
                            // Caso seja true a flag not Permitir valor "0 Zero", verifica se o "value" é menor que 0.
                            if (!_zero && Convert.ToInt64(value) <= 0)
                            {
                                // When zero is not allowed, "0" and "000" both fail here.
                                error = true;
                            }

                            //Verifica se o número é menor que o tamanho delimitado
                            else if (Convert.ToInt64(value).ToString().Length < (value).Length)
                            {
                                // Leading zeros fail, because "0012" parses to 12 and becomes 2
                                // characters, fewer than the original 4.
                                error = true;
                            }

                            else if (_minValue != -1 && _maxValue != -1)
                            {
                                // Both bounds are inclusive.
                                if(Convert.ToInt64(value) < _minValue || Convert.ToInt64(value) > _maxValue)
                                {
                                    error = true;
                                }
                            }

                        }
                    }
                }


                // Caso algo de errado no preenchimento do "value", exibe uma mensagem
                if (error)
                {
                    // The optional-field message is used when Empty is true.
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(Empty ? ChainsConstants.msgNumericIntegerWithoutZeroOptional : ChainsConstants.msgNumericIntegerWithoutZero, _minLength, _maxLength, value)));
                }
                // Chama a próxima chain a ser executada
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // Only optional fields continue the chain when the line has too few fields.
                if (!Empty)
                {
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgFieldMissed), ex.Message));
                }
                else
                {
                    // Chama a próxima chain a ser executada
                    ExecuteNextChain(line, command);
                }
            }
            catch (Exception ex)
            {
                command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag, String.Format(ChainsConstants.msgProblemUnidentified), ex.Message));
            }
        }
    }
}
