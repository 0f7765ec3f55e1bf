/*
 * Stores and reads digital certificates in Oracle through Dapper calls on the inherited
 * Connection, which the constructor builds from a connection string it first decrypts. The
 * single-certificate lookups (by CNPJ, CNPJ root, serial number, Id or name) return the stored
 * bytes and password columns. The search methods return summaries of active rows, reading the Id
 * as text and parsing it into a Guid. The list search pastes literal SQL fragments into
 * placeholder tags rather than binding parameters. Saving runs an UPDATE keyed by CNPJ and inserts
 * only when no row changed; a separate table holds certificate chains per name and CNPJ.
 */
using Dapper;
using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.MicroServico.Base.Repositorios;
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Linq;
using System.Text;

namespace TORRELIO.CertificadoDigital.Oracle
{
    public class OracleCertificadoRepositorio : RepositorioAbstrato,ICertificadoRepositorio
    {
        /// <summary>
        /// Both tags are replaced in SqlBuscarTodosOsCertificados by the list overload of
        /// BuscarTodosOsCertificados. The CNPJ fragment comes first, so it carries no leading OR,
        /// while each name fragment starts with one.
        /// </summary>
        private const string TagParaTrocarListaCnpjs = "&CNPJS&";
        private const string TagParaTrocarListaNomes = "&NOMES&";
        /// <summary>
        /// The parentheses must end up holding at least one fragment, otherwise the WHERE clause is
        /// left as "ATIVO = 1 AND ( )". This is why the caller returns early when both lists are
        /// empty.
        /// </summary>
        private readonly static string SqlBuscarTodosOsCertificados = @"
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
                CHAVECERTIFICADO
            FROM
                CERTIFICADO
            WHERE
                ATIVO = 1 AND (&CNPJS& &NOMES&)";

        /// <summary>
        /// Range match on the CNPJ root. Rows come ordered by CNPJ, then by newest DataAlteracao
        /// first.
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
                Cnpj >= :Cnpj AND Cnpj < :CnpjLimite
           ORDER BY Cnpj ASC, DataAlteracao desc
        ";

        /// <summary>
        /// The aliases rename ID and CERTIFICADO so that Dapper's name-based mapping fills the
        /// result type. There is no ORDER BY, so when several rows share a CNPJ, the row returned
        /// by QueryFirstOrDefault is whichever the database yields first.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorCnpj = @"
            SELECT ID AS IDSTRING
                  ,CERTIFICADO AS CADEIABYTESDOCERTIFICADO
                  ,SENHA
                  ,CNPJ
                  ,CHAVECERTIFICADO
                  ,CHAVESENHA
              FROM 
                CERTIFICADO
              WHERE  
                CNPJ = :CNPJ
        ";

        /// <summary>
        /// Matches the NUMEROSERIE value that SalvarCertificado writes on both update and insert.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorSerie = @"
            SELECT ID AS IDSTRING
                  ,CERTIFICADO AS CADEIABYTESDOCERTIFICADO
                  ,SENHA
                  ,CNPJ
                  ,CHAVECERTIFICADO
                  ,CHAVESENHA
              FROM 
                CERTIFICADO
              WHERE  
                NUMEROSERIE = :NUMEROSERIE
        ";


            
        /// <summary>
        /// The CNPJ is compared as a text prefix, not as a fixed 8-digit root, and the inner
        /// row_number keeps only the lowest CNPJ among the matches. For example, :CNPJ 1122 matches
        /// both 11222333000181 and 11229999000100, and LINHA = 1 picks 11222333000181.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorCnpjRaiz = @"
            SELECT ID AS IDSTRING
                  ,CADEIABYTESDOCERTIFICADO
                  ,SENHA
                  ,CNPJ
                  ,CHAVECERTIFICADO
                  ,CHAVESENHA
              FROM (
                    SELECT row_number() OVER (ORDER BY CNPJ ASC) LINHA
                          ,ID
                          ,CERTIFICADO AS CADEIABYTESDOCERTIFICADO
                          ,SENHA
                          ,CNPJ
                          ,CHAVECERTIFICADO
                          ,CHAVESENHA
                      FROM CERTIFICADO
                     WHERE CNPJ LIKE CONCAT(:CNPJ, '%')
                   )
             WHERE LINHA = 1
        ";

        /// <summary>
        /// ID is stored as text, so the caller passes Guid.ToString(), the same form
        /// SalvarCertificado uses when it creates Ids.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorId = @"
            SELECT ID AS IDSTRING
                  ,CERTIFICADO AS CADEIABYTESDOCERTIFICADO
                  ,SENHA
                  ,CNPJ
                  ,NOMEAMIGAVEL 
                  ,NOME
                  ,CHAVECERTIFICADO
                  ,CHAVESENHA
              FROM 
                CERTIFICADO
              WHERE  
                ID = :ID
        ";

