/*
 * Holds a transformation request together with the transformed document as text; both properties
 * are settable, and the string starts out null until assigned.
 */
using TORRELIO.Space.Base.CTe.Conversao.Requisicao;

namespace TORRELIO.Space.Base.CTe.Conversao.Contexto
{
    internal class ContextoTransformacao
    {
        public RequisicaoTransformacao Requisicao { get; set; }
        public string DocumentoTransformado { get; set; }
    }
}
