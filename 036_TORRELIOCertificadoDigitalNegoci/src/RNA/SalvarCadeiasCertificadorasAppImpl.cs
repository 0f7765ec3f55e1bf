/*
 * Stores the issuer certificates of a PFX as separate rows tied to a CNPJ and name. PegarCadeias
 * opens the PFX with its password and builds its X509 chain with revocation checking off. It then
 * exports each chain element whose subject differs from the leaf's subject. Processar calls it
 * first. For an update, Processar deletes the old rows, then saves each exported element and
 * echoes the CNPJ and names back.
 */
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.CertificadoDigital.Negocio.X509;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.MicroServico.Base.Negocio;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    internal class SalvarCadeiasCertificadorasAppImpl : ISalvarCadeiasCertificadorasApp
    {
        private readonly ICertificadoRepositorio _repositorio;
        private readonly IX509 _x509service;
        private readonly INDDLog _log;

        public SalvarCadeiasCertificadorasAppImpl(ICertificadoRepositorio repositorio, IX509 x509, IGestorLog log)
        {
            _repositorio = repositorio;
            _x509service = x509;
            _log = log.GetLogger("SalvarCertificado");
        }

        /// <summary>
        /// Resposta starts as Sucesso with Atualizacao false, and neither field changes afterwards;
        /// requisicao.Atualizacao only controls the delete and is not copied into the response. A
        /// bad PFX or password throws from PegarCadeias before anything is deleted. Every exception
        /// is logged and rethrown.
        /// </summary>
        public SalvarCadeiasCertificadorasResposta Processar(SalvarCadeiasCertificadorasRequisicao requisicao)
        {
            var resposta = new SalvarCadeiasCertificadorasResposta
            {
                Atualizacao = false,
                Estado = EstadoSalvamentoEnum.Sucesso
            };

            try
            {
                _log.InfoFormat("Salvando CadeiasCertificadoras.");

                var cadeias = PegarCadeias(requisicao.DadosDoPfx, requisicao.Senha);

                // On an update the old chain rows for this CNPJ and name are deleted once the new
                // PFX has been read, so they are not kept alongside the new ones.
                if (requisicao.Atualizacao)
                {
                    _repositorio.ApagarCadeiasDesatualizadas(requisicao.Cnpj, requisicao.Nome);
                }

                // Elements are saved one call each, in chain order, which puts the leaf's direct
                // issuer first and the root last; the bool each call returns is not used.
                foreach (var cadeia in cadeias)
                {
                    _repositorio.SalvarCadeiasCertificadoras(cadeia, requisicao.Cnpj, requisicao.Nome, requisicao.NomeAmigavel);
                }

                resposta.Cnpj = requisicao.Cnpj;
                resposta.Nome = requisicao.Nome;
                resposta.NomeAmigavel = requisicao.NomeAmigavel;

                return resposta;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao salvar CadeiasCertificadoras. Erro: {0}. Local: {1}", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// The flags make the private key exportable and persist it in the machine key store.
        /// Opening throws a cryptographic exception when the password is wrong or the bytes are not
        /// a PKCS#12 file.
        /// </summary>
        private static List<byte[]> PegarCadeias(byte[] certificate, string pass)
        {
            X509Certificate2 x509 = new X509Certificate2(certificate, pass, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);

            X509Chain ch = new X509Chain
            {
                ChainPolicy = { RevocationMode = X509RevocationMode.NoCheck }
            };

            // Build's bool result is not checked, so an untrusted or incomplete chain still fills
            // ChainElements with whatever was found, starting at the leaf and moving toward the
            // root.
            ch.Build(x509);

            var cadeiasRetornar = new List<byte[]>();

            X509ChainElementEnumerator enumerator = ch.ChainElements.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var serial = enumerator.Current;

                // Comparing subject names drops the leaf itself. For example, a chain of leaf,
                // intermediate and root gives two byte arrays, while a self-signed leaf gives an
                // empty list. An issuer whose subject name equals the leaf's is dropped as well.
                if (serial.Certificate.SubjectName.Name != x509.SubjectName.Name)
                {
                    var arquivo = serial.Certificate.Export(X509ContentType.Cert, pass);
                    cadeiasRetornar.Add(arquivo);
                }
            }

            return cadeiasRetornar;
        }
    }
}