        /// <summary>
        /// One bound value is compared with both NOME and NOMEAMIGAVEL, so several rows can come
        /// back. RetornarCertificadoDigitalPorNome then chooses among them in memory.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorNome = @"
            SELECT ID AS IDSTRING
                  ,CERTIFICADO AS CADEIABYTESDOCERTIFICADO
                  ,SENHA
                  ,CNPJ
                  ,NOMEAMIGAVEL 
                  ,NOME
                  ,CHAVECERTIFICADO
                  ,CHAVESENHA
              FROM 
                CERTIFICADO
              WHERE  
                NOME = :NOME OR NOMEAMIGAVEL = :NOME
        ";

        /// <summary>
        /// Used only when the UPDATE changed no row; the caller supplies a new Guid string as ID.
        /// </summary>
        private static readonly string SqlSalvarCertificado = @"
                INSERT into CERTIFICADO (ID, NOMEAMIGAVEL, NOME, CERTIFICADO, SENHA, DATAEXPIRACAO, ALERTA7DIAS, ALERTA15DIAS, ALERTA30DIAS, ALERTA45DIAS, ATIVO, CNPJ, CHAVECERTIFICADO, CHAVESENHA, NUMEROSERIE) 
	            VALUES (:ID, :NOMEAMIGAVEL, :NOME, :CERTIFICADO, :SENHA, :DATAEXPIRACAO, :ALERTA7DIAS, :ALERTA15DIAS, :ALERTA30DIAS, :ALERTA45DIAS, :ATIVO, :CNPJ, :CHAVECERTIFICADO, :CHAVESENHA, :NUMEROSERIE)
        ";

        /// <summary>
        /// Keyed by CNPJ alone, so every row with that CNPJ is overwritten. The returned row count
        /// is what tells SalvarCertificado whether to insert instead.
        /// </summary>
        private static readonly string SqlAtualizarCertificado = @"
                UPDATE CERTIFICADO SET 
		            NOMEAMIGAVEL = :NOMEAMIGAVEL, 
                    NOME = :NOME, 
		            CERTIFICADO = :CERTIFICADO, 
		            SENHA = :SENHA, 
		            DATAEXPIRACAO = :DATAEXPIRACAO, 
		            ALERTA7DIAS = :ALERTA7DIAS, 
		            ALERTA15DIAS = :ALERTA15DIAS, 
		            ALERTA30DIAS = :ALERTA30DIAS, 
		            ALERTA45DIAS = :ALERTA45DIAS, 
		            ATIVO = :ATIVO,
                    CHAVECERTIFICADO = :CHAVECERTIFICADO,
                    CHAVESENHA = :CHAVESENHA,
                    NUMEROSERIE = :NUMEROSERIE
                WHERE CNPJ = :CNPJ               
        ";

        /// <summary>
        /// The same columns as SqlBuscarTodosOsCertificados with only the ATIVO filter, which is
        /// why this query needs no tag replacement.
        /// </summary>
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
                CHAVECERTIFICADO
            FROM
                CERTIFICADO
            WHERE
                ATIVO = 1";

        /// <summary>
        /// Each call adds a new row with a new Id, so several chains can accumulate for the same
        /// NOME and CNPJ.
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
                :ID, 
                :NOME,
                :CNPJ,
                :NOMEAMIGAVEL,
                :CADEIA
            )";

        /// <summary>
        /// Deletes every chain stored for the pair, not just one.
        /// </summary>
        private static readonly string SqlApagarCadeiasDesatualizadas = "DELETE FROM certificadodigital.cadeiascertificadoras WHERE NOME = :NOME AND CNPJ = :CNPJ";
        /// <summary>
        /// Returns only the CADEIA blobs, with no ORDER BY.
        /// </summary>
        private static readonly string SqlBuscarCadeiasDesatualizadas = @"
          SELECT CADEIA FROM certificadodigital.cadeiascertificadoras WHERE NOME = :NOME AND CNPJ = :CNPJ";

        /// <summary>
        /// The connection string arrives encrypted and is decrypted before the OracleConnection is
        /// built. The connection is stored in the inherited Connection, which every query in this
        /// class uses.
        /// </summary>
        [Obsolete]
        public OracleCertificadoRepositorio(string connectionString)
        {
            Connection = new OracleConnection(Cryptography.Decrypt(Cryptography.DefaultKey, connectionString));
        }

