/*
 * Stores and reads digital certificates in certificadodigital.certificado through Dapper calls on
 * the Connection inherited from RepositorioAbstrato. Saving is an upsert keyed by Cnpj, or by
 * NumeroSerie when AmbienteCentral is set, and it reports whether an existing row was matched.
 * Single lookups take the row with the latest DataExpiracao. List searches build their SQL by
 * replacing two placeholders with IN filters that the private helpers assemble from CNPJ and name
 * lists. The tables chaveremover and cadeiascertificadoras hold key pairs and certificate chains
 * separately from the main table.
 */
using Dapper;
using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.MicroServico.Base.Repositorios;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace TORRELIO.CertificadoDigital.MSSqlServer
{
    internal class MSSqlCertificadoRepositorio : RepositorioAbstrato, ICertificadoRepositorio
    {
        /// <summary>
        /// Upsert keyed by Cnpj. On a match it overwrites every column except Id and Cnpj. OUTPUT
        /// $Action emits 'INSERT' or 'UPDATE', which SalvarCertificado reads as a scalar.
        /// </summary>
        private static readonly string SqlSalvarCertificado = @"
            MERGE certificadodigital.certificado AS Target
            USING (SELECT Cnpj = @Cnpj) As Source
            ON (Target.Cnpj = Source.Cnpj)
            WHEN MATCHED THEN
                UPDATE SET 
		            Target.NomeAmigavel = @NomeAmigavel, 
                    Target.Nome = @Nome, 
		            Target.Certificado = @Certificado, 
		            Target.Senha = @Senha, 
		            Target.DataExpiracao = @DataExpiracao, 
		            Target.Alerta7Dias = @Alerta7Dias, 
		            Target.Alerta15Dias = @Alerta15Dias, 
		            Target.Alerta30Dias = @Alerta30Dias, 
		            Target.Alerta45Dias = @Alerta45Dias, 
		            Target.Ativo = @Ativo, 
		            Target.EstadoAtual = @EstadoAtual,
                    Target.ChaveCertificado = @ChaveCertificado,
                    Target.ChaveSenha = @ChaveSenha,
                    Target.DataAlteracao = @DataAlteracao,
                    Target.NumeroSerie = @NumeroSerie
            WHEN NOT MATCHED THEN
                INSERT (Id, NomeAmigavel, Nome, Certificado, Senha, DataExpiracao, Alerta7Dias, Alerta15Dias, Alerta30Dias, Alerta45Dias, Ativo, Cnpj, EstadoAtual, ChaveCertificado, ChaveSenha, DataAlteracao, NumeroSerie) 
	            VALUES (@Id, @NomeAmigavel, @Nome, @Certificado, @Senha, @DataExpiracao, @Alerta7Dias, @Alerta15Dias, @Alerta30Dias, @Alerta45Dias, @Ativo, @Cnpj, @EstadoAtual, @ChaveCertificado, @ChaveSenha, @DataAlteracao, @NumeroSerie) 
            OUTPUT $Action;";

        /// <summary>
        /// Upsert keyed by NumeroSerie. A matched row only has NumeroSerie rewritten with the same
        /// value, so its other data stays as it was. The update still makes $Action report 'UPDATE'
        /// rather than output nothing.
        /// </summary>
        private static readonly string SqlInserirCertificado = @"
            MERGE certificadodigital.certificado AS Target
            USING (SELECT NumeroSerie = @NumeroSerie) As Source
            ON (Target.NumeroSerie = Source.NumeroSerie)
            WHEN MATCHED THEN
                UPDATE SET 
		            Target.NumeroSerie = @NumeroSerie
            WHEN NOT MATCHED THEN
                INSERT (Id, NomeAmigavel, Nome, Certificado, Senha, DataExpiracao, Alerta7Dias, Alerta15Dias, Alerta30Dias, Alerta45Dias, Ativo, Cnpj, EstadoAtual, ChaveCertificado, ChaveSenha, DataAlteracao, NumeroSerie) 
	            VALUES (@Id, @NomeAmigavel, @Nome, @Certificado, @Senha, @DataExpiracao, @Alerta7Dias, @Alerta15Dias, @Alerta30Dias, @Alerta45Dias, @Ativo, @Cnpj, @EstadoAtual, @ChaveCertificado, @ChaveSenha, @DataAlteracao, @NumeroSerie) 
            OUTPUT $Action;";

        /// <summary>
        /// Has no Ativo filter, so inactive rows are included as well.
        /// </summary>
        private static readonly string SqlRetornarTodosCertificados = @"
            SELECT 
                Id,
                Alerta7Dias, 
                Alerta15Dias, 
                Alerta30Dias, 
                Alerta45Dias 
            FROM 
                certificadodigital.certificado";

        private static readonly string SqlAtualizarEstadoAtualCertificado = "UPDATE certificadodigital.certificado SET EstadoAtual = @EstadoAtual WHERE Id = @Id";

        private static readonly string SqlInserirChaveRemover = "INSERT INTO certificadodigital.chaveremover (Id, ChaveCertificado, ChaveSenha) VALUES (@Id, @ChaveCertificado, @ChaveSenha)";

        /// <summary>
        /// Updates every row with the given CnpjRaiz, and OUTPUT INSERTED.id emits one id per
        /// updated row. ExecuteScalar keeps only the first of them.
        /// </summary>
        private static readonly string SqlDesativarCertificado = "UPDATE certificadodigital.certificado SET Ativo = @Ativo OUTPUT INSERTED.id WHERE CnpjRaiz = @CnpjRaiz";

        /// <summary>
        /// When several rows share the Cnpj, the one with the latest DataExpiracao wins.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorCnpjCompleto = @"
            SELECT top 1 Id
                  ,Certificado as CadeiaBytesDoCertificado
                  ,Senha
                  ,Cnpj
                  ,ChaveCertificado
                  ,ChaveSenha
              FROM 
                certificadodigital.certificado
              WHERE  
                Cnpj = @Cnpj
              ORDER BY DataExpiracao desc
        ";

        private static readonly string SqlRetornarCertificadoDigitalPorSerie = @"
            SELECT top 1 Id
                  ,Certificado as CadeiaBytesDoCertificado
                  ,Senha
                  ,Cnpj
                  ,ChaveCertificado
                  ,ChaveSenha
              FROM 
                certificadodigital.certificado
              WHERE  
                NumeroSerie = @NumeroSerie
              ORDER BY DataExpiracao desc
        ";

        private static readonly string SqlRetornarCertificadoDigitalPorCnpjRaiz = @"
            SELECT TOP(1) Id
                  ,Certificado as CadeiaBytesDoCertificado
                  ,Senha
                  ,Cnpj
                  ,ChaveCertificado
                  ,ChaveSenha
              FROM 
                certificadodigital.certificado
              WHERE  
                Cnpj LIKE CONCAT(@Cnpj, '%')
           ORDER BY DataExpiracao desc
        ";

        /// <summary>
        /// Matches on either Nome or NomeAmigavel, and top 1 leaves at most one row for
        /// RetornarCertificadoDigitalPorNome to check.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorNome = @"
        SELECT top 1 Id
            ,Certificado as CadeiaBytesDoCertificado
            ,Senha
            ,Cnpj
            ,NomeAmigavel 
            ,Nome
            ,ChaveCertificado
            ,ChaveSenha
        FROM 
            certificadodigital.certificado
        WHERE  
            Nome = @Nome OR NomeAmigavel = @Nome
        ORDER BY DataExpiracao DESC";

        private static readonly string SqlRetornarCertificadoDigitalPorId = @"
            SELECT Id
                ,Certificado as CadeiaBytesDoCertificado
                ,Senha
                ,Cnpj
                ,NomeAmigavel 
                ,Nome
                ,ChaveCertificado
                ,ChaveSenha
            FROM 
                certificadodigital.certificado
            WHERE  
                Id = @Id";

        /// <summary>
        /// The two placeholders inside SqlBuscarTodosOsCertificados are replaced by text filters
        /// before the query runs.
        /// </summary>
        private const string TagParaTrocarListaCnpjs = "&CNPJS&";
        private const string TagParaTrocarListaNomes = "&NOMES&";

        /// <summary>
        /// The placeholders sit side by side inside one pair of parentheses, so the name filter
        /// begins with OR to join the CNPJ filter. For example, cnpjs [1, 2] and nomes ['A'] give
        /// Ativo = 1 AND (Cnpj in (1, 2) OR Nome in ('A') OR NomeAmigavel in ('A')).
        /// </summary>
        private static readonly string SqlBuscarTodosOsCertificados = @"
            SELECT 
                Id, 
                Cnpj, 
                NomeAmigavel, 
                Nome, 
                DataExpiracao, 
                Alerta7Dias, 
                Alerta15Dias, 
                Alerta30Dias, 
                Alerta45Dias, 
                EstadoAtual,
                ChaveCertificado
            FROM
                certificadodigital.certificado
            WHERE
                Ativo = 1 AND (&CNPJS& &NOMES&)
            ORDER BY DataExpiracao desc";

        /// <summary>
        /// Half-open numeric range on Cnpj. The bounds are built in BuscarTodosOsCertificados(long)
        /// so that every CNPJ sharing the same first eight digits falls inside.
        /// </summary>
        private static readonly string SqlRetornarTodosCertificadoDigitalPorCnpjRaiz = @"
            SELECT 
                ID, 
                CNPJ, 
                NOMEAMIGAVEL, 
                NOME, 
                DATAEXPIRACAO, 
                ALERTA7DIAS, 
                ALERTA15DIAS, 
                ALERTA30DIAS, 
                ALERTA45DIAS, 
                ESTADOATUAL, 
                CHAVECERTIFICADO                
            FROM
                CERTIFICADODIGITAL.CERTIFICADO
              WHERE  
                Cnpj >= @Cnpj AND Cnpj < @CnpjLimite
           ORDER BY DataExpiracao desc
        ";

        private static readonly string SqlBuscarTodosOsCertificadosSemFiltro = @"
            SELECT 
                ID, 
                CNPJ, 
                NOMEAMIGAVEL, 
                NOME, 
                DATAEXPIRACAO, 
                ALERTA7DIAS, 
                ALERTA15DIAS, 
                ALERTA30DIAS, 
                ALERTA45DIAS, 
                ESTADOATUAL, 
                CHAVECERTIFICADO                
            FROM
                CERTIFICADODIGITAL.CERTIFICADO
            WHERE
                ATIVO = 1
            ORDER BY DataExpiracao desc";

        /// <summary>
        /// A Nome and Cnpj pair may hold several chain rows, because each call inserts a new Id.
        /// </summary>
        private static readonly string SqlInserirCadeiasDesatualizadas = @"
            INSERT INTO 
                certificadodigital.cadeiascertificadoras 
            (
                ID, 
                NOME, 
                CNPJ, 
                NOMEAMIGAVEL, 
                CADEIA
            ) 
            VALUES
            (
                @Id, 
                @Nome, 
                @Cnpj, 
                @NomeAmigavel, 
                @Cadeia
            )";

        private static readonly string SqlApagarCadeiasDesatualizadas = @"
          DELETE FROM certificadodigital.cadeiascertificadoras WHERE NOME = @Nome AND CNPJ = @Cnpj";

        private static readonly string SqlBuscarCadeiasDesatualizadas = @"
          SELECT CADEIA FROM certificadodigital.cadeiascertificadoras WHERE NOME = @Nome AND CNPJ = @Cnpj";

        private static readonly string SqlApagarCertificado = @"
          DELETE FROM certificadodigital.certificado WHERE CHAVECERTIFICADO = @ChaveCertificado AND CHAVESENHA = @ChaveSenha";

        /// <summary>
        /// Chooses the MERGE statement in SalvarCertificado: keyed by NumeroSerie when true, by
        /// Cnpj otherwise.
        /// </summary>
        public bool AmbienteCentral { get; set; }

        /// <summary>
        /// The stored connection string is decrypted with Cryptography.DefaultKey before the
        /// SqlConnection is built. The connection is not opened here, and Dapper opens and closes a
        /// closed connection around each call.
        /// </summary>
        public MSSqlCertificadoRepositorio(string connectionString, bool ambienteCentral)
        {
            Connection = new SqlConnection(Cryptography.Decrypt(Cryptography.DefaultKey, connectionString));
            AmbienteCentral = ambienteCentral;
        }

        /// <summary>
        /// Returns true when the MERGE matched an existing row ('UPDATE') and false when it
        /// inserted one. AlertaDeExpiracao must hold entries at all four Indice positions, or the
        /// indexer throws before any SQL runs.
        /// </summary>
        public bool SalvarCertificado(CertificadoDigitalEntity certificado, long cnpj)
        {
            // Only the encrypted password is sent to the database.
            var senha = Cryptography.Encrypt(Cryptography.DefaultKey, certificado.Senha);

            var certificadoBytes = certificado.CadeiaBytesDoCertificado;

            // A certificate referenced by ChaveCertificado is stored as keys only, so the PFX
            // bytes and password columns are written as null.
            if (!string.IsNullOrWhiteSpace(certificado.ChaveCertificado))
            {
                senha = null;
                certificadoBytes = null;
            }

            // Central mode deduplicates by serial number, so several certificates for one Cnpj can
            // coexist. A serial that is already stored keeps its existing data.
            if (AmbienteCentral)
            {
                var resultado = Connection.ExecuteScalar<string>(SqlInserirCertificado, new
                {
                    Id = Guid.NewGuid(),
                    NomeAmigavel = certificado.NomeAmigavel,
                    Nome = certificado.Nome,
                    Certificado = certificadoBytes,
                    Senha = senha,
                    DataExpiracao = certificado.DataExpiracaoCertificado,
                    Alerta7Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice7Dias].Data,
                    Alerta15Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice15Dias].Data,
                    Alerta30Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice30Dias].Data,
                    Alerta45Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice45Dias].Data,
                    Ativo = 1,
                    Cnpj = cnpj,
                    EstadoAtual = certificado.EstadoAtual,
                    ChaveCertificado = certificado.ChaveCertificado,
                    ChaveSenha = certificado.ChaveSenha,
                    DataAlteracao = DateTime.Now,
                    NumeroSerie = certificado.NumeroSerie
                });

                return resultado.Equals("UPDATE", StringComparison.CurrentCultureIgnoreCase);
            }

            // Non-central mode keeps one row per Cnpj, and each save overwrites that row.
            var retorno = Connection.ExecuteScalar<string>(SqlSalvarCertificado, new
            {
                Id = Guid.NewGuid(),
                NomeAmigavel = certificado.NomeAmigavel,
                Nome = certificado.Nome,
                Certificado = certificadoBytes,
                Senha = senha,
                DataExpiracao = certificado.DataExpiracaoCertificado,
                Alerta7Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice7Dias].Data,
                Alerta15Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice15Dias].Data,
                Alerta30Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice30Dias].Data,
                Alerta45Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice45Dias].Data,
                Ativo = 1,
                Cnpj = cnpj,
                EstadoAtual = certificado.EstadoAtual,
                ChaveCertificado = certificado.ChaveCertificado,
                ChaveSenha = certificado.ChaveSenha,
                DataAlteracao = DateTime.Now,
                NumeroSerie = certificado.NumeroSerie
            });

            return retorno.Equals("UPDATE", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Dapper buffers the rows, but the Select runs lazily when the result is enumerated.
        /// CriarEntidade receives the alerts in 45, 30, 15, 7 day order, the reverse of the column
        /// order.
        /// </summary>
        public IEnumerable<CertificadoDigitalExpiracaoEntity> RetornarTodosOsCertificados()
        {
            return Connection.Query<CertificadoDigitalExpiracao>(SqlRetornarTodosCertificados)
                             .Select(elemento => CertificadoDigitalExpiracaoEntity.CriarEntidade(elemento.Id,
                                                                                                 elemento.Alerta45Dias,
                                                                                                 elemento.Alerta30Dias,
                                                                                                 elemento.Alerta15Dias,
                                                                                                 elemento.Alerta7Dias));
        }

        public void AtualizarEstadoAtual(Guid id, int estadoAtual)
        {
            Connection.Execute(SqlAtualizarEstadoAtualCertificado, new
            {
                Id = id,
                EstadoAtual = estadoAtual
            });
        }

        public void InserirChaveRemover(string chaveCertificado, string chaveSenha)
        {
            Connection.Execute(SqlInserirChaveRemover, new
            {
                Id = Guid.NewGuid(),
                ChaveCertificado = chaveCertificado,
                ChaveSenha = chaveSenha
            });
        }

        /// <summary>
        /// Returns the id of the first deactivated row, or Guid.Empty when no row has that
        /// CnpjRaiz.
        /// </summary>
        public Guid DesativarCertificado(int cnpjRaiz)
        {
            var id = Connection.ExecuteScalar<Guid>(SqlDesativarCertificado, new
            {
                Ativo = 0,
                CnpjRaiz = cnpjRaiz
            });

            return id;
        }

        /// <summary>
        /// Returns null when no row has exactly this Cnpj.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorCnpjCompleto(long cnpj)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorCnpjCompleto, new
            {
                Cnpj = cnpj
            });
        }

        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorSerie(string serie)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorSerie, new
            {
                NumeroSerie = serie
            });
        }

        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorCnpjRaiz(long cnpj)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorCnpjRaiz, new
            {
                Cnpj = cnpj
            });
        }

        /// <summary>
        /// Returns null when the query finds nothing. Otherwise the row is returned when its Nome
        /// equals the argument, or else when its NomeAmigavel does. The C# == comparisons are
        /// ordinal and case-sensitive.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorNome(string nome)
        {
            IEnumerable<CertificadoDigitalPfxESenha> certificados = Connection.Query<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorNome, new
            {
                Nome = nome
            });

            if (certificados.Count() < 1)
            {
                return null;
            }

            CertificadoDigitalPfxESenha collection = certificados.ToList().Find(c => c.Nome == nome);

            if (collection != null)
            {
                collection.Senha = collection.Senha;

                return collection;
            }
            
            collection = certificados.ToList().Find(c => c.NomeAmigavel == nome);

            if (collection != null)
            {
                collection.Senha = collection.Senha;
            }

            return collection;
        }

        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorId(Guid id)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorId, new
            {
                Id = id
            });
        }

        /// <summary>
        /// Only the CNPJ filter is used. The names placeholder is emptied, giving for example Ativo
        /// = 1 AND (Cnpj in (1, 2) ).
        /// </summary>
        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(List<long> cnpjs)
        {
            string filtroCnpj = MontarFiltroCnpj(cnpjs);

            string sql = SqlBuscarTodosOsCertificados.Replace(TagParaTrocarListaCnpjs, filtroCnpj).Replace(TagParaTrocarListaNomes, string.Empty);

            var result = Connection.Query<CertificadoDigitalPesquisado>(sql);

            return result;
        }

        /// <summary>
        /// Derives the eight-digit CNPJ root and queries the range it spans. For example,
        /// 12345678000190 gives root 12345678, with bounds 12345678000000 inclusive and
        /// 12345679000000 exclusive. A 13-digit value such as 1234567000190 is padded to
        /// "01234567000190", giving root 1234567.
        /// </summary>
        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(long cnpj)
        {
             long cnpjRaiz = Convert.ToInt64(cnpj.ToString().PadLeft(14, '0').Substring(0, 8));

            return Connection.Query<CertificadoDigitalPesquisado>(SqlRetornarTodosCertificadoDigitalPorCnpjRaiz, new
            {
                Cnpj = cnpjRaiz * 1000000L,
                CnpjLimite = (cnpjRaiz + 1) * 1000000L
            });
        }

        /// <summary>
        /// Combines both filters inside the parentheses of the template. Either list may be null or
        /// empty, and its filter is then an empty string.
        /// </summary>
        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(List<long> cnpjs, List<string> nomes)
        {
            string filtroCnpj = MontarFiltroCnpj(cnpjs);

            string filtroNomes = MontarFiltroNomes(nomes);           

            // Without a CNPJ filter the name filter would begin with a dangling OR, so its leading
            // "OR " is dropped. This depends on the exact text that
            // EncapsularListaDeNomesEmComandoSql writes, and the " OR NomeAmigavel in" part stays.
            if (string.IsNullOrEmpty(filtroCnpj))
            {
                filtroNomes = filtroNomes.Replace("OR Nome in", "Nome in");
            }

            string sql = SqlBuscarTodosOsCertificados.Replace(TagParaTrocarListaCnpjs, filtroCnpj).Replace(TagParaTrocarListaNomes, filtroNomes);

            Connection.Query<CertificadoDigitalPesquisado>(sql);

            return Connection.Query<CertificadoDigitalPesquisado>(sql);
        }

        private string MontarFiltroNomes(List<string> nomes)
        {
            if (ListaNomesContemElementos(nomes))
            {
                return GerarComandoSqlFiltroNomes(nomes);
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the same quoted list twice, once for Nome and once for NomeAmigavel. For example,
        /// nomes ["A", "B'C"] gives OR Nome in ('A', 'B''C') OR NomeAmigavel in ('A', 'B''C').
        /// </summary>
        private string GerarComandoSqlFiltroNomes(List<string> nomes)
        {
            StringBuilder builder = new StringBuilder();

            StringBuilder builderAmigavel = new StringBuilder();

            ConcatenarListaNomes(nomes, builder);

            ConcatenarListaNomes(nomes, builderAmigavel);

            EncapsularListaDeNomesEmComandoSql(builder);

            EncapsularListaDeNomesAmigaveisEmComandoSql(builderAmigavel);

            return builder.ToString() + builderAmigavel.ToString();
        }

        private void EncapsularListaDeNomesAmigaveisEmComandoSql(StringBuilder builderAmigavel)
        {
            // The leading space separates this clause from the closing parenthesis of the Nome
            // clause when the two strings are concatenated.
            builderAmigavel.
                            Insert(0, " OR NomeAmigavel in (").
                            Append(")");
        }

        private void EncapsularListaDeNomesEmComandoSql(StringBuilder builder)
        {
            // This exact prefix is matched by the Replace call in
            // BuscarTodosOsCertificados(List<long>, List<string>), so changing it changes that
            // behaviour.
            builder.
                    Insert(0, "OR Nome in (").
                    Append(")");
        }

        private void ConcatenarListaNomes(List<string> nomes, StringBuilder builder)
        {
            nomes.ForEach(nome =>
            {
                // The separator depends on the builder's length, so the builder must be empty on
                // entry, or a comma would precede the first name.
                if (builder.Length > 0) builder.Append(", ");

                // Each name becomes a T-SQL string literal: embedded quotes are doubled and null
                // becomes ''.
                builder.Append("'" + (nome ?? string.Empty).Replace("'", "''") + "'");
            });
        }

        private bool ListaNomesContemElementos(List<string> nomes)
        {
            return nomes != null && nomes.Any();
        }

        private bool ListaCnpjsContemElementos(List<long> cnpjs)
        {
            return cnpjs != null && cnpjs.Any();
        }

        /// <summary>
        /// Returns an empty string for a null or empty list, which leaves the placeholder blank.
        /// </summary>
        private string MontarFiltroCnpj(List<long> cnpjs)
        {
            if (ListaCnpjsContemElementos(cnpjs))
            {
                return GerarComandoSqlFiltroCnpjs(cnpjs);
            }

            return string.Empty;
        }

        private string GerarComandoSqlFiltroCnpjs(List<long> cnpjs)
        {
            StringBuilder builder = new StringBuilder();

            ConcatenarListaCnpjs(cnpjs, builder);

            EncapsularListaDeCNPJEmComandoSql(builder);

            return builder.ToString();
        }

        private void EncapsularListaDeCNPJEmComandoSql(StringBuilder builder)
        {
            builder.
                    Insert(0, "Cnpj in (").
                    Append(")");
        }

        /// <summary>
        /// Values are written as plain integers without quotes, so leading zeros are not kept. For
        /// example, [1, 23] gives "1, 23", wrapped later as Cnpj in (1, 23).
        /// </summary>
        private void ConcatenarListaCnpjs(List<long> cnpjs, StringBuilder builder)
        {
            cnpjs.ForEach(cnpj =>
            {
                if (builder.Length > 0) builder.Append(", ");

                builder.Append(cnpj);
            });
        }

        /// <summary>
        /// Returns every active certificate with no CNPJ or name filter, ordered by latest expiry
        /// first.
        /// </summary>
        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados()
        {
            return Connection.Query<CertificadoDigitalPesquisado>(SqlBuscarTodosOsCertificadosSemFiltro);
        }

        /// <summary>
        /// Always adds a new row and returns true once the call completes. A failed insert surfaces
        /// as an exception rather than false.
        /// </summary>
        public bool SalvarCadeiasCertificadoras(byte[] certificado, long cnpj, string nome, string nomeAmigavel)
        {
            var result = Connection.ExecuteScalar<string>(SqlInserirCadeiasDesatualizadas, new
            {
                Id = Guid.NewGuid(),
                Nome = nome,
                Cnpj = cnpj,
                NomeAmigavel = nomeAmigavel,
                Cadeia = certificado
            });

            return true;
        }

        /// <summary>
        /// Removes every chain for the pair. Because SalvarCadeiasCertificadoras only adds rows,
        /// replacing a pair's chains takes this delete followed by new inserts.
        /// </summary>
        public void ApagarCadeiasDesatualizadas(long cnpj, string nome)
        {
            var result = Connection.ExecuteScalar<string>(SqlApagarCadeiasDesatualizadas, new
            {
                Nome = nome,
                Cnpj = cnpj
            });
        }

        /// <summary>
        /// Returns an empty list when the pair has no stored chains.
        /// </summary>
        public List<byte[]> BuscarCadeiasCertificadoras(long cnpj, string nome)
        {
            var cadeias = Connection.Query<byte[]>(SqlBuscarCadeiasDesatualizadas, new
            {
                Nome = nome,
                Cnpj = cnpj
            });

            return cadeias.ToList();
        }

        /// <summary>
        /// Any exception from Open propagates to the caller after the finally block has closed the
        /// connection.
        /// </summary>
        public void TestarConexao()
        {
            try
            {
                Connection.Open();
            }
            finally
            {
                Connection.Close();
            }
        }

        /// <summary>
        /// Deletes only rows whose ChaveCertificado and ChaveSenha both match.
        /// </summary>
        public void RemoverCertificado(string chaveCertificado, string chaveSenha)
        {
            Connection.Execute(SqlApagarCertificado, new { ChaveCertificado = chaveCertificado, ChaveSenha = chaveSenha });
        }
    }
}
