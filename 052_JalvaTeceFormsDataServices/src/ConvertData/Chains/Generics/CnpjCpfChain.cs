/*
 * Checks the first value of a line as a CNPJ or a CPF, choosing by length. More than 11 characters
 * is checked as a 14-character CNPJ, and anything shorter as an 11-digit CPF. Any failure adds one
 * error to command.Engine, and the next chain runs afterwards whether or not an error was
 * recorded.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para números do CNPJ e CPF.
    /// </summary>
    public class CnpjCpfChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Exact length a CNPJ must have. A value longer than _cpf but not 14 long, such as 12
        /// characters, is reported as a CNPJ error.
        /// </summary>
        private static readonly int _cnpj = 14;
        /// <summary>
        /// Both the branching threshold and the exact CPF length: values of up to 11 characters
        /// take the CPF branch.
        /// </summary>
        private static readonly int _cpf = 11;


        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CnpjCpfChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        public CnpjCpfChain(IVerifyChain next, string id, string group, string tag, bool empty)
            : base(next, id, group, tag, empty)
        {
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
                // An empty list makes this index throw ArgumentOutOfRangeException, which the
                // first catch below handles according to Empty.
                string transformChar = line[0];

                bool isTrue = true;
                // A null value throws here on Length and ends in the general catch with
                // msgProblemUnidentified, so the next chain is not called for it.
                if (transformChar.Length > _cpf)
                {
                    if (string.IsNullOrEmpty(transformChar))
                    {
                        if (!Empty)
                        {
                            isTrue = false;
                        }
                    }
                    else
                    {
                        if (transformChar.Length != _cnpj)
                        {
                            isTrue = false;
                        }
                        else
                        {
                            // The first 12 positions may be digits or uppercase A to Z, and
                            // lowercase letters fail. For example "12ABC34501DE35" passes this
                            // loop.
                            for (int i = 0; i < 12; i++)
                            {
                                char c = transformChar[i];
                                if (!char.IsDigit(c) && (c < 'A' || c > 'Z'))
                                {
                                    isTrue = false;
                                    break;
                                }
                            }
                            if (isTrue)
                            {
                                // Runs only when the first 12 positions passed; positions 12 and
                                // 13 must be digits.
                                for (int i = 12; i < _cnpj; i++)
                                {
                                    if (!char.IsDigit(transformChar[i]))
                                    {
                                        isTrue = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (!isTrue)
                    {
                        // The error is filed under the fixed tag "CNPJ" rather than Tag.
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "CNPJ", string.Format(ChainsConstants.msgTCnpjRTC, "CNPJ", _cnpj, transformChar), ""));
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(transformChar))
                    {
                        if (!Empty)
                        {
                            isTrue = false;
                        }
                    }
                    else
                    {
                        // Unlike the CNPJ branch, letters are rejected. "1234567890" is all digits
                        // yet still fails the length check below.
                        foreach (char c in transformChar.ToCharArray())
                        {
                            if (!char.IsDigit(c))
                            {
                                isTrue = false;
                            }
                        }
                        if (transformChar.Length != _cpf)
                        {
                            isTrue = false;
                        }
                    }
                    if (!isTrue)
                    {
                        command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "CPF", string.Format(ChainsConstants.msgCPF, "CPF", _cpf, transformChar), ""));
                    }
                }
                // Runs after an error too, so later chains can add their own errors for the same
                // field.
                ExecuteNextChain(line, command);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // A missing value is an error only for a required field; an optional field goes
                // straight to the next chain.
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
