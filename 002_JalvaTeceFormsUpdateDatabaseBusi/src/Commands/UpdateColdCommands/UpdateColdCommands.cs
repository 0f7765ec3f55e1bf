/*
 * Registers the database schema changes for a certificate table, CERTIFICADO, and a
 * certificate-to-company link table, CERTIFICADOEMPRESA, once for Informix and once for Oracle.
 * Each class derives from UpdateDatabaseConfiguration, reports its provider as an int, and builds
 * new connections from the inherited ConnectionString. Its constructor fills the base class by
 * passing CommandsVersion objects to AddVersion, each built by chaining AddCommand calls. Both
 * classes register batches under the same number pairs: (4850, 0) creates the certificate table,
 * (4850, 98176) adds the link table and fills it from existing certificates, and (4850, 99000)
 * adds the CNPJSTR, CNPJBASE, CNPJORDEM and CNPJDV style columns. Neither class runs SQL itself;
 * it only describes what to run.
 */
using System.Data;
using IBM.Data.Informix;
using System.Data.SqlClient;
using System.Data.OracleClient;
using JalvaTec.eForms.UpdateDatabase.Business.Configuration;

namespace JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateColdCommands
{
    /// <summary>
    /// Informix dialect of the certificate schema: dates use DATETIME YEAR TO SECOND, binary data
    /// uses BYTE, and indexes are placed in the standarddbsidx1 dbspace with an IN clause.
    /// </summary>
    public class InformixCertificateConfiguration : UpdateDatabaseConfiguration
    {
        /// <summary>
        /// The base class declares the provider as an int, so the DataProvider.Informix enum value
        /// is cast before it is returned.
        /// </summary>
        public override int DbProvider
        {
            get { return (int)DataProvider.Informix; }
        }

        /// <summary>
        /// Each call returns a new IfxConnection built from ConnectionString and does not open it,
        /// so the caller opens and disposes it.
        /// </summary>
        public override IDbConnection CreateConnection()
        {
            return new IfxConnection(this.ConnectionString);
        }

        /// <summary>
        /// The batches are registered during construction, so an instance already holds every
        /// version before any caller reads it.
        /// </summary>
        public InformixCertificateConfiguration()
        {
            GetScriptCertificate(4850);
        }

