/*
 * Stores and reads the time at which the expiry check last ran.
 */
using TORRELIO.MicroServico.Base.Repositorios;
using System;

namespace TORRELIO.CertificadoDigital.Negocio.Repositorios
{
    public interface IControleExecucaoRepositorio : IRepositorio
    {
        DateTime RetornarUltimaExecucaoVerificacaoDeExpiracao();
        void AtualizarUltimaExecucaoVerificacaoDeExpiracao(DateTime horaExecucao);
    }
}
