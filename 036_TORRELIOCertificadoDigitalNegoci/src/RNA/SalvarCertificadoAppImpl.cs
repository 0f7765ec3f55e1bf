/*
 * Saves a certificate received as PFX bytes plus a password in the repository and, when
 * configured, in an HSM. Processar builds the entity and tries to load it. It answers unreadable
 * bytes or a wrong password with a state instead of an exception, then picks either the full CNPJ
 * or the CNPJ root as the key. With the HSM on, it reuses the key names already stored for the
 * same serial number or builds new ones, saves the row, and writes to the HSM unless an update
 * finds the certificate already stored there. Other errors are logged and rethrown.
 */
using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.HSM;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.CertificadoDigital.Negocio.X509;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.MicroServico.Base.Negocio;
using System;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    internal class SalvarCertificadoAppImpl : ISalvarCertificadoApp
    {
        private readonly ICertificadoRepositorio _repositorio;
        private readonly IX509 _x509service;
        private readonly INDDLog _log;
        private readonly IHsmIntegracao _hsmIntegracao;

        public SalvarCertificadoAppImpl(ICertificadoRepositorio repositorio, IX509 x509, IGestorLog log, IHsmIntegracao hsmIntegracao)
        {
            _repositorio = repositorio;
            _x509service = x509;
            _hsmIntegracao = hsmIntegracao;
            _log = log.GetLogger("SalvarCertificado");
        }

        public SalvarCertificadoResposta Processar(SalvarCertificadoRequisicao requisicao)
        {
            var resposta = new SalvarCertificadoResposta
            {
                Atualizacao = false,
                Estado = EstadoSalvamentoEnum.Sucesso
            };

            try
            {
                _log.DebugFormat("Criando certificado com base nos bytes.");
                var certificadoDigital = CertificadoDigitalEntity.CriarCertificadoDigitalAPartirDoPfx(requisicao.DadosDoPfx, requisicao.Senha, _x509service);
                _log.Debug("Certificado criado com sucesso.");
                long cnpj;

                try
                {
                    // A load failure is only logged; the byte and password checks below then
                    // decide whether the PFX is usable.
                    certificadoDigital.CarregarCertificado();
                }
                catch (Exception e)
                {
                    _log.InfoFormat("Exceção do tipo: {0}. Dados: {1}.", e.GetType().ToString(), e.ToString());
                }

                try
                {
                    // Returning early here and at the password check skips every write, so nothing
                    // is stored for a rejected PFX and Id stays Guid.Empty.
                    if (certificadoDigital.CadeiaDeBytesInvalida())
                    {
                        _log.InfoFormat("Cadeia de bytes não compatível com um x509.");
                        resposta.Estado = EstadoSalvamentoEnum.CadeiaDeBytesInvalida;
                        return resposta;
                    }
                }
                catch (Exception ex)
                {
                    _log.Debug("Ex.: " + ex.Message);
                    throw ex;
                }

                if (certificadoDigital.SenhaIncorreta())
                {
                    _log.InfoFormat("Senha enviado não condiz com a do certificado.");
                    resposta.Estado = EstadoSalvamentoEnum.SenhaDiferentedoCertificado;
                    return resposta;
                }

                // CnpjCompleto chooses which CNPJ keys the stored row and the new HSM key names.
                // The response below always reports the full CNPJ, whichever form was chosen here.
                cnpj = requisicao.CnpjCompleto ? certificadoDigital.CapturarCNPJ() : certificadoDigital.CapturarCNPJRaiz();

                if (_hsmIntegracao.Configuracao.UtilizarHsm)
                {
                    // Looking the serial number up first lets a resent certificate keep its
                    // existing HSM key names; they are reused only when the row and both names are
                    // present.
                    var certificadoHsm = _repositorio.RetornarCertificadoDigitalPorSerie(certificadoDigital.NumeroSerie);

                    if (certificadoHsm != null && certificadoHsm.ChaveCertificado != null && certificadoHsm.ChaveSenha != null)
                    {
                        certificadoDigital.ChaveCertificado = certificadoHsm.ChaveCertificado;
                        certificadoDigital.ChaveSenha = certificadoHsm.ChaveSenha;
                    }
                    else
                    {
                        // New names join the persistence user, the CNPJ and a time stamp. For
                        // example, user U and CNPJ 12345678 give U/12345678 plus the stamp and
                        // U/p12345678 plus the same stamp, so only the p tells the password key
                        // apart.
                        string dataHora = DateTime.Now.ToString("yyyyMMddhhmmss");
                        certificadoDigital.ChaveCertificado = _hsmIntegracao.Configuracao.UsuarioPersistencia + "/" + cnpj.ToString() + dataHora;
                        certificadoDigital.ChaveSenha = _hsmIntegracao.Configuracao.UsuarioPersistencia + "/p" + cnpj.ToString() + dataHora;
                    }

                    _log.InfoFormat("Salvando certificado no repositório. " + certificadoDigital.NumeroSerie);
                    // The bool from SalvarCertificado becomes Atualizacao, and it selects the HSM
                    // step below.
                    resposta.Atualizacao = _repositorio.SalvarCertificado(certificadoDigital, cnpj);
                    // When the serial number had no row before the save, the Id is read back by
                    // serial number after the save. That lookup must find the row just written, or
                    // reading .Id throws.
                    resposta.Id = certificadoHsm != null ? certificadoHsm.Id : _repositorio.RetornarCertificadoDigitalPorSerie(certificadoDigital.NumeroSerie).Id;

                    // On an update, the HSM write happens only when the certificate key finds
                    // nothing there; a row that was not an update always writes to the HSM.
                    if (resposta.Atualizacao)
                    {
                        if (_hsmIntegracao.BuscarCertificado(certificadoDigital.ChaveCertificado) == null)
                        {
                            SalvarCertificadoHsm(certificadoDigital);
                        }
                    }
                    else
                        SalvarCertificadoHsm(certificadoDigital);
                }
                else
                {
                    // Without the HSM, no key names are set here; the row is saved and its Id is
                    // read back by serial number.
                    _log.InfoFormat("Salvando certificado no repositório.");
                    resposta.Atualizacao = _repositorio.SalvarCertificado(certificadoDigital, cnpj);
                    resposta.Id = _repositorio.RetornarCertificadoDigitalPorSerie(certificadoDigital.NumeroSerie).Id;
                }

                resposta.Cnpj = certificadoDigital.CapturarCNPJ();
                resposta.Nome = certificadoDigital.Nome;
                resposta.NomeAmigavel = certificadoDigital.NomeAmigavel;

                return resposta;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao salvar certificado. Erro: {0}. Local: {1}", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Sends the original PFX bytes and password under the two key names chosen in Processar,
        /// so those names must be set before this is called.
        /// </summary>
        private void SalvarCertificadoHsm(CertificadoDigitalEntity certificado)
        {
            _log.InfoFormat("Salvando certificado no Hsm. " + certificado.NumeroSerie);
            _hsmIntegracao.SalvarCertificado(certificado.CadeiaBytesDoCertificado, certificado.Senha, certificado.ChaveCertificado, certificado.ChaveSenha);
        }
    }
}
