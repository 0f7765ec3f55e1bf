namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Classe de verificação de campos que possuem determinados valores possíveis.
    /// </summary>
    public class EnumChain : AbstractVerifyChain, IVerifyChain
    {
        private string[] _enumerator;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="EnumChain"/>.
        /// </summary>
        /// <param name="next">Objeto para encadeamento de validações.</param>
        /// <param name="id">Valor que identifica a regra (RTC).</param>
        /// <param name="group">Grupo que pertence determinada regra (ExemploExcel, ...).</param>
        /// <param name="tag">Valor que identifica um campo da arquivo.</param>
        /// <param name="empty">Indica se o determinado campo permite ser nulo ou vazio.</param>
        /// <param name="enumerator">Enumerator com os valores aceitos no campo.</param>
        public EnumChain(IVerifyChain next, string id, string group, string tag, bool empty, string[] enumerator)
               : base(next, id, group, tag, empty)
        {
            _enumerator = enumerator;
            // The caller's array is sorted in place, so the list passed in is reordered; sorting
            // lets BinarySearch be used below.
            Array.Sort(_enumerator);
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
                //Primeiro campo da lista é o conteudo do campo. O segundo campo é unico para TAGCSRT RTC 010 onde o primeiro
                // campo é idCSRT, deste modo, para evitar duplicação de logica, a lista de objetos <param name="line"> foi implementada.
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
                    // Matching is exact and case-sensitive under the default comparer.
                    if (Array.BinarySearch(_enumerator, transformChar) < 0)
                    {
                        isTrue = false;
                    }
                }
                if (!isTrue)
                {
                    string enumFormatApresentation = string.Empty;
                    for (int e = 0; e < _enumerator.Length; e++)
                    {
                        // The list is shown in sorted order and ends with a trailing ", ".
                        enumFormatApresentation += _enumerator[e]+ ", " ;
                    }
                    command.Engine.CreateError(new TransformError(command.NumberLine, Id, Grupo, Tag,
                        string.Format(ChainsConstants.msgEnum, enumFormatApresentation, transformChar), ""));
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
