/*
 * Declares, for SQL Server, the ordered T-SQL changes that build and extend a digital-certificate
 * store, and supplies the connection they run on. The constructor calls GetScriptsFromPath with
 * 4850. That call passes three CommandsVersion objects to the inherited AddVersion, each holding a
 * chain of statements added with AddCommand. The first creates the CERTIFICADODIGITAL schema and
 * the CERTIFICADO table. The second adds columns, an index and the CERTIFICADOEMPRESA link table,
 * then fills that table from existing rows. The third adds more CNPJ columns to both tables and
 * makes the original CNPJ columns nullable. Later commands use objects that earlier ones create,
 * so the order of registration matters.
 */
using System.Data;
using System.Data.SqlClient;

namespace JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateColdCommands
{
    /// <summary>
    /// Concrete SQL Server configuration that keeps no fields of its own; its full command list is
    /// fixed once the constructor has run, and connection details come from the base class.
    /// </summary>
    public class SqlServerCertificateConfiguration : UpdateDatabaseConfiguration
    {
        /// <summary>
        /// Constant provider code, the same for every instance, overriding the base class member.
        /// </summary>
        public override int DbProvider => 2;

        /// <summary>
        /// Returns a new SqlConnection on every call, without opening it; each caller gets its own
        /// instance and must open and dispose it.
        /// </summary>
        public override IDbConnection CreateConnection()
        {
            // Reads the ConnectionString inherited from UpdateDatabaseConfiguration, so that value
            // has to be set before a connection is requested.
            return new SqlConnection(this.ConnectionString);
        }

        /// <summary>
        /// Registering here means every version is already in place when the object exists, before
        /// any caller asks for a connection or for commands.
        /// </summary>
        public SqlServerCertificateConfiguration()
        {
            // 4850 selects the only block of versions this class defines; any other value would
            // leave the configuration without commands.
            GetScriptsFromPath(4850);
        }