        /// <summary>
        /// Builds a filter from whichever lists have elements, fills the template tags, and maps
        /// each row through ParaCertificadoPesquisado. A null list is treated the same as an empty
        /// one.
        /// </summary>
        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(List<long> cnpjs, List<string> nomes)
        {
            var comandoSqlCnpjs = MontarFiltroCnpj(cnpjs);
            var comandoSqlNomes = MontarFiltroNomes(nomes);
            if (string.IsNullOrEmpty(comandoSqlCnpjs))
            {
                // With no CNPJ fragment the name fragment would open with "( OR Nome", so its
                // first OR is dropped. "OR NomeAmigavel" does not contain "OR Nome " followed by a
                // space, so that OR stays.
                comandoSqlNomes = comandoSqlNomes.Replace("OR Nome ", "Nome ");
            }
            // Both lists empty match nothing, so no query is run.
            if (string.IsNullOrEmpty(comandoSqlCnpjs) && string.IsNullOrEmpty(comandoSqlNomes))
            {
                return new List<CertificadoDigitalPesquisado>();
            }
            // Example: cnpjs [11222333000181] and nomes ["X"] give "(Cnpj in (11222333000181) OR
            // Nome in ('X')OR NomeAmigavel in ('X'))". With only nomes ["X"], the result is "(
            // Nome in ('X')OR NomeAmigavel in ('X'))".
            var comandSqlCompleto = SqlBuscarTodosOsCertificados.Replace(TagParaTrocarListaCnpjs, comandoSqlCnpjs).Replace(TagParaTrocarListaNomes, comandoSqlNomes);
            // ToList runs the mapping before returning, so a stored Id that is not a valid Guid
            // throws here and not in the caller.
            var retorno = Connection.Query<CertificadoDigitalPesquisadoOracle>(comandSqlCompleto).Select(ParaCertificadoPesquisado);
            return retorno.ToList();
        }

        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(long cnpj)
        {
            // Takes the first 8 of the 14 zero-padded digits as the root. For example,
            // 191000000000 pads to 00000191000000, giving 00000191, which is 191. It is matched as
            // a numeric range, so a root that lost its leading zeros matches only its own CNPJs.
            long cnpjRaiz = Convert.ToInt64((cnpj).ToString().PadLeft(14, '0').Substring(0, 8));
            // The root times 1,000,000 gives the range of all 14-digit CNPJs sharing those 8
            // leading digits. For example, 11222333000181 gives root 11222333 and the range from
            // 11222333000000 up to, but excluding, 11222334000000.
            return Connection.Query<CertificadoDigitalPesquisadoOracle>(SqlRetornarTodosCertificadoDigitalPorCnpjRaiz, new { Cnpj = cnpjRaiz * 1000000L, CnpjLimite = (cnpjRaiz + 1) * 1000000L }).Select(ParaCertificadoPesquisado).ToList();
        }

        /// <summary>
        /// A row read with its text Id, as a searched certificate with the Id parsed back to a Guid.
        /// </summary>
        private static CertificadoDigitalPesquisado ParaCertificadoPesquisado(CertificadoDigitalPesquisadoOracle db)
        {
            // Guid.Parse throws FormatException when the text Id is not a Guid. All other fields
            // are copied unchanged.
            return new CertificadoDigitalPesquisado
            {
                Id = Guid.Parse(db.Id),
                Alerta15Dias = db.Alerta15Dias,
                Alerta30Dias = db.Alerta30Dias,
                Alerta45Dias = db.Alerta45Dias,
                Alerta7Dias = db.Alerta7Dias,
                Cnpj = db.Cnpj,
                DataExpiracao = db.DataExpiracao,
                Nome = db.Nome,
                ChaveCertificado = db.ChaveCertificado,
                NomeAmigavel = db.NomeAmigavel
            };
        }

        /// <summary>
        /// Returning an empty string makes the &amp;NOMES&amp; tag vanish from the template.
        /// </summary>
        private string MontarFiltroNomes(List<string> nomes)
        {
            if (ListaNomesContemElementos(nomes))
            {
                return GerarComandoSqlFiltroNomes(nomes);
            }
            return string.Empty;
        }