        /// <summary>
        /// Only 4850 adds anything; any other versionNumber leaves the configuration with no
        /// versions, and the constructor only ever passes 4850.
        /// </summary>
        private void GetScriptCertificate(int versionNumber)
        {
            if (versionNumber == 4850)
            {
                // ID is a 36-character text primary key, and DATAEXPIRACAO and all four ALERTA
                // columns are NOT NULL, so every insert must supply those five dates. ESTADOATUAL
                // is part of the table from this first batch.
                AddVersion(new CommandsVersion(4850, 0)
                                .AddCommand(@"CREATE TABLE CERTIFICADO ( ID VARCHAR(36) NOT NULL,  
                                        CERTIFICADO BYTE,  
                                        NOMEAMIGAVEL VARCHAR(200),  
                                        DATAEXPIRACAO DATETIME YEAR TO SECOND NOT NULL,  
                                        ALERTA7DIAS DATETIME YEAR TO SECOND NOT NULL,  
                                        ALERTA15DIAS DATETIME YEAR TO SECOND NOT NULL,  
                                        ALERTA30DIAS DATETIME YEAR TO SECOND NOT NULL,  
                                        ALERTA45DIAS DATETIME YEAR TO SECOND NOT NULL,  
                                        SENHA VARCHAR(100),  
                                        ATIVO INTEGER NOT NULL,  
                                        ESTADOATUAL INTEGER,  
                                        CNPJ BIGINT,  
                                        NOME VARCHAR(200), 
                                        CHAVECERTIFICADO VARCHAR(50), 
                                        CHAVESENHA VARCHAR(50),  PRIMARY KEY (ID)); "));
                // The copy gives each link row the highest existing link ID plus its ROW_NUMBER.
                // NVL turns the MAX of an empty table into 0. Three unlinked certificates get IDs
                // 1, 2 and 3 in an empty table, or 6, 7 and 8 when the current maximum is 5.
                // OVER() has no ORDER BY, so which certificate gets which number is not fixed. NOT
                // EXISTS skips certificates that already have a link row, so running the insert
                // again adds only rows for new certificates. Certificates with a NULL CNPJ get no
                // link row.
                AddVersion(new CommandsVersion(4850, 98176)
                                .AddCommand(@" ALTER TABLE CERTIFICADO ADD DATAALTERACAO DATETIME YEAR TO SECOND ")
                                .AddCommand(@" ALTER TABLE CERTIFICADO ADD NUMEROSERIE VARCHAR(100) ")
                                .AddCommand(@" CREATE INDEX IX_CERTIFICADO_NUMEROSERIE ON CERTIFICADO (NUMEROSERIE) in standarddbsidx1; ")
                                .AddCommand(@"CREATE TABLE CERTIFICADOEMPRESA
                                             ( ID VARCHAR(36) NOT NULL, 
                                               IDCERTIFICADO  VARCHAR(36) NOT NULL,  
                                               CNPJEMPRESA  BIGINT NOT NULL, PRIMARY KEY (ID)); ")
                                .AddCommand(@"INSERT INTO CERTIFICADOEMPRESA (
                                        ID,
                                        IDCERTIFICADO,
                                        CNPJEMPRESA
                                    )
                                    SELECT
                                        CAST(
                                            (SELECT NVL(MAX(ce.ID), 0) FROM CERTIFICADOEMPRESA ce)
                                            + ROW_NUMBER() OVER()
                                        AS INTEGER) AS ID,
                                        c.ID,
                                        c.CNPJ
                                    FROM CERTIFICADO c
                                    WHERE 
                                        c.CNPJ IS NOT NULL
                                        AND c.ID IS NOT NULL
                                        AND NOT EXISTS (
                                            SELECT 1
                                            FROM CERTIFICADOEMPRESA ce
                                            WHERE ce.IDCERTIFICADO = c.ID
                                        );"));
                // The ADD statements are not guarded and assume that none of the eight columns
                // exists yet. The last two statements re-declare CNPJEMPRESA and CNPJ as BIGINT
                // without NOT NULL. In Informix, MODIFY replaces the whole column definition, so
                // both columns then accept NULL.
                AddVersion(new CommandsVersion(4850, 99000)
                                .AddCommand(@" ALTER TABLE CERTIFICADO ADD (CNPJSTR VARCHAR(14)) ")
                                .AddCommand(@" ALTER TABLE CERTIFICADO ADD (CNPJBASE INT8) ")
                                .AddCommand(@" ALTER TABLE CERTIFICADO ADD (CNPJORDEM INT) ")
                                .AddCommand(@" ALTER TABLE CERTIFICADO ADD (CNPJDV SMALLINT) ")
                                .AddCommand(@" ALTER TABLE CERTIFICADOEMPRESA ADD (CNPJEMPRESASTR VARCHAR(14)) ")
                                .AddCommand(@" ALTER TABLE CERTIFICADOEMPRESA ADD (CNPJEMPRESABASE INT8) ")
                                .AddCommand(@" ALTER TABLE CERTIFICADOEMPRESA ADD (CNPJEMPRESAORDEM INT) ")
                                .AddCommand(@" ALTER TABLE CERTIFICADOEMPRESA ADD (CNPJEMPRESADV SMALLINT) ")
                                .AddCommand(@" ALTER TABLE CERTIFICADOEMPRESA MODIFY CNPJEMPRESA BIGINT ")
                                .AddCommand(@" ALTER TABLE CERTIFICADO MODIFY CNPJ BIGINT "));
            }
        }

    }

    /// <summary>
    /// Oracle dialect of the same certificate schema. It registers the same three number pairs as
    /// the Informix class, but the 98176 batch rebuilds the table instead of altering it, and the
    /// 99000 batch checks the data dictionary before each change.
    /// </summary>
    public class OracleCertificateConfiguration : UpdateDatabaseConfiguration
    {
        /// <summary>
        /// Returns DataProvider.OracleClient cast to the int the base class expects.
        /// </summary>
        public override int DbProvider
        {
            get { return (int)DataProvider.OracleClient; }
        }

        /// <summary>
        /// Creates a new, unopened connection from System.Data.OracleClient on each call. The
        /// caller owns and disposes it.
        /// </summary>
        public override IDbConnection CreateConnection()
        {
            return new OracleConnection(this.ConnectionString);
        }

        /// <summary>
        /// As in the Informix class, every version is registered here at construction.
        /// </summary>
        public OracleCertificateConfiguration()
        {
            GetScriptCertificate(4850);
        }

        /// <summary>
        /// Only versionNumber 4850 registers batches. Other values add nothing.
        /// </summary>
        private void GetScriptCertificate(int versionNumber)
        {
            if (versionNumber == 4850)
            {
                // The names are quoted but written in upper case, so later unquoted references
                // such as CERTIFICADO and CNPJ still resolve to them. Only ID is constrained,
                // through the primary key. Every other column, including the alert dates, accepts
                // NULL. The SYSTIMESTAMP default applies only when an insert leaves ALERTA45DIAS
                // out, not when it passes NULL.
                AddVersion(new CommandsVersion(4850, 0)
                    .AddCommand(@"CREATE TABLE ""CERTIFICADO""  
                                                (""ID"" VARCHAR2(36 BYTE), 
                                                ""CERTIFICADO"" BLOB, 
                                                ""NOMEAMIGAVEL"" VARCHAR2(500 BYTE), 
                                                ""DATAEXPIRACAO"" TIMESTAMP (6), 
                                                ""ALERTA7DIAS"" TIMESTAMP (6), 
                                                ""ALERTA15DIAS"" TIMESTAMP (6), 
                                                ""ALERTA30DIAS"" TIMESTAMP (6), 
                                                ""ALERTA45DIAS"" TIMESTAMP (6) DEFAULT SYSTIMESTAMP, 
                                                ""SENHA"" VARCHAR2(100 BYTE), 
                                                ""ATIVO"" NUMBER(1,0), 
                                                ""CNPJ"" NUMBER(19,0), 
                                                ""NOME"" VARCHAR2(500 BYTE), 
                                                ""CHAVECERTIFICADO"" VARCHAR2(50), 
                                                ""CHAVESENHA"" VARCHAR2(50), CONSTRAINT 
                                                ""CERTIFICADO_PK"" PRIMARY KEY (""ID"") )"));
                // The rename must come first, because the new table takes the name CERTIFICADO.
                // The old rows are then copied from CERTIFICADO_ANTIGO, which stays in place.
                // HEXTORAW(REPLACE(id,'-','')) removes the four hyphens from a 36-character ID,
                // leaving 32 hex digits that fill RAW(16). NOME is cut to its first 200
                // characters, so a 300-character name loses 100. The sequence and the NULL-or-0
                // trigger are created before the final insert, and that insert leaves ID out. The
                // trigger therefore numbers one link row for each certificate that has a CNPJ.
                AddVersion(new CommandsVersion(4850, 98176)
                    .AddCommand(@"RENAME CERTIFICADO TO CERTIFICADO_ANTIGO")
                    .AddCommand(@"CREATE TABLE CERTIFICADO (
                                ""ID"" RAW(16) NOT NULL,
                                ""CERTIFICADO"" BLOB NULL,
                                ""NOMEAMIGAVEL"" VARCHAR2(500) NULL,
                                ""DATAEXPIRACAO"" TIMESTAMP(7) NOT NULL,
                                ""ALERTA7DIAS"" TIMESTAMP(7) NOT NULL,
                                ""ALERTA15DIAS"" TIMESTAMP(7) NOT NULL,
                                ""ALERTA30DIAS"" TIMESTAMP(7) NOT NULL,
                                ""ALERTA45DIAS"" TIMESTAMP(7) NOT NULL,
                                ""SENHA"" VARCHAR2(100) NULL,
                                ""ATIVO"" NUMBER(1) NOT NULL,
                                ""ESTADOTUAL"" NUMBER(3) NULL,
                                ""CNPJ"" NUMBER(19) NULL,
                                ""NOME"" VARCHAR2(200) NULL,
                                ""CHAVECERTIFICADO"" VARCHAR2(50) NULL,
                                ""CHAVESENHA"" VARCHAR2(50) NULL,
                                ""DATAALTERACAO"" TIMESTAMP NULL,
                                ""NUMEROSERIE"" VARCHAR2(100) NULL,
                                CONSTRAINT ""PK_CERTIFICADO"" PRIMARY KEY (""ID""))")
                    .AddCommand(@"CREATE TABLE CERTIFICADOEMPRESA (
                            ""ID"" NUMBER(19,0) NOT NULL, 
                            ""IDCERTIFICADO"" RAW(16) NOT NULL, 
                            ""CNPJEMPRESA"" NUMBER(19,0) NOT NULL, 
                            CONSTRAINT ""PK_CERTIFICADOEMPRESA"" PRIMARY KEY (""ID""))")
                    .AddCommand(@"CREATE INDEX IX_CERTIFICADO_NUMEROSERIE ON CERTIFICADO (""NUMEROSERIE"")")
                    .AddCommand(@"CREATE SEQUENCE ""SEQ_CERTIFICADOEMPRESA"" MINVALUE 1 MAXVALUE 999999999999999999999999999 INCREMENT BY 1 START WITH 1 CACHE 20 ORDER NOCYCLE")
                    .AddCommand(@"CREATE INDEX IX_CERT_EMP_CNPJ ON CERTIFICADOEMPRESA (""CNPJEMPRESA"")")
                    .AddCommand(@"CREATE OR REPLACE TRIGGER ""TRG_CERTIFICADOEMPRESA_ID"" BEFORE INSERT ON ""CERTIFICADOEMPRESA"" FOR EACH ROW BEGIN IF :new.ID IS NULL OR :new.ID = 0 THEN SELECT SEQ_CERTIFICADOEMPRESA.NEXTVAL INTO :new.ID FROM dual; END IF; END;")
                    .AddCommand(@"INSERT INTO certificado (
                                id,
                                certificado,
                                nomeamigavel,
                                dataexpiracao,
                                alerta7dias,
                                alerta15dias,
                                alerta30dias,
                                alerta45dias,
                                senha,
                                ativo,
                                estadotual,
                                cnpj,
                                nome,
                                chavecertificado,
                                chavesenha,
                                dataalteracao,
                                numeroserie
                            )
                            SELECT
                                HEXTORAW(REPLACE(a.id, '-', '')) AS id, 
                                a.certificado, 
                                a.nomeamigavel, 
                                CAST(a.dataexpiracao AS TIMESTAMP(7)) AS dataexpiracao,
                                CAST(a.alerta7dias   AS TIMESTAMP(7)) AS alerta7dias,
                                CAST(a.alerta15dias  AS TIMESTAMP(7)) AS alerta15dias,
                                CAST(a.alerta30dias  AS TIMESTAMP(7)) AS alerta30dias,                               
                                CAST(NVL(a.alerta45dias, SYSTIMESTAMP) AS TIMESTAMP(7)) AS alerta45dias,  -- Se por algum motivo vier nulo no antigo, garante NOT NULL no destino
                                a.senha,                                
                                NVL(a.ativo, 0) AS ativo,  -- Garante NOT NULL no destino (ajuste se seu domínio for diferente)                                
                                NULL AS estadotual, 
                                a.cnpj,
 
                                -- destino tem 200, origem 500
                                CASE
                                  WHEN a.nome IS NULL THEN NULL
                                  ELSE SUBSTR(a.nome, 1, 200)
                                END AS nome, 
                                a.chavecertificado,
                                a.chavesenha, 
                                NULL AS dataalteracao,
                                NULL AS numeroserie
                            FROM certificado_antigo a")
                    .AddCommand(@"INSERT INTO CERTIFICADOEMPRESA (
                                ""IDCERTIFICADO"",
                                ""CNPJEMPRESA""
                            )
                            SELECT
                                c.""ID"" AS ""IDCERTIFICADO"",
                                c.""CNPJ"" AS ""CNPJEMPRESA""
                            FROM CERTIFICADO c
                            WHERE c.""CNPJ"" IS NOT NULL"));
                // Each column is added only when USER_TAB_COLUMNS does not already list it, so the
                // block can be run again on a schema that has some of these columns. The names are
                // compared in upper case because unquoted names are stored that way.
                // USER_TAB_COLUMNS covers only the current schema, so a table with the same
                // name in another schema is not counted. The last two statements allow
                // NULL in both CNPJ columns.
                AddVersion(new CommandsVersion(4850, 99000)
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE  TABLE_NAME = 'CERTIFICADO'
                                AND COLUMN_NAME = 'CNPJSTR';
                              IF v_count = 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADO ADD CNPJSTR VARCHAR2(14)';
                              END IF;
                            END;")
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE  TABLE_NAME = 'CERTIFICADO'
                                AND COLUMN_NAME = 'CNPJBASE';
                              IF v_count = 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADO ADD CNPJBASE NUMBER(19)';
                              END IF;
                            END;")
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE TABLE_NAME = 'CERTIFICADO'
                                AND COLUMN_NAME = 'CNPJORDEM';
                              IF v_count = 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADO ADD CNPJORDEM NUMBER(10)';
                              END IF;
                            END;")
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE TABLE_NAME = 'CERTIFICADO'
                                AND COLUMN_NAME = 'CNPJDV';
                              IF v_count = 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADO ADD CNPJDV NUMBER(3)';
                              END IF;
                            END;")
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE TABLE_NAME = 'CERTIFICADOEMPRESA'
                                AND COLUMN_NAME = 'CNPJEMPRESASTR';
                              IF v_count = 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADOEMPRESA ADD CNPJEMPRESASTR VARCHAR2(14)';
                              END IF;
                            END;")
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE  TABLE_NAME = 'CERTIFICADOEMPRESA'
                                AND COLUMN_NAME = 'CNPJEMPRESABASE';
                              IF v_count = 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADOEMPRESA ADD CNPJEMPRESABASE NUMBER(19)';
                              END IF;
                            END;")
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE TABLE_NAME = 'CERTIFICADOEMPRESA'
                                AND COLUMN_NAME = 'CNPJEMPRESAORDEM';
                              IF v_count = 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADOEMPRESA ADD CNPJEMPRESAORDEM NUMBER(10)';
                              END IF;
                            END;")
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE TABLE_NAME = 'CERTIFICADOEMPRESA'
                                AND COLUMN_NAME = 'CNPJEMPRESADV';
                              IF v_count = 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADOEMPRESA ADD CNPJEMPRESADV NUMBER(3)';
                              END IF;
                            END;")
                    .AddCommand(@"ALTER TABLE CERTIFICADOEMPRESA MODIFY (CNPJEMPRESA NULL)")
                    .AddCommand(@"DECLARE
                              v_count NUMBER;
                            BEGIN
                              SELECT COUNT(*) INTO v_count
                              FROM USER_TAB_COLUMNS
                              WHERE TABLE_NAME = 'CERTIFICADO'
                                AND COLUMN_NAME = 'CNPJ'
                                AND NULLABLE = 'N';
                              IF v_count > 0 THEN
                                EXECUTE IMMEDIATE 'ALTER TABLE CERTIFICADO MODIFY (CNPJ NULL)';
                              END IF;
                            END;"));

            }
        }

    }
}
