/*
 * Shared base for validation links that each check one field of a text line and pass the rest on.
 * Every link reads its own field at index 0 of one shared list, and ExecuteNextChain advances that
 * list for the next link.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Generics
{
    public abstract class AbstractVerifyChain
    {
        IVerifyChain _nextChain;
        public bool Empty { get; set; }
        public string Id { get; set; }
        public string Grupo { get; set; }
        public string TagValue { get; set; }
        public string Tag { get; set; }

        public AbstractVerifyChain(IVerifyChain next, string id, string group, string tag, bool empty)
        {
            _nextChain = next;
            Id = id;
            Grupo = group;
            Tag = tag;
            Empty = empty;
        }
          
        /// <summary>
        /// Removes the checked field from the list in place before calling the next link. If the
        /// list is already empty, an optional link passes it on, while a required one reports
        /// missing fields, naming this Tag, and ends the chain. A null next link ends the chain
        /// quietly.
        /// </summary>
        protected void ExecuteNextChain(List<string> chain, ITransformToXmlCommand command)
        {
            if (_nextChain != null)
            {
                if (chain.Count > 0)
                {
                    chain.RemoveAt(0);
                    _nextChain.ExecuteChain(chain, command);
                }
                else if(Empty)
                {
                    _nextChain.ExecuteChain(chain, command);
                }
                else
                {
                    command.Engine.CreateError(
                                  new TransformError(command.NumberLine, Id, Grupo, string.Empty, "Faltou Campos, Ultimo campo inserido: " + Tag));
                }
            }
        }
    }
}