        /// <summary>
        /// The same list is written twice, once per column. For example, ["A", "B"] becomes "OR
        /// Nome in ('A', 'B')OR NomeAmigavel in ('A', 'B')", with the two parts joined and no space
        /// between them.
        /// </summary>
        private string GerarComandoSqlFiltroNomes(List<string> nomes)
        {
            var builder = new StringBuilder();
            var builderAmigavel = new StringBuilder();
            ConcatenarListaNomes(nomes, builder);
            ConcatenarListaNomes(nomes, builderAmigavel);
            EncapsularListaDeNomesEmComandoSql(builder);
            EncapsularListaDeNomesAmigaveisEmComandoSql(builderAmigavel);
            return builder.ToString() + builderAmigavel.ToString();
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
        /// Returning an empty string makes the &amp;CNPJS&amp; tag vanish, which also signals the
        /// caller to drop the leading OR from the name fragment.
        /// </summary>
        private string MontarFiltroCnpj(List<long> cnpjs)
        {
            if (ListaCnpjsContemElementos(cnpjs))
            {
                return GerarComandoSqlFiltroCnpjs(cnpjs);
            }
            return string.Empty;
        }

        private void EncapsularListaDeNomesAmigaveisEmComandoSql(StringBuilder builderAmigavel)
        {
            builderAmigavel.Insert(0, "OR NomeAmigavel in (").Append(")");
        }

        private void EncapsularListaDeNomesEmComandoSql(StringBuilder builder)
        {
            builder.Insert(0, "OR Nome in (").Append(")");
        }

        /// <summary>
        /// The comma check relies on the builder starting empty, so this must run before the
        /// wrapping text is inserted. Single quotes are doubled and null becomes an empty literal,
        /// so "O'Neil" is written as 'O''Neil'.
        /// </summary>
        private void ConcatenarListaNomes(List<string> nomes, StringBuilder builder)
        {
            nomes.ForEach(nome =>
            {
                if (builder.Length > 0)
                {
                    builder.Append(", " );
                }
                builder.Append("'" + (nome ?? string.Empty).Replace("'", "''") + "'");
            });
        }

        /// <summary>
        /// For example, [1, 2] becomes "Cnpj in (1, 2)". An empty list never reaches here because
        /// MontarFiltroCnpj checks first, and "Cnpj in ()" would not be valid SQL.
        /// </summary>
        private string GerarComandoSqlFiltroCnpjs(List<long> cnpjs)
        {
            var builder = new StringBuilder();
            ConcatenarListaCnpjs(cnpjs, builder);
            EncapsularListaDeCNPJEmComandoSql(builder);
            return builder.ToString();
        }

        private void EncapsularListaDeCNPJEmComandoSql(StringBuilder builder)
        {
            builder.Insert(0, "Cnpj in (").Append(")");
        }

        /// <summary>
        /// Like ConcatenarListaNomes, this expects an empty builder, so the first value gets no
        /// leading comma.
        /// </summary>
        private void ConcatenarListaCnpjs(List<long> cnpjs, StringBuilder builder)
        {
            cnpjs.ForEach(cnpj =>
            {
                if (builder.Length > 0)
                {
                    builder.Append(", " );
                }
                builder.Append(cnpj);
            });
        }

        public Guid DesativarCertificado(int cnpjRaiz)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns null when no row has exactly this CNPJ.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorCnpjCompleto(long cnpj)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorCnpj, new { Cnpj = cnpj });
        }

        /// <summary>
        /// Returns null when no row has this serial number.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorSerie(string serie)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorSerie, new { NumeroSerie = serie });
        }

        /// <summary>
        /// The value is used as a text prefix by the SQL, not padded or cut to 8 digits, and at
        /// most one row, the lowest CNPJ, comes back.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorCnpjRaiz(long cnpj)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorCnpjRaiz, new { Cnpj = cnpj });
        }

        /// <summary>
        /// The Guid is sent as text because the ID column holds strings.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorId(Guid id)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorId, new { id = id.ToString() });
        }

        /// <summary>
        /// Returns null when neither column matches. An exact Nome match is preferred; otherwise
        /// the method falls back to the first row whose NomeAmigavel equals the value.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorNome(string nome)
        {
            var result = Connection.Query<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorNome, new { Nome = nome });
            if (result.Count() < 1)
            {
                return null;
            }
            var retorno = result.ToList().Find(c => c.Nome == nome);
            if (retorno != null)
            {
                retorno.Senha = retorno.Senha ;
                return retorno;
            }
            // This step is reached only when no row's Nome equals the value under C# string
            // equality.
            retorno = result.ToList().Find(c => c.NomeAmigavel == nome);
            retorno.Senha = retorno.Senha ;
            return retorno;
        }

        /// <summary>
        /// The return value tells which path ran, not whether it succeeded: true means the UPDATE
        /// changed at least one row, and false means a new row was inserted. Both statements key on
        /// cnpjRequisicao, not on any CNPJ held by the entity.
        /// </summary>
        public bool SalvarCertificado(CertificadoDigitalEntity certificado, long cnpjRequisicao)
        {
             var senhaCriptografada = Cryptography.Encrypt(Cryptography.DefaultKey, certificado.Senha);
             var cadeiaBytesDoCertificado = certificado.CadeiaBytesDoCertificado;
			// When a ChaveCertificado is present, the CERTIFICADO and SENHA columns are written as
			// null and only the key columns keep a value.
			if (!string.IsNullOrWhiteSpace(certificado.ChaveCertificado))
            {
                senhaCriptografada = null;
                cadeiaBytesDoCertificado = null;
            }
            var linhasAfetadas = Connection.Execute(SqlAtualizarCertificado, new
            {
                NomeAmigavel = certificado.NomeAmigavel,
                Nome = certificado.Nome,
                Certificado = cadeiaBytesDoCertificado,
                Senha = senhaCriptografada,
                DataExpiracao = certificado.DataExpiracaoCertificado,
                Alerta7Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice7Dias].Data,
                Alerta15Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice15Dias].Data,
                Alerta30Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice30Dias].Data,
                Alerta45Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice45Dias].Data,
                Ativo = 1,
                Cnpj = cnpjRequisicao,
                EstadoAtual = certificado.EstadoAtual,
                ChaveCertificado = certificado.ChaveCertificado,
                ChaveSenha = certificado.ChaveSenha,
                NumeroSerie = certificado.NumeroSerie
            });

            // No row with this CNPJ existed, so execution falls through to the insert below with
            // the same values plus a new Id.
            if (linhasAfetadas > 0)
            {
                return true;
            }

            Connection.Execute(SqlSalvarCertificado, new
            {
                NomeAmigavel = certificado.NomeAmigavel,
                Nome = certificado.Nome,
                Certificado = cadeiaBytesDoCertificado,
                Senha = senhaCriptografada,
                DataExpiracao = certificado.DataExpiracaoCertificado,
                Alerta7Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice7Dias].Data,
                Alerta15Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice15Dias].Data,
                Alerta30Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice30Dias].Data,
                Alerta45Dias = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice45Dias].Data,
                Ativo = 1,
                Cnpj = cnpjRequisicao,
                EstadoAtual = certificado.EstadoAtual,
                ChaveCertificado = certificado.ChaveCertificado,
                ChaveSenha = certificado.ChaveSenha,
                NumeroSerie = certificado.NumeroSerie,
                Id = Guid.NewGuid().ToString()
            });
			
            return false;
        }

        /// <summary>
        /// Parses every Id just as the filtered searches do, so one malformed Id fails the whole
        /// call.
        /// </summary>
        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados()
        {
            var retorno = Connection.Query<CertificadoDigitalPesquisadoOracle>(SqlBuscarTodosOsCertificadosSemFiltro).Select(ParaCertificadoPesquisado);
            return retorno.ToList();
        }

        /// <summary>
        /// The method always returns true, and the statement's result is discarded. Repeated calls
        /// store duplicate chains until ApagarCadeiasDesatualizadas removes them.
        /// </summary>
        public bool SalvarCadeiasCertificadoras(byte[] certificado, long cnpj, string nome, string nomeAmigavel)
        {
            Connection.ExecuteScalar<string>(SqlInserirCadeiasDesatualizadas, new { Id = Guid.NewGuid().ToString(), Nome = nome, CNPJ = cnpj, NomeAmigavel = nomeAmigavel, Cadeia = certificado});
            return true;
        }

        /// <summary>
        /// Removes every chain for this NOME and CNPJ pair, with nothing returned.
        /// </summary>
        public void ApagarCadeiasDesatualizadas(long cnpj, string nome)
        {
            Connection.ExecuteScalar<string>(SqlApagarCadeiasDesatualizadas, new { Nome = nome, CNPJ = cnpj });
        }

        /// <summary>
        /// Returns one byte array per stored row, or an empty list when the pair has no chains.
        /// </summary>
        public List<byte[]> BuscarCadeiasCertificadoras(long cnpj, string nome)
        {
            return Connection.Query<byte[]>(SqlBuscarCadeiasDesatualizadas, new { Nome = nome, CNPJ = cnpj }).ToList();
        }

		public void InserirChaveRemover(string chaveCertificado, string chaveSenha)
        {
            throw new NotSupportedException();
        }

        public void TestarConexao()
        {
            throw new NotSupportedException();
        }

        public void RemoverCertificado(string chaveCertificado, string chaveSenha)
        {
            throw new NotSupportedException();
        }
    }
}
