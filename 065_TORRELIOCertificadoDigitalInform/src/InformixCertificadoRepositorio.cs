/*
 * Stores and looks up digital certificates and their chain bytes in an Informix database, for the
 * ICertificadoRepositorio contract. Reads go through Dapper on the Connection inherited from
 * RepositorioAbstrato, built in the constructor from a connection string that is decrypted first.
 * Saving a certificate uses IfxCommand directly with positional "?" parameters and tries an UPDATE
 * by CNPJ before falling back to an INSERT. The filtered search builds its WHERE clause as text by
 * replacing two tags in a SQL template, while the other queries bind their values as parameters.
 * Several contract members are not supported here and throw NotSupportedException.
 */
using Dapper;
using IBM.Data.Informix;
using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.MicroServico.Base.Repositorios;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace TORRELIO.CertificadoDigital.Informix
{
    /// <summary>
    /// Informix implementation of the certificate repository; the methods that reach the database
    /// share the one Connection assigned in the constructor, so calls on one instance use the same
    /// connection object.
    /// </summary>
    public class InformixCertificadoRepositorio : RepositorioAbstrato, ICertificadoRepositorio
    {
        /// <summary>
        /// The connection string arrives encrypted and is decrypted with Cryptography.DefaultKey
        /// before the IfxConnection is built; constructing it does not open it, so methods below
        /// either open it themselves or leave that to Dapper.
        /// </summary>
        public InformixCertificadoRepositorio(string connectionString)
        {
            Connection = new IfxConnection(Cryptography.Decrypt(Cryptography.DefaultKey, connectionString));
        }

        /// <summary>
        /// Finds active certificates whose Cnpj is in cnpjs or whose Nome or NomeAmigavel is in
        /// nomes; either list may be null or empty. Example: cnpjs [11, 22] and nomes ["x"] produce
        /// "ATIVO = 1 AND (Cnpj in (11, 22) OR Nome in ('x')OR NomeAmigavel in ('x'))".
        /// </summary>
        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(List<long> cnpjs, List<string> nomes)
        {
            var filtroCnpj = MontarFiltroCnpj(cnpjs);

            var filtroNomes = MontarFiltroNomes(nomes);

            // The names filter always begins with "OR Nome "; with no CNPJ filter before it, that
            // leading OR would open the group with an operator, so it is dropped to give "(Nome in
            // (...)OR NomeAmigavel in (...))". "OR NomeAmigavel" is left alone because the pattern
            // needs a space right after "Nome".
            if (string.IsNullOrEmpty(filtroCnpj))
            {
                filtroNomes = filtroNomes.Replace("OR Nome ", "Nome ");
            }

            var sql = SqlBuscarTodosOsCertificados.Replace(TagParaTrocarListaCnpjs, filtroCnpj).Replace(TagParaTrocarListaNomes, filtroNomes);

            // Rows are read as CertificadoDigitalPesquisadoOracle, whose Id is text, then
            // converted; Guid.Parse throws a FormatException for an ID that is not a GUID. ToList
            // runs the query and conversion now, so such errors surface inside this call rather
            // than when the caller enumerates.
            return Connection.Query<CertificadoDigitalPesquisadoOracle>(sql).Select(db => new CertificadoDigitalPesquisado
            {
                Id = Guid.Parse(db.Id),
                Alerta15Dias = db.Alerta15Dias,
                Alerta30Dias = db.Alerta30Dias,
                Alerta45Dias = db.Alerta45Dias,
                Alerta7Dias = db.Alerta7Dias,
                Cnpj = db.Cnpj,
                ChaveCertificado = db.ChaveCertificado,
                DataExpiracao = db.DataExpiracao,
                Nome = db.Nome,
                NomeAmigavel = db.NomeAmigavel,
            }).ToList();
        }

        /// <summary>
        /// Returns all certificates, with no ATIVO filter, that share the 8-digit root of cnpj,
        /// ordered as the SQL states.
        /// </summary>
        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados(long cnpj)
        {
            // Padding to 14 digits keeps leading zeros: 1000195 becomes "00000001000195", so the
            // root is 1 and the range is [1000000, 2000000); 12345678000195 gives root 12345678
            // and [12345678000000, 12345679000000). The anonymous object lists Cnpj and CnpjLimite
            // in the order of the two markers.
            var cnpjRaiz = Convert.ToInt64(cnpj.ToString().PadLeft(14, '0').Substring(0, 8));

            // The root is matched as a numeric range of Cnpj, covering every CNPJ whose first 8 of
            // 14 digits equal the root.
            return Connection.Query<CertificadoDigitalPesquisado>(SqlRetornarTodosCertificadoDigitalPorCnpjRaiz, new { Cnpj = cnpjRaiz * 1000000L, CnpjLimite = (cnpjRaiz + 1) * 1000000L });
        }

        /// <summary>
        /// Returns an empty string for a null or empty list, so the names tag is simply removed
        /// from the template.
        /// </summary>
        private string MontarFiltroNomes(List<string> nomes)
        {
            return !ListaNomesContemElementos(nomes) ? string.Empty : GerarComandoSqlFiltroNomes(nomes);
        }

        /// <summary>
        /// Returns an empty string for a null or empty list, so the CNPJ tag is simply removed from
        /// the template.
        /// </summary>
        private string MontarFiltroCnpj(List<long> cnpjs)
        {
            return !ListaCnpjsContemElementos(cnpjs) ? string.Empty : GerarComandoSqlFiltroCnpjs(cnpjs);
        }

        /// <summary>
        /// Builds two IN lists from the same names, one on Nome and one on NomeAmigavel, joined
        /// with no space between them: ["a", "b"] gives "OR Nome in ('a', 'b')OR NomeAmigavel in
        /// ('a', 'b')".
        /// </summary>
        private string GerarComandoSqlFiltroNomes(List<string> nomes)
        {
            var builder = new StringBuilder();
            var builderAmigavel = new StringBuilder();

            // Both builders must be empty when filled, because ConcatenarListaNomes decides
            // whether to add ", " from the builder's length; that is why wrapping happens only
            // after concatenation.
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

        private void EncapsularListaDeNomesAmigaveisEmComandoSql(StringBuilder builderAmigavel)
        {
            builderAmigavel.Insert(0, "OR NomeAmigavel in (").Append(")");
        }

        private void EncapsularListaDeNomesEmComandoSql(StringBuilder builder)
        {
            builder.Insert(0, "OR Nome in (").Append(")");
        }

        private void ConcatenarListaNomes(List<string> nomes, StringBuilder builder)
        {
            // The first name is written without a separator and each later one is preceded by ",
            // ", as long as the builder started empty.
            nomes.ForEach(nome =>
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }

                // Each name becomes a quoted SQL literal with inner single quotes doubled, so
                // O'Neil is written 'O''Neil'; a null name yields '' because the null-conditional
                // Replace gives null and string concatenation treats it as empty.
                builder.Append("'" + nome?.Replace("'", "''") + "'");
            });
        }

        /// <summary>
        /// Renders the numbers unquoted as "Cnpj in (11, 22)"; like the names list, the separator
        /// logic needs a builder that starts empty.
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

        private void ConcatenarListaCnpjs(List<long> cnpjs, StringBuilder builder)
        {
            cnpjs.ForEach(cnpj =>
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }

                // Append(long) writes the number in decimal with no leading zeros.
                builder.Append(cnpj);
            });
        }

        /// <summary>
        /// Not supported by this repository; any call throws NotSupportedException.
        /// </summary>
        public Guid DesativarCertificado(int cnpjRaiz)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Exact-CNPJ lookup returning the certificate bytes, stored password and key columns; null
        /// when no row matches, and with several matches the first row returned, in an order the
        /// query does not fix.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorCnpjCompleto(long cnpj)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorCnpj, new { Cnpj = cnpj });
        }

        /// <summary>
        /// Same lookup keyed by NUMEROSERIE; null when no row matches.
        /// </summary>
        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorSerie(string serie)
        {
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorSerie, new { Serie = serie });
        }

        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorCnpjRaiz(long cnpj)
        {
            // Unlike BuscarTodosOsCertificados(long), cnpj is passed unchanged with no padding,
            // and the SQL treats it as a leading-digit prefix of CNPJ.
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorCnpjRaiz, new { Cnpj = cnpj });
        }

        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorId(Guid id)
        {
            // Lookup by ID; null when no row matches.
            return Connection.QueryFirstOrDefault<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorId, new { Id = id });
        }

        public CertificadoDigitalPfxESenha RetornarCertificadoDigitalPorNome(string nome)
        {
            // A single query fetches rows matching on either column, with nome bound to both
            // markers.
            var certificados = Connection.Query<CertificadoDigitalPfxESenha>(SqlRetornarCertificadoDigitalPorNome, new { Nome = nome, NomeAmigavel = nome });

            // No matching row in either column returns null.
            if(certificados.Count() < 1)
            {
                return null;
            }

            // A match on Nome takes priority: if one row's Nome and another row's NomeAmigavel
            // both equal nome, the row matched by Nome is returned.
            var cert = certificados.ToList().Find(c => c.Nome == nome);

            if (cert != null)
            {
                cert.Senha = cert.Senha;
                return cert;
            }

            // Reached only when no row's Nome equals nome under C#'s ordinal string comparison.
            cert = certificados.ToList().Find(c => c.NomeAmigavel == nome);
            cert.Senha = cert.Senha;
            return cert;
        }

        /// <summary>
        /// Upserts a certificate keyed by cnpjRequisicao: an UPDATE runs first, and only when it
        /// changes no row is a new row inserted. Returns true when an existing row was updated and
        /// false after an insert, so false does not mean failure; database errors propagate. Both
        /// statements set ATIVO to 1.
        /// </summary>
        public bool SalvarCertificado(CertificadoDigitalEntity certificado, long cnpjRequisicao)
        {
            // The password is stored encrypted with Cryptography.DefaultKey, never as the
            // plaintext held in certificado.
            string senha = Cryptography.Encrypt(Cryptography.DefaultKey, certificado.Senha);
            byte[] bytesDoCertificado = certificado.CadeiaBytesDoCertificado;
            string sqlInserir = SqlSalvarCertificado;
            string sqlAtualizar = SqlAtualizarCertificado;

            // Two storage modes: without ChaveCertificado, the certificate bytes and encrypted
            // password go into the row and the VALORCERTIFICADO token becomes a "?" marker; with a
            // key, bytes and password are cleared and the token becomes the literal null, emptying
            // the CERTIFICADO column.
            if (string.IsNullOrWhiteSpace(certificado.ChaveCertificado))
            {
                sqlInserir = sqlInserir.Replace("VALORCERTIFICADO", "?");
                sqlAtualizar = sqlAtualizar.Replace("VALORCERTIFICADO", "?");
            }
            else
            {
                senha = null;
                bytesDoCertificado = null;
                sqlInserir = sqlInserir.Replace("VALORCERTIFICADO", "null");
                sqlAtualizar = sqlAtualizar.Replace("VALORCERTIFICADO", "null");
            }

            int linhasAfetadas = 0;

            // Parameters are added in exactly the order of the "?" markers in
            // SqlAtualizarCertificado; the markers carry no names, so position is what pairs them.
            // A column added to the SQL needs its Add at the matching position here and in the
            // insert block below.
            using (var cmd = new IfxCommand(sqlAtualizar, (IfxConnection)Connection))
            {
                // An IfxCommand needs an open connection, so it is opened here and closed in the
                // finally block even when ExecuteNonQuery throws.
                Connection.Open();
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Add("NOMEAMIGAVEL", IfxType.Char, 200, "nomeamigavel").Value = certificado.NomeAmigavel;
                cmd.Parameters.Add("NOME", IfxType.Char, 200, "nome").Value = certificado.Nome;
                // In the key mode bytesDoCertificado is null and the SQL holds a literal null, so
                // no parameter is added for that column.
                if (bytesDoCertificado != null)
                {
                    cmd.Parameters.Add("CERTIFICADO", IfxType.Blob, int.MaxValue, "certificado").Value = bytesDoCertificado;
                }

                // In the key mode senha was set to null, so SENHA is written as NULL.
                if(string.IsNullOrEmpty(senha))
                {
                    cmd.Parameters.Add("SENHA", IfxType.Char, 100, "senha").Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters.Add("SENHA", IfxType.Char, 100, "senha").Value = senha;
                }
                
                cmd.Parameters.Add("DATAEXPIRACAO", IfxType.DateTime, 3594, "dataexpiracao").Value = certificado.DataExpiracaoCertificado;
                cmd.Parameters.Add("ALERTA7DIAS", IfxType.DateTime, 3594, "alerta7dias").Value = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice7Dias].Data;
                cmd.Parameters.Add("ALERTA15DIAS", IfxType.DateTime, 3594, "alerta15dias").Value = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice15Dias].Data;
                cmd.Parameters.Add("ALERTA30DIAS", IfxType.DateTime, 3594, "alerta30dias").Value = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice30Dias].Data;
                cmd.Parameters.Add("ALERTA45DIAS", IfxType.DateTime, 3594, "alerta45dias").Value = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice45Dias].Data;
                cmd.Parameters.Add("ATIVO", IfxType.SmallInt, 4, "ativo").Value = 1;
                // A missing EstadoAtual is stored as 0.
                cmd.Parameters.Add("ESTADOATUAL", IfxType.SmallInt, 4, "estadoatual").Value = certificado.EstadoAtual.GetValueOrDefault();
                if (string.IsNullOrEmpty(certificado.ChaveCertificado))
                {
                    cmd.Parameters.Add("CHAVECERTIFICADO", IfxType.Char, 50, "chavecertificado").Value = DBNull.Value;
                    cmd.Parameters.Add("CHAVESENHA", IfxType.Char, 50, "chavesenha").Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters.Add("CHAVECERTIFICADO", IfxType.Char, 50, "chavecertificado").Value = certificado.ChaveCertificado;
                    cmd.Parameters.Add("CHAVESENHA", IfxType.Char, 50, "chavesenha").Value = certificado.ChaveSenha;
                }
                cmd.Parameters.Add("NUMEROSERIE", IfxType.Char, 100, "numeroserie").Value = certificado.NumeroSerie;
                // CNPJ is added last because it feeds the WHERE clause at the end of the UPDATE.
                cmd.Parameters.Add("CNPJ", IfxType.Decimal, 8, "cnpj").Value = cnpjRequisicao;
                try
                {
                    linhasAfetadas = cmd.ExecuteNonQuery();
                }
                finally
                {
                    Connection.Close();
                }
            }

            // A positive count means a row with this CNPJ existed and was updated, so the insert
            // is skipped.
            if (linhasAfetadas > 0)
            {
                return true;
            }

            // The insert order differs from the update: it starts with ID and places CNPJ right
            // after ATIVO, following SqlSalvarCertificado's column list.
            using (var cmd = new IfxCommand(sqlInserir, (IfxConnection)Connection))
            {
                Connection.Open();
                cmd.CommandType = CommandType.Text;
                // The new row's ID is a freshly generated GUID written as text.
                cmd.Parameters.Add("ID", IfxType.Char, 36, "id").Value = Guid.NewGuid().ToString();
                cmd.Parameters.Add("NOMEAMIGAVEL", IfxType.Char, 200, "nomeamigavel").Value = certificado.NomeAmigavel;
                cmd.Parameters.Add("NOME", IfxType.Char, 200, "nome").Value = certificado.Nome;
                if (bytesDoCertificado != null)
                {
                    cmd.Parameters.Add("CERTIFICADO", IfxType.Blob, int.MaxValue, "certificado").Value = bytesDoCertificado;
                }

                if (string.IsNullOrEmpty(senha))
                {
                    cmd.Parameters.Add("SENHA", IfxType.Char, 100, "senha").Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters.Add("SENHA", IfxType.Char, 100, "senha").Value = senha;
                }

                cmd.Parameters.Add("DATAEXPIRACAO", IfxType.DateTime, 3594, "dataexpiracao").Value = certificado.DataExpiracaoCertificado;
                cmd.Parameters.Add("ALERTA7DIAS", IfxType.DateTime, 3594, "alerta7dias").Value = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice7Dias].Data;
                cmd.Parameters.Add("ALERTA15DIAS", IfxType.DateTime, 3594, "alerta15dias").Value = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice15Dias].Data;
                cmd.Parameters.Add("ALERTA30DIAS", IfxType.DateTime, 3594, "alerta30dias").Value = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice30Dias].Data;
                cmd.Parameters.Add("ALERTA45DIAS", IfxType.DateTime, 3594, "alerta45dias").Value = certificado.AlertaDeExpiracao[CertificadoDigitalEntity.Indice45Dias].Data;
                cmd.Parameters.Add("ATIVO", IfxType.SmallInt, 4, "ativo").Value = 1;
                cmd.Parameters.Add("CNPJ", IfxType.Decimal, 8, "cnpj").Value = cnpjRequisicao;
                cmd.Parameters.Add("ESTADOATUAL", IfxType.SmallInt, 4, "estadoatual").Value = certificado.EstadoAtual.GetValueOrDefault();
                if (string.IsNullOrEmpty(certificado.ChaveCertificado))
                {
                    cmd.Parameters.Add("CHAVECERTIFICADO", IfxType.Char, 50, "chavecertificado").Value = DBNull.Value;
                    cmd.Parameters.Add("CHAVESENHA", IfxType.Char, 50, "chavesenha").Value = DBNull.Value;
                }
                else
                {
                    cmd.Parameters.Add("CHAVECERTIFICADO", IfxType.Char, 50, "chavecertificado").Value = certificado.ChaveCertificado;
                    cmd.Parameters.Add("CHAVESENHA", IfxType.Char, 50, "chavesenha").Value = certificado.ChaveSenha;
                }
                cmd.Parameters.Add("NUMEROSERIE", IfxType.Char, 100, "numeroserie").Value = certificado.NumeroSerie;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    Connection.Close();
                }
            }

            // false here means a new row was inserted, not that saving failed.
            return false;
        }

        public IEnumerable<CertificadoDigitalPesquisado> BuscarTodosOsCertificados()
        {
            // Returns all active certificates without filtering, converted the same way as the
            // filtered search.
            return Connection.Query<CertificadoDigitalPesquisadoOracle>(SqlBuscarTodosOsCertificadosSemFiltro).Select(db => new CertificadoDigitalPesquisado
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
                NomeAmigavel = db.NomeAmigavel,
            }).ToList();
        }

        public bool SalvarCadeiasCertificadoras(byte[] certificado, long cnpj, string nome, string nomeAmigavel)
        {
            // Inserts one chain row under a new GUID; the scalar result is discarded and the
            // method returns true whenever no exception is thrown.
            Connection.ExecuteScalar<string>(SqlInserirCadeiasDesatualizadas, new
            {
                Id = Guid.NewGuid(),
                Nome = nome,
                Cnpj = cnpj,
                NomeAmigavel = nomeAmigavel,
                Cadeia = certificado
            });

            return true;
        }

        public void ApagarCadeiasDesatualizadas(long cnpj, string nome)
        {
            // Removes every chain row with this NOME and CNPJ; with none present nothing changes.
            Connection.ExecuteScalar<string>(SqlApagarCadeiasDesatualizadas, new { Nome = nome, Cnpj = cnpj });
        }

        public List<byte[]> BuscarCadeiasCertificadoras(long cnpj, string nome)
        {
            // Returns the CADEIA bytes of each matching row, or an empty list when none match.
            return Connection.Query<byte[]>(SqlBuscarCadeiasDesatualizadas, new { Nome = nome, Cnpj = cnpj }).ToList();
        }

        /// <summary>
        /// Tags replaced in SqlBuscarTodosOsCertificados by the rendered filters; string.Replace
        /// swaps every occurrence, so each tag must appear only where a filter belongs.
        /// </summary>
        private const string TagParaTrocarListaCnpjs = "&CNPJS&";
        private const string TagParaTrocarListaNomes = "&NOMES&";

        /// <summary>
        /// The WHERE group is filled by text replacement rather than parameters; with only CNPJs it
        /// reads "(Cnpj in (...) )".
        /// </summary>
        private static readonly string SqlBuscarTodosOsCertificados =
        @"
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
        /// The two "?" receive the lower and upper bounds of the root range. Rows are ordered by
        /// CNPJ, then by most recent DataAlteracao first.
        /// </summary>
        private static readonly string SqlRetornarTodosCertificadoDigitalPorCnpjRaiz =
        @"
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
                Cnpj >= ? AND Cnpj < ?
           ORDER BY Cnpj ASC, DataAlteracao desc
        ";

        /// <summary>
        /// The single marker receives the full CNPJ.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorCnpj =
        @"
            SELECT 
                ID,
                CERTIFICADO AS CADEIABYTESDOCERTIFICADO,
                SENHA,
                CNPJ,
                ChaveCertificado,
                ChaveSenha
            FROM 
                CERTIFICADO
            WHERE  
                CNPJ = ?";

        private static readonly string SqlRetornarCertificadoDigitalPorSerie =
        @"
            SELECT 
                ID,
                CERTIFICADO AS CADEIABYTESDOCERTIFICADO,
                SENHA,
                CNPJ,
                ChaveCertificado,
                ChaveSenha
            FROM 
                CERTIFICADO
            WHERE  
                NUMEROSERIE = ?";

        /// <summary>
        /// CONCAT turns the bound value into a LIKE pattern, so 1234 matches any CNPJ whose leading
        /// digits are 1234; ordering by CNPJ with LIMIT 1 keeps only the lowest.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorCnpjRaiz =
        @"
            SELECT 
                ID,
                CERTIFICADO AS CADEIABYTESDOCERTIFICADO,
                SENHA,
                CNPJ,
                ChaveCertificado,
                ChaveSenha
            FROM 
                CERTIFICADO
            WHERE
                CNPJ LIKE CONCAT(?, '%')
            ORDER BY 
                CNPJ ASC
            LIMIT 1";

        private static readonly string SqlRetornarCertificadoDigitalPorId =
        @"
            SELECT 
                ID,
                CERTIFICADO AS CADEIABYTESDOCERTIFICADO,
                SENHA,
                CNPJ,
                NOMEAMIGAVEL,
                NOME,
                ChaveCertificado,
                ChaveSenha
            FROM 
                CERTIFICADO
            WHERE  
                ID = ?";

        /// <summary>
        /// RetornarCertificadoDigitalPorNome binds the same name to both markers.
        /// </summary>
        private static readonly string SqlRetornarCertificadoDigitalPorNome =
        @"
            SELECT 
                ID,
                CERTIFICADO AS CADEIABYTESDOCERTIFICADO,
                SENHA,
                CNPJ,
                NOMEAMIGAVEL,
                NOME,
                ChaveCertificado,
                ChaveSenha
            FROM 
                CERTIFICADO
            WHERE  
                NOME = ? OR NOMEAMIGAVEL = ?";

        /// <summary>
        /// VALORCERTIFICADO is a token, not SQL: SalvarCertificado replaces it with "?" or null
        /// before execution, leaving 15 or 16 markers.
        /// </summary>
        private static readonly string SqlSalvarCertificado =
        @"
                INSERT INTO 
                    CERTIFICADO 
                (
                    ID, 
                    NOMEAMIGAVEL, 
                    NOME, 
                    CERTIFICADO, 
                    SENHA, 
                    DATAEXPIRACAO, 
                    ALERTA7DIAS, 
                    ALERTA15DIAS,
                    ALERTA30DIAS, 
                    ALERTA45DIAS, 
                    ATIVO, 
                    CNPJ, 
                    ESTADOATUAL, 
                    CHAVECERTIFICADO, 
                    CHAVESENHA,
                    NUMEROSERIE
                ) 
	            VALUES 
                (?, ?, ?, VALORCERTIFICADO, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

        /// <summary>
        /// The same token appears in the SET clause, and the final marker is the CNPJ that selects
        /// the row to update.
        /// </summary>
        private static readonly string SqlAtualizarCertificado =
        @"
                UPDATE 
                    CERTIFICADO 
                SET 
		            NOMEAMIGAVEL = ?, 
                    NOME = ?, 
		            CERTIFICADO = VALORCERTIFICADO, 
		            SENHA = ?, 
		            DATAEXPIRACAO = ?, 
		            ALERTA7DIAS = ?, 
		            ALERTA15DIAS = ?, 
		            ALERTA30DIAS = ?, 
		            ALERTA45DIAS = ?, 
		            ATIVO = ?,
                    ESTADOATUAL = ?,
                    CHAVECERTIFICADO = ?,
                    CHAVESENHA = ?,
                    NUMEROSERIE = ?
                WHERE CNPJ = ?";

        /// <summary>
        /// Same columns as the filtered search, restricted only by ATIVO = 1.
        /// </summary>
        private static readonly string SqlBuscarTodosOsCertificadosSemFiltro =
        @"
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
        /// Chain rows live in the schema-qualified certificadodigital.cadeiascertificadoras table
        /// and are later found or deleted by NOME and CNPJ.
        /// </summary>
        private static readonly string SqlInserirCadeiasDesatualizadas =
        @"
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
            (?, ?, ?, ?, ?)";

        /// <summary>
        /// Deletes by NOME and CNPJ, with markers bound in that order.
        /// </summary>
        private static readonly string SqlApagarCadeiasDesatualizadas = @"DELETE FROM certificadodigital.cadeiascertificadoras WHERE NOME = ? AND CNPJ = ?";

        /// <summary>
        /// Selects only the CADEIA bytes, matched by NOME and CNPJ.
        /// </summary>
        private static readonly string SqlBuscarCadeiasDesatualizadas = @"SELECT CADEIA FROM certificadodigital.cadeiascertificadoras WHERE NOME = ? AND CNPJ = ?";

        /// <summary>
        /// Not supported by this repository; any call throws NotSupportedException.
        /// </summary>
        public void InserirChaveRemover(string chaveCertificado, string chaveSenha)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported here; any call throws NotSupportedException instead of testing the
        /// connection.
        /// </summary>
        public void TestarConexao()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported by this repository; any call throws NotSupportedException.
        /// </summary>
        public void RemoverCertificado(string chaveCertificado, string chaveSenha)
        {
            throw new NotSupportedException();
        }
    }
}
