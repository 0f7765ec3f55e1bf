/*
 * Defines one contract for layout transformation: an implementation receives a
 * RequisicaoTransformacao and returns a Result typed over RespostaDeRequisicao and
 * RespostaTransformacao, without throwing away either type.
 */
using TORRELIO.Space.Base.CTe.Conversao.Requisicao;
using TORRELIO.Space.Base.CTe.Conversao.Resposta;
using TORRELIO.Space.Base.Domain;
using TORRELIO.Space.Base.Domain.Resposta;

namespace TORRELIO.Space.Base.CTe.Conversao.Features.TransformacaoCTeSimplificado
{
    public interface ITranformarLayout
    {
        Result<RespostaDeRequisicao, RespostaTransformacao> Processar(RequisicaoTransformacao requisicao);
    }
}
