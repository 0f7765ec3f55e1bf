/*
 * Looks up one stored certificate by name, by Guid id or by CNPJ and returns its PFX bytes
 * together with the password and key fields needed to use it. Each Processar overload asks
 * ICertificadoRepositorio for the record and returns null when none is found. When the record
 * holds no bytes, the overload fetches them from the HSM through IHsmIntegracao using the record's
 * ChaveCertificado. The fields are then copied into a PesquisaCertificadoDigitalRespostaPfx. Any
 * exception is logged with its message and stack trace and then rethrown.
 */
using TORRELIO.CertificadoDigital.Negocio.HSM;
using TORRELIO.CertificadoDigital.Negocio.RNA.BuscarCertificados;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.CertificadoDigital.Negocio.X509;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.MicroServico.Base.Negocio;
using System;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class BuscarCertificadoX509AppImpl : IBuscarCertificadoX509App,
        IRequisicaoRNAComResposta<string, PesquisaCertificadoDigitalRespostaPfx>,
        IRequisicaoRNAComResposta<long, PesquisaCertificadoDigitalRespostaPfx>,
        IRequisicaoRNAComResposta<Guid, PesquisaCertificadoDigitalRespostaPfx>
    {
        private readonly ICertificadoRepositorio _repositorio;
        private readonly IHsmIntegracao _integracaoHsm;
        private readonly IX509 _certificadox509;
        /// <summary>
        /// Named logger taken from IGestorLog in the constructor. Every use goes through ?., so a
        /// null logger only skips logging.
        /// </summary>
        private readonly INDDLog _log;


        public BuscarCertificadoX509AppImpl(ICertificadoRepositorio repositorio,
            IX509 certificadox509, IGestorLog log, IHsmIntegracao integracaoHsm)
        {
            _repositorio = repositorio;
            _certificadox509 = certificadox509;
            _log = log.GetLogger("BuscarCertificado");
            _integracaoHsm = integracaoHsm;
        }

        public PesquisaCertificadoDigitalRespostaPfx Processar(string nome)
        {
            try
            {
                _log?.DebugFormat("Tentando capturar certificado com o nome :" + nome);
                var resposta = new PesquisaCertificadoDigitalRespostaPfx();

                var certificado = _repositorio.RetornarCertificadoDigitalPorNome(nome);

                if (certificado == null)
                    return null;
                
                // Records without stored bytes keep them in the HSM. The fetched bytes are written
                // onto the record object itself, so that object carries them after the call, but
                // nothing here saves the record back to the repository.
                if (certificado.CadeiaBytesDoCertificado == null)
                {
                    certificado.CadeiaBytesDoCertificado = _integracaoHsm.BuscarCertificado(certificado.ChaveCertificado);
                }

                resposta.CertificadoPfx = certificado.CadeiaBytesDoCertificado;
                resposta.Senha = certificado.Senha;
                resposta.ChaveCertificado = certificado.ChaveCertificado;
                resposta.ChaveSenha = certificado.ChaveSenha;
                resposta.Id = certificado.Id;

                return resposta;
            }
            catch (Exception e)
            {
                _log?.ErrorFormat("Erro ao buscar certificado. Erro: {0}. Local: {1}", e.Message, e.StackTrace);
                // Rethrows the same exception object after logging, so callers still see the
                // original exception type.
                throw e;
            }
        }

        /// <summary>
        /// Same flow as the name overload, keyed by the record's Guid.
        /// </summary>
        public PesquisaCertificadoDigitalRespostaPfx Processar(Guid id)
        {
            try
            {
                _log?.DebugFormat("Tentando capturar certificado com o id :" + id.ToString());
                var resposta = new PesquisaCertificadoDigitalRespostaPfx();
                var certificado = _repositorio.RetornarCertificadoDigitalPorId(id);

                if (certificado == null)
                    return null;

                if (certificado.CadeiaBytesDoCertificado == null)
                {
                    certificado.CadeiaBytesDoCertificado = _integracaoHsm.BuscarCertificado(certificado.ChaveCertificado);
                }

                resposta.CertificadoPfx = certificado.CadeiaBytesDoCertificado;
                resposta.Senha = certificado.Senha;
                resposta.ChaveCertificado = certificado.ChaveCertificado;
                resposta.ChaveSenha = certificado.ChaveSenha;
                resposta.Id = certificado.Id;
                return resposta;
            }
            catch (Exception e)
            {
                _log?.ErrorFormat("Erro ao buscar certificado. Erro: {0}. Local: {1}", e.Message, e.StackTrace);
                throw e;
            }
        }
        /// <summary>
        /// A match on the full CNPJ always wins over a match on the root. When both lookups return
        /// null, the method returns null, as the other overloads do.
        /// </summary>
        public PesquisaCertificadoDigitalRespostaPfx Processar(long cnpj)
        {
            try
            {
                _log?.DebugFormat("Tentando capturar certificado com o cnpj: {0}",cnpj);

                //Buscando primeiro o CNPJ completo antes de buscar pelo base se não será retornado
                //o primeiro
                var certificado = _repositorio.RetornarCertificadoDigitalPorCnpjCompleto(cnpj) ??
                                  _repositorio.RetornarCertificadoDigitalPorCnpjRaiz(cnpj);

                if (certificado == null)
                    return null;

                if (certificado.CadeiaBytesDoCertificado == null)
                {
                    // Same HSM fallback as the other overloads, so a CNPJ match whose bytes live
                    // only in the HSM still returns bytes.
                    certificado.CadeiaBytesDoCertificado = _integracaoHsm.BuscarCertificado(certificado.ChaveCertificado);
                }

                return new PesquisaCertificadoDigitalRespostaPfx()
                {
                    CertificadoPfx = certificado.CadeiaBytesDoCertificado,
                    Senha = certificado.Senha,
                    ChaveCertificado = certificado.ChaveCertificado,
                    ChaveSenha = certificado.ChaveSenha, 
                    Id = certificado.Id
                };
            }
            catch (Exception e)
            {
                _log?.ErrorFormat("Erro ao buscar certificado. Erro: {0}. Local: {1}", e.Message, e.StackTrace);
                throw e;
            }
        }
    }
}
