using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    /// <summary>
    /// Classe responsável por conter as validações da chain geradas no arquivo xml
    /// </summary>
    public class JumpRecordChain:AbstractVerifyChain,IVerifyChain
    {
        /// <summary>
        /// TransformError Registro a ser pulado
        /// </summary>
        private readonly int _record;

        /// <summary>
        /// Construtor para criar uma nova instância de <see cref="JumpRecordChain"/>
        /// </summary>
        /// <param name="chain">TransformError Próxima chain</param>
        /// <param name="record">TransformError Registro a ser pulado</param>
        public JumpRecordChain(IVerifyChain chain,int record)
            : base(chain,string.Empty,string.Empty,string.Empty,false)
        {
            // The loop below runs _record + 1 times and calls the next chain at the second-to-last
            // iteration.
            _record = record;
        }

        /// <summary>
        /// Execução de chain para validar as informações de JumpRecord
        /// </summary>
        /// <param name="line">Linha contendo informações da NF</param>
        /// <param name="command">Comando vincluado do evento de erro</param>
        public void ExecuteChain(List<string> line, ITransformToXmlCommand command)
        {
            // Example with _record = 2: i = 0 removes a field, i = 1 runs the next chain, and i =
            // 2 removes another field after that chain has returned. With _record = 0, the next
            // chain is never called.
            int i;

            for (i = 0; i <= _record; i++)
            {
                // This guard keeps RemoveAt from throwing once the list has been emptied. It also
                // skips the next-chain call when nothing is left.
                if(line.Count > 0)
                {
                    if (i == _record - 1)
                        ExecuteNextChain(line, command);
                    else
                        line.RemoveAt(0);
                }
            }
        }
    }
}
