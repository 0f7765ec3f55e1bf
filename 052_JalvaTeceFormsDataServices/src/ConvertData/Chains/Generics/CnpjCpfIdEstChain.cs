namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação para números do CNPJ/CPF/Identificação de estrangeiros.
    /// </summary>
    public class CnpjCpfIdEstChain : AbstractVerifyChain, IVerifyChain
    {
        /// <summary>
        /// Values between 5 and 20 characters pass as a foreign id even when they are neither a
        /// CNPJ nor a CPF.
        /// </summary>
        private static readonly int _min = 5;
        private static readonly int _max = 20;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="CnpjCpfIdEstChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        public CnpjCpfIdEstChain(IVerifyChain next, string id, string group, string tag, bool empty)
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
                bool hasError = false;
                string value = line[0];

                // Whitespace-only counts as missing only for required fields; for optional fields
                // it goes through the checks below.
                if (!Empty && string.IsNullOrWhiteSpace(value))
                {
                    hasError = true;
                }
                else
                {
                    bool isCnpj = AbstractTransformToXml.IsCnpj(value);
                    bool isCpf = AbstractTransformToXml.IsCpf(value);
                    // Length 0 is accepted, so an empty optional value produces no error.
                    bool lengthInBounds = (value.Length >= _min && value.Length <= _max) || value.Length == 0;
                    // Any one of the three tests passing is enough, so a CNPJ or CPF of any length
                    // is accepted.
                    hasError = !(isCnpj || isCpf || lengthInBounds);
                }

                if (hasError)
                {
                    // The message gets only the length bounds, not the offending value.
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, "CPF/CNPJ/idEstrangeiro", string.Format(ChainsConstants.msgCnpjCpfIdEst, _min, _max), ""));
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
