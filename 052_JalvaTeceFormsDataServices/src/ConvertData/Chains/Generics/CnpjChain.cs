namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para números do CNPJ.
    /// </summary>
    public class CnpjChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// A CNPJ is exactly 14 characters: 12 digits or uppercase letters A-Z followed by 2
        /// digits.
        /// </summary>
        private static readonly int _cnpj = 14;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CnpjChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        public CnpjChain(IVerifyChain next, string id, string group, string tag, bool empty)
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
                string transformChar = line[0];

                bool isTrue = true;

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
                        // The first 12 positions accept digits or uppercase ASCII letters;
                        // lowercase letters are rejected.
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
                            // The last 2 positions must be digits, e.g. "12ABC34501DE35" passes;
                            // no check-digit calculation is done.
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
                    // The error uses the fixed tag "CNPJ" instead of the configured Tag.
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "CNPJ", string.Format(ChainsConstants.msgTCnpjRTC, "CNPJ", _cnpj, transformChar), ""));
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
