using System;
using TORRELIO.Space.Base.Domain.SharedKernel;

namespace TORRELIO.Space.Base.Domain.Validadores
{
    /// <summary>
    /// Checks that a request is present. CapturaInfo picks what the failure builder receives from
    /// the request; RetornoFalha builds the failure returned when the request is missing.
    /// </summary>
    public class ValidacaoRequisicao<TFalha, TRequisicao>
    {
        private Func<TRequisicao, object> _capturaInfo = requisicao => requisicao;
        private Func<object, TRequisicao, TFalha> _retornoFalha = (info, requisicao) => default(TFalha);

        public ValidacaoRequisicao<TFalha, TRequisicao> CapturaInfo(Func<TRequisicao, object> capturaInfo)
        {
            _capturaInfo = capturaInfo;
            return this;
        }

        public ValidacaoRequisicao<TFalha, TRequisicao> RetornoFalha(Func<object, TRequisicao, TFalha> retornoFalha)
        {
            _retornoFalha = retornoFalha;
            return this;
        }

        public Result<TFalha, TRequisicao> Validar(TRequisicao requisicao)
        {
            if (requisicao == null)
                return _retornoFalha(_capturaInfo(requisicao), requisicao);

            return requisicao;
        }
    }
}
