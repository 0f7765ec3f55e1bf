/*
 * Stores a client-supplied certificate in the database and makes it the one linked to a company
 * CNPJ. Handle first builds the certificate: it decrypts the AES-encrypted password and PFX bytes,
 * parses them and re-encrypts the bytes. If a row with the same serial number exists, the new
 * certificate adopts that row's Id and key names. SalvarCertificadoBanco then updates or inserts
 * the row, writes the company link pointing to it, and asks the repository to deactivate the
 * CNPJ's other certificates. Repository failures are returned as BadRequest BusinessExceptions,
 * and exceptions are caught in Handle and returned the same way.
 */
using AutoMapper;
using MediatR;
using TORRELIO.Certificado.Base.Configuracoes;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.Space.Base.Database.Repositorio;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Domain.TiposDados;
using TORRELIO.Space.Base.Logs;

namespace TORRELIO.Certificado.Application.Features.SalvarCertificado
{
    public class SalvarCertificadoHandler : IRequestHandler<SalvarCertificadoCommand, Result<Exception, Dto.SalvarCertificado.SalvarCertificadoDto>>
    {
        private readonly ISpaceLog _logger;
        private readonly ICertificadoRepository _repositorio;
        private readonly ICertificadoEmpresaRepository _repositorioCertificadoEmpresa;
        private readonly IMediator _mediator;
        private readonly ConfiguracoesHsm _configuracaoHsm;
        private readonly ICriptografiaAES _criptografiaAES;

        public SalvarCertificadoHandler(ISpaceLog logger, ICertificadoRepository repositorio, ICertificadoEmpresaRepository repositorioCertificadoEmpresa, IMediator mediator, ConfiguracoesHsm configuracaoHsm, ICriptografiaAES criptografiaAES)
        {
            _logger = logger;
            _repositorio = repositorio;
            _repositorioCertificadoEmpresa = repositorioCertificadoEmpresa;
            _mediator = mediator;
            _configuracaoHsm = configuracaoHsm;
            _criptografiaAES = criptografiaAES;
        }

        /// <summary>
        /// ConstruirCertificado returns no Result, so its errors arrive as exceptions and are
        /// caught below. SalvarCertificadoBanco reports its failures through the Result it returns.
        /// </summary>
        public async Task<Result<Exception, Dto.SalvarCertificado.SalvarCertificadoDto>> Handle(SalvarCertificadoCommand request, CancellationToken cancellationToken)
        {
            try
            {
                _logger?.Informacao($"Salvando certificado no banco");

                var certificado = await ConstruirCertificado(request);

                var result = await SalvarCertificadoBanco(certificado, request.CnpjEmpresa);

                if (result.IsFailure)
                    return result.Failure;

                var dto = MontarRetorno();

                _logger?.Informacao($"Certificado salvo com sucesso");
                return dto;
            }
            catch (Exception ex)
            {
                _logger?.Erro($"Ocorreu um erro ao salvar o certificado: {ex.Message} - {ex.StackTrace}");
                return new BusinessException(TORRELIO.Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, $"Ocorreu um erro ao salvar o certificado - {ex.Message}");
            }

        }

        private async Task<CertificadoVo> ConstruirCertificado(SalvarCertificadoCommand request)
        {
            _logger?.Informacao("Construindo certificado");

            // The password and the certificate bytes both arrive AES-encrypted. Their plain forms
            // are needed to build the certificate from the PFX.
            var senha = _criptografiaAES.DecryptString(request.Senha);
            var bytesCertificado = _criptografiaAES.DecryptBytes(request.Certificado);

            // ComSenha receives both the encrypted password from the request and its decrypted
            // form.
            var certificado = (CertificadoVo)CertificadoVo.Criar()
                                                          .ComPfx(bytesCertificado)
                                                          .ComSenha(request.Senha, senha)
                                                          .ConstruirCertificado();

            // The parsed bytes are encrypted again here, so the value persisted in
            // SalvarCertificadoBanco is the encrypted form.
            certificado.Certificado = _criptografiaAES.EncryptBytes(certificado.Certificado);

            _logger?.Depurar($"Verificando se o certificado com numero de serie {certificado.NumeroSerie} já existe no banco");
            // The serial number is the key used to detect a repeat upload of the same certificate.
            var certificadoBanco = await _repositorio.BuscarAsync(x => x.NumeroSerie == certificado.NumeroSerie);

            // For a known serial number, the new object takes over the stored Id and key names.
            // This makes SalvarCertificadoBanco update that row instead of inserting a second one.
            if (CertificadoExistente(certificadoBanco.Success))
            {
                certificado.Id = certificadoBanco.Success.Id;
                certificado.ChaveCertificado = certificadoBanco.Success.ChaveCertificado;
                certificado.ChaveSenha = certificadoBanco.Success.ChaveSenha;
            }

            return certificado;
        }