        /// <summary>
        /// Registers the command versions for the given number. 4850 is the only value that does
        /// anything; any other number returns without calling AddVersion. Calling it again with
        /// 4850 passes the same three versions to AddVersion a second time.
        /// </summary>
        public void GetScriptsFromPath(int versionNumber)
        {

            if (versionNumber == 4850)
            {
                // Version (4850, 0) is a single batch. The CREATE TABLE after CREATE SCHEMA
                // belongs to the same statement, so the table is created inside the new schema,
                // which DB_ACCESSADMIN owns. Unlike the later commands it has no existence check:
                // it expects neither the schema nor the table to exist and fails if run against a
                // database that already has them. ID is a UNIQUEIDENTIFIER clustered primary key,
                // and CNPJ starts as a nullable BIGINT.
                AddVersion(new CommandsVersion(4850, 0)
                    .AddCommand("CREATE SCHEMA [CERTIFICADODIGITAL] AUTHORIZATION [DB_ACCESSADMIN] " +
                                "CREATE TABLE [CERTIFICADODIGITAL].[CERTIFICADO](" +
                                "     [ID] [UNIQUEIDENTIFIER] NOT NULL," +
                                "     [CERTIFICADO] [VARBINARY](MAX)," +
                                "     [NOMEAMIGAVEL] [VARCHAR](500) NOT NULL," +
                                "     [DATAEXPIRACAO] [DATETIME2](7) NOT NULL," +
                                "     [ALERTA7DIAS] [DATETIME2](7) NOT NULL," +
                                "     [ALERTA15DIAS] [DATETIME2](7) NOT NULL," +
                                "     [ALERTA30DIAS] [DATETIME2](7) NOT NULL," +
                                "     [ALERTA45DIAS] [DATETIME2](7) NOT NULL," +
                                "     [SENHA] [VARCHAR](100) NULL," +
                                "     [ATIVO] [BIT] NOT NULL," +
                                "     [ESTADOATUAL] [TINYINT] NULL," +
                                "     [CNPJ] [BIGINT] NULL," +
                                "     [NOME] [VARCHAR](200) NULL," +
                                "     [CHAVECERTIFICADO] [VARCHAR](50) NULL," +
                                "     [CHAVESENHA][VARCHAR](50) NULL," +
                                " CONSTRAINT [PK_CERTIFICADO] PRIMARY KEY CLUSTERED " +
                                "(" +
                                "     [ID] ASC " +
                                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] " +
                                ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY] "));


                // Version (4850, 98176) guards each step so it can run on a database where parts
                // already exist. NUMEROSERIE is added before the index that uses it, because the
                // index command would fail without the column. The final INSERT seeds
                // CERTIFICADOEMPRESA from CERTIFICADO, copying ID and CNPJ. It skips rows whose
                // CNPJ is NULL and certificates that already have a link row. For example,
                // certificate A with CNPJ 123 and no link gets (A, 123), and certificate B with a
                // NULL CNPJ gets nothing. A rerun adds nothing for A because its link now exists.
                AddVersion(new CommandsVersion(4850, 98176)
                        .AddCommand(@"IF NOT EXISTS( SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CERTIFICADO' AND COLUMN_NAME = 'NUMEROSERIE')
                    BEGIN
                       ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADO] ADD NUMEROSERIE VARCHAR(100)
                    END;")
                        .AddCommand(@"IF NOT EXISTS( SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'CERTIFICADO' AND COLUMN_NAME = 'DATAALTERACAO')
                    BEGIN
                       ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADO] ADD DATAALTERACAO DATETIME2(7)
                    END;")
                        .AddCommand(@"IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(N'[CERTIFICADODIGITAL].[CERTIFICADO]') AND name = N'IX_CERTIFICADO_NUMEROSERIE')
                                CREATE NONCLUSTERED INDEX [IX_CERTIFICADO_NUMEROSERIE] ON [CERTIFICADODIGITAL].[CERTIFICADO]
                                (
                                    [NUMEROSERIE] ASC
                                )
                                WITH
                                (
                                    PAD_INDEX = OFF,
                                    STATISTICS_NORECOMPUTE = OFF,
                                    SORT_IN_TEMPDB = OFF,
                                    DROP_EXISTING = OFF,
                                    ONLINE = OFF,
                                    ALLOW_ROW_LOCKS = ON,
                                    ALLOW_PAGE_LOCKS = ON
                                ) ON [PRIMARY]")
                        .AddCommand(@"IF NOT EXISTS(SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[CERTIFICADODIGITAL].[CERTIFICADOEMPRESA]') AND type IN (N'U'))
                            BEGIN
                                CREATE TABLE [CERTIFICADODIGITAL].[CERTIFICADOEMPRESA]
                                (
                                    [ID] [BIGINT] IDENTITY(1,1) NOT NULL,
                                    [IDCERTIFICADO] [UNIQUEIDENTIFIER] NOT NULL,
                                    [CNPJEMPRESA] [BIGINT] NOT NULL,
                                    CONSTRAINT [PK_CERTIFICADOEMPRESA] PRIMARY KEY CLUSTERED
                                    (
                                        [ID] ASC
                                    )
                                    WITH
                                    (
                                        PAD_INDEX = OFF,
                                        STATISTICS_NORECOMPUTE = OFF,
                                        IGNORE_DUP_KEY = OFF,
                                        ALLOW_ROW_LOCKS = ON,
                                        ALLOW_PAGE_LOCKS = ON
                                    ) ON [PRIMARY]
                                ) ON [PRIMARY]
                            END;")
                        .AddCommand(@"INSERT INTO certificadodigital.CERTIFICADOEMPRESA (
                                        IDCERTIFICADO,
                                        CNPJEMPRESA
                                    )
                                    SELECT
                                        c.ID,
                                        c.CNPJ
                                    FROM certificadodigital.CERTIFICADO c
                                    WHERE 
                                        c.CNPJ IS NOT NULL
                                        AND NOT EXISTS (
                                            SELECT 1
                                            FROM certificadodigital.CERTIFICADOEMPRESA ce
                                            WHERE ce.IDCERTIFICADO = c.ID);"));

                // Version (4850, 99000) adds four nullable columns to each table: the STR column
                // as VARCHAR(14), BASE as BIGINT, ORDEM as INT and DV as TINYINT. Each addition is
                // checked by schema, table and column name, so a rerun skips columns that already
                // exist. The last two commands make CERTIFICADOEMPRESA.CNPJEMPRESA and
                // CERTIFICADO.CNPJ nullable, but only while INFORMATION_SCHEMA reports IS_NULLABLE
                // = 'NO'. A column that is already nullable is left alone. After this version,
                // neither column requires a value on new rows.
                AddVersion(new CommandsVersion(4850, 99000)
                                                    .AddCommand(
                                                        @"IF NOT EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADO' 
                                          AND COLUMN_NAME = 'CNPJSTR'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADO] 
                                        ADD [CNPJSTR] VARCHAR(14) NULL;
                                    END;")
                                                    .AddCommand(
                                                        @"IF NOT EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADO' 
                                          AND COLUMN_NAME = 'CNPJBASE'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADO] 
                                        ADD [CNPJBASE] BIGINT NULL;
                                    END;")
                                                    .AddCommand(
                                                        @"IF NOT EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADO' 
                                          AND COLUMN_NAME = 'CNPJORDEM'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADO] 
                                        ADD [CNPJORDEM] INT NULL;
                                    END;")
                                                    .AddCommand(
                                                        @"IF NOT EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADO' 
                                          AND COLUMN_NAME = 'CNPJDV'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADO] 
                                        ADD [CNPJDV] TINYINT NULL;
                                    END;")
                                                        .AddCommand(
                                                        @"IF NOT EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADOEMPRESA' 
                                          AND COLUMN_NAME = 'CNPJEMPRESASTR'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADOEMPRESA] 
                                        ADD [CNPJEMPRESASTR] VARCHAR(14) NULL;
                                    END;")
                                                    .AddCommand(
                                                        @"IF NOT EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADOEMPRESA' 
                                          AND COLUMN_NAME = 'CNPJEMPRESABASE'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADOEMPRESA] 
                                        ADD [CNPJEMPRESABASE] BIGINT NULL;
                                    END;")
                                                    .AddCommand(
                                                        @"IF NOT EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADOEMPRESA' 
                                          AND COLUMN_NAME = 'CNPJEMPRESAORDEM'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADOEMPRESA] 
                                        ADD [CNPJEMPRESAORDEM] INT NULL;
                                    END;")
                                                    .AddCommand(
                                                        @"IF NOT EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADOEMPRESA' 
                                          AND COLUMN_NAME = 'CNPJEMPRESADV'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADOEMPRESA] 
                                        ADD [CNPJEMPRESADV] TINYINT NULL;
                                    END;")
                                                    .AddCommand(
                                                        @"IF EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADOEMPRESA' 
                                          AND COLUMN_NAME = 'CNPJEMPRESA'
                                          AND IS_NULLABLE = 'NO'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADOEMPRESA] 
                                        ALTER COLUMN [CNPJEMPRESA] BIGINT NULL;
                                    END")
                                                    .AddCommand(
                                                        @"IF EXISTS (
                                        SELECT 1 
                                        FROM INFORMATION_SCHEMA.COLUMNS 
                                        WHERE TABLE_SCHEMA = 'CERTIFICADODIGITAL' 
                                          AND TABLE_NAME = 'CERTIFICADO' 
                                          AND COLUMN_NAME = 'CNPJ'
                                          AND IS_NULLABLE = 'NO'
                                    )
                                    BEGIN
                                        ALTER TABLE [CERTIFICADODIGITAL].[CERTIFICADO] 
                                        ALTER COLUMN [CNPJ] BIGINT NULL;
                                    END"));
            }
        }
    }
}