        private async Task<Result<Exception, CertificadoVo>> SalvarCertificadoBanco(CertificadoVo certificado, string cnpjEmpresa)
        {
            // The Id copied in ConstruirCertificado decides the branch: an Id of Guid.Empty means
            // insert, any other Id means update.
            if (CertificadoExistente(certificado))
            {
                var result = await _repositorio.AtualizarAsync(certificado);

                if (result.IsFailure)
                    return (Exception)new BusinessException(TORRELIO.Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, $"Ocorreu um erro ao atualizar o certificado para o Cnpj {certificado.CnpjStr} no banco de dados: {result.Failure}");
            }
            else
            {
                var resultSaveCrt = await _repositorio.AdicionarAsync(certificado);

                if (resultSaveCrt.IsFailure)
                    return (Exception)new BusinessException(TORRELIO.Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, $"Ocorreu um erro ao salvar o certificado para o Cnpj {certificado.CnpjStr} no banco de dados: {resultSaveCrt.Failure}");

                // Takes the returned entity so that certificado.Id holds what the repository
                // assigned. The link and the deactivation below both use that Id.
                certificado = resultSaveCrt.Success;
            }

            // The CNPJ string is split into base, ordem and DV parts, which are the three fields
            // the link lookup and the deactivation filter on.
            var cnpj = new Cnpj(cnpjEmpresa);

            var vinculoBanco = await _repositorioCertificadoEmpresa.BuscarAsync(x => x.CnpjEmpresaBase == cnpj.Base &&
                                                                                     x.CnpjEmpresaOrdem == cnpj.Ordem &&
                                                                                     x.CnpjEmpresaDV == cnpj.DV);

            if (vinculoBanco.IsFailure)
                return (Exception)new BusinessException(TORRELIO.Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, $"Ocorreu um erro ao tentar buscar o vinculo existente do cnpj da empresa com o Cnpj {cnpjEmpresa} no banco de dados: {vinculoBanco.Failure}");

            _logger?.Depurar($"Realizando vinculo do certificado com a empresa de Cnpj {cnpjEmpresa}");

            // Reuses the existing link's Id when there is one and 0 otherwise. In both cases, the
            // link written points at the certificate just saved.
            var certificadoVo = vinculoBanco.Success;
            var certificadoEmpresa = new CertificadoEmpresaVo
            {
                Id = certificadoVo?.Id ?? 0,
                CnpjEmpresaStr = cnpjEmpresa,
                IdCertificado = certificado.Id
            };

            var vinculoResult = await _repositorioCertificadoEmpresa.AtualizarAsync(certificadoEmpresa);

            if (vinculoResult.IsFailure)
                return (Exception)new BusinessException(TORRELIO.Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, $"Ocorreu um erro ao vincular o certificado com a empresa de Cnpj {cnpjEmpresa} no banco de dados: {vinculoResult.Failure}");

            _logger?.Depurar($"Vinculo do certificado com a empresa de Cnpj {cnpjEmpresa} finalizado com sucesso");

            _logger?.Depurar($"Desativando outros certificados que não sejam o de id {certificado.Id}");
            // Runs only after the link is written. The saved certificate's Id is passed so that it
            // is excluded from the deactivation.
            var desativacaoResult = await _repositorio.DesativarOutrosCertificadosAsync(certificado.Id, cnpj.Base, cnpj.Ordem, cnpj.DV);

            if (desativacaoResult.IsFailure)
                return (Exception)new BusinessException(TORRELIO.Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, $"Ocorreu um erro ao desativar os outros certificados: {desativacaoResult.Failure}");

            _logger?.Depurar($"Outros certificados desativados com sucesso");

            return certificado;
        }

        private static Dto.SalvarCertificado.SalvarCertificadoDto MontarRetorno()
        {
            return new Dto.SalvarCertificado.SalvarCertificadoDto
            {
                Sucesso = true
            };
        }

        /// <summary>
        /// A certificate counts as existing only when it is non-null and its Guid Id is not empty.
        /// For example, a freshly parsed certificate still has Guid.Empty, so it is treated as new.
        /// </summary>
        private static bool CertificadoExistente(CertificadoVo certificadoBanco)
        {
            return certificadoBanco != null && certificadoBanco.Id != Guid.Empty;
        }
    }
}
