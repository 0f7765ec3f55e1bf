/*
 * Registers the schema for export requests on Informix, Oracle and SQL Server. It creates three
 * tables linked by foreign keys: tbRequest, then tbRequestInstance pointing to it through
 * requestid, then tbRequestDocument pointing to an instance through requestInstanceId. Each
 * provider class passes a single CommandsVersion(4850, 0) batch to AddVersion from its
 * constructor. Parents are created before children so each foreign key can reference an existing
 * table. The dialects generate keys differently: Informix uses SERIAL8, Oracle uses a sequence and
 * a before-insert trigger per table, and SQL Server uses IDENTITY(1,1). All three index
 * tbRequestInstance on requestInstanceStatus.
 */
using System.Data;
using IBM.Data.Informix;
using System.Data.SqlClient;
using System.Data.OracleClient;
using JalvaTec.eForms.UpdateDatabase.Business.Configuration;

namespace JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateColdExportCommands
{
    /// <summary>
    /// Informix version of the export tables. Blob columns are stored in the standarddbsblob space,
    /// the status index goes in standarddbsidx1, and each table is switched to row-level locking
    /// after it is created.
    /// </summary>
    public class InformixColdExportConfiguration : UpdateDatabaseConfiguration
    {
        /// <summary>
        /// Returns DataProvider.Informix as the int the base class declares.
        /// </summary>
        public override int DbProvider
        {
            get { return (int)DataProvider.Informix; }
        }

        /// <summary>
        /// Returns a new, unopened IfxConnection on each call. The caller opens and disposes it.
        /// </summary>
        public override IDbConnection CreateConnection()
        {
            return new IfxConnection(this.ConnectionString);
        }

        /// <summary>
        /// The single batch is registered here, so the configuration is complete once construction
        /// ends.
        /// </summary>
        public InformixColdExportConfiguration()
        {
            GetScriptColdExport(4850);
        }

        /// <summary>
        /// Only 4850 adds the batch. Any other value adds nothing.
        /// </summary>
        private void GetScriptColdExport(int versionNumber)
        {
            if (versionNumber == 4850)
            {
                // SERIAL8 assigns the next key when an insert supplies 0 or leaves the key out.
                // The primary keys and named foreign keys are added with separate ALTER statements
                // after each CREATE, and the order matters because tbRequestInstance's key must
                // exist before tbRequestDocument can reference it. requestid is nullable, so an
                // instance row can exist without a request. Every tbRequestDocument column is NOT
                // NULL, so a document row needs its instance, data, documentId and fileName.
                AddVersion(new CommandsVersion(4850, 0)
                                .AddCommand("CREATE TABLE tbRequest( " +
                                            "requestId SERIAL8 NOT NULL, " +
                                            "requestname varchar(100), " +
                                            "coldConnectionId int8, " +
                                            "requestDate DATETIME YEAR TO FRACTION(5), " +
                                            "finishDate DATETIME YEAR TO FRACTION(5), " +
                                            "username varchar(50), " +
                                            "domain varchar(255), " +
                                            "requestStatus SMALLINT, " +
                                            "requestData byte in standarddbsblob, " +
                                            "requestDistributed SMALLINT " +
                                            ");")
                                .AddCommand(@"ALTER TABLE tbRequest ADD CONSTRAINT PRIMARY KEY (requestId);")
                                .AddCommand(@"alter table tbRequest modify lock mode (ROW);")
                                .AddCommand("CREATE TABLE tbRequestInstance( " +
                                            "requestinstanceid SERIAL8 NOT NULL, " +
                                            "requestid int8, " +
                                            "instanceid int8, " +
                                            "filename varchar(255), " +
                                            "requestInstanceStatus SMALLINT NOT NULL, " +
                                            "requestData byte in standarddbsblob " +
                                            ");")
                                .AddCommand(@"ALTER TABLE tbRequestInstance ADD CONSTRAINT PRIMARY KEY (requestinstanceid);")
                                .AddCommand(@"ALTER TABLE tbRequestInstance ADD CONSTRAINT FOREIGN KEY (requestid) REFERENCES tbRequest (requestid) CONSTRAINT FK_tbRequestInstance_tbRequest;")
                                .AddCommand(@"alter table tbRequestInstance modify lock mode (ROW);")
                                .AddCommand("CREATE TABLE tbRequestDocument( " +
                                            "requestDocumentId SERIAL8 NOT NULL, " +
                                            "requestInstanceId int8 NOT NULL, " +
                                            "documentData byte in standarddbsblob NOT NULL, " +
                                            "documentId int8 NOT NULL, " +
                                            "fileName varchar(255) NOT NULL " +
                                            ");")
                                .AddCommand(@"ALTER TABLE tbRequestDocument ADD CONSTRAINT PRIMARY KEY (requestDocumentId);")
                                .AddCommand(@"ALTER TABLE tbRequestDocument ADD CONSTRAINT FOREIGN KEY (requestInstanceId) REFERENCES tbRequestInstance (requestInstanceId) CONSTRAINT FK_tbRequestDocument_tbRequestInstance;")
                                .AddCommand(@"alter table tbRequestDocument modify lock mode (ROW); ")
                                .AddCommand(@"CREATE INDEX ix_tbRequestInstance_1 ON tbRequestInstance (requestInstanceStatus) in standarddbsidx1;"));
            }
        }

    }

    /// <summary>
    /// Oracle version of the export tables. Keys are NUMBER(20,0), blobs are BLOB, and
    /// requestDistributed is NUMBER(1,0).
    /// </summary>
    public class OracleColdExportConfiguration : UpdateDatabaseConfiguration
    {
        /// <summary>
        /// Returns DataProvider.OracleClient as an int.
        /// </summary>
        public override int DbProvider
        {
            get { return (int)DataProvider.OracleClient; }
        }

        /// <summary>
        /// Returns a new, unopened OracleConnection on each call. The caller owns and disposes it.
        /// </summary>
        public override IDbConnection CreateConnection()
        {
            return new OracleConnection(this.ConnectionString);
        }

        /// <summary>
        /// Registers the single batch during construction.
        /// </summary>
        public OracleColdExportConfiguration()
        {
            GetScriptColdExport(4850);
        }

        /// <summary>
        /// Unlike the Informix and certificate classes, this method is public, so other code can
        /// call it after construction. Only 4850 registers anything.
        /// </summary>
        public void GetScriptColdExport(int versionNumber)
        {
            // Each table is created with its primary key and foreign key inline. Its sequence and
            // trigger come right after, and an ALTER TRIGGER ENABLE switches the trigger on
            // explicitly after it is created. tbRequestDocument comes after tbRequestInstance
            // because its foreign key references requestinstanceid.
            if (versionNumber == 4850)
            {
                // Each trigger fills the key from its sequence only when the insert leaves the key
                // NULL, so callers may still supply an explicit id. With CACHE 20 and NOORDER, the
                // keys are unique but can have gaps, for example after a restart drops cached
                // values, so code must not rely on them being consecutive. Each trigger statement
                // ends with the semicolon after END that the PL/SQL block needs. The requestid foreign-key
                // column gets its own index, FK_TBREQUESTINSTANCE_1, and the status index is
                // created last. The document foreign key uses the shortened name
                // FK_tbRequestDoc_tbReqInstance.
                AddVersion(new CommandsVersion(4850, 0)
                    .AddCommand("CREATE TABLE tbRequest( " +
                                "\trequestId number(20,0) NOT NULL ENABLE, " +
                                "requestname varchar2(100), " +
                                "coldConnectionId number(20,0), " +
                                "requestDate TIMESTAMP (6), " +
                                "finishDate TIMESTAMP (6), " +
                                "username varchar2(50), " +
                                "domain varchar2(255), " +
                                "requestStatus number(5,0), " +
                                "requestData blob, " +
                                "requestDistributed number(1,0), " +
                                "CONSTRAINT PK_tbRequest PRIMARY KEY (requestId) ENABLE " +
                                ")")
                    .AddCommand("CREATE SEQUENCE tbRequest_SEQ  " +
                                "MINVALUE 1 " +
                                "MAXVALUE 999999999999999999999999999 " +
                                "INCREMENT BY 1 " +
                                "START WITH 1 " +
                                "CACHE 20 " +
                                "NOORDER  " +
                                "NOCYCLE")
                    .AddCommand("CREATE OR REPLACE TRIGGER  tbRequest_BI " +
                                "BEFORE INSERT ON tbRequest " +
                                "FOR EACH ROW " +
                                "  WHEN (new.requestId IS NULL) " +
                                "BEGIN " +
                                "  SELECT tbRequest_SEQ.NEXTVAL " +
                                "INTO :new.requestId " +
                                "FROM dual; " +
                                "END;")
                    .AddCommand(@"ALTER TRIGGER  tbRequest_BI ENABLE ")
                    .AddCommand("CREATE TABLE tbRequestInstance( " +
                                "requestinstanceid number(20,0) NOT NULL ENABLE, " +
                                "requestid number(20,0), " +
                                "instanceid number(20,0), " +
                                "filename varchar2(255), " +
                                "requestInstanceStatus number(5,0) NOT NULL ENABLE, " +
                                "requestData blob, " +
                                "CONSTRAINT PK_tbRequestInstance PRIMARY KEY (requestinstanceid) ENABLE, " +
                                "CONSTRAINT FK_tbRequestInstance_tbRequest FOREIGN KEY(requestid) " +
                                "  REFERENCES tbRequest (requestId) ENABLE " +
                                ") ")
                    .AddCommand(@" create index FK_TBREQUESTINSTANCE_1 on TBREQUESTINSTANCE (requestid)")
                    .AddCommand(" CREATE SEQUENCE tbRequestInstance_SEQ  " +
                                "MINVALUE 1 " +
                                "MAXVALUE 999999999999999999999999999 " +
                                "INCREMENT BY 1 " +
                                "START WITH 1 " +
                                "CACHE 20 " +
                                "NOORDER  " +
                                "NOCYCLE")
                    .AddCommand("CREATE OR REPLACE TRIGGER  tbRequestInstance_BI " +
                                "BEFORE INSERT ON tbRequestInstance " +
                                "FOR EACH ROW " +
                                "  WHEN (new.requestInstanceId IS NULL) " +
                                "BEGIN " +
                                "  SELECT tbRequestInstance_SEQ.NEXTVAL " +
                                "INTO :new.requestInstanceId " +
                                "FROM dual; " +
                                "END;")
                    .AddCommand(@" ALTER TRIGGER  tbRequestInstance_BI ENABLE")
                    .AddCommand("CREATE TABLE tbRequestDocument( " +
                                "requestDocumentId number(20,0) NOT NULL ENABLE, " +
                                "requestInstanceId number(20,0) NOT NULL ENABLE, " +
                                "documentData blob NOT NULL ENABLE, " +
                                "documentId number(20,0) NOT NULL ENABLE, " +
                                "fileName varchar2(255) NOT NULL ENABLE, " +
                                "CONSTRAINT PK_tbRequestDocument PRIMARY KEY (requestDocumentId) ENABLE, " +
                                "CONSTRAINT FK_tbRequestDoc_tbReqInstance FOREIGN KEY(requestInstanceId) " +
                                "  REFERENCES tbRequestInstance (requestinstanceid) ENABLE " +
                                ")")
                    .AddCommand("CREATE SEQUENCE tbRequestDocument_SEQ  " +
                                "MINVALUE 1 " +
                                "MAXVALUE 999999999999999999999999999 " +
                                "INCREMENT BY 1 " +
                                "START WITH 1 " +
                                "CACHE 20 " +
                                "NOORDER  " +
                                "NOCYCLE")
                    .AddCommand("CREATE OR REPLACE TRIGGER tbRequestDocument_BI " +
                                "BEFORE INSERT ON tbRequestDocument " +
                                "FOR EACH ROW " +
                                "  WHEN (new.requestDocumentId IS NULL) " +
                                "BEGIN " +
                                "  SELECT tbRequestDocument_SEQ.NEXTVAL " +
                                "INTO :new.requestDocumentId " +
                                "FROM dual; " +
                                "END;")
                    .AddCommand(@"ALTER TRIGGER tbRequestDocument_BI ENABLE")
                    .AddCommand(@"CREATE INDEX IX_TBREQUESTINSTANCE_1 ON TBREQUESTINSTANCE (requestInstanceStatus)"));
            }

        }

    }

    /// <summary>
    /// SQL Server version of the export tables. It uses bracketed names, bigint IDENTITY keys,
    /// varbinary(max) blobs, tinyint status columns and a bit for requestDistributed.
    /// </summary>
    public class SqlServerColdExportConfiguration : UpdateDatabaseConfiguration
    {
        /// <summary>
        /// Returns DataProvider.SqlServer as an int.
        /// </summary>
        public override int DbProvider
        {
            get { return (int)DataProvider.SqlServer; }
        }

        /// <summary>
        /// Returns a new, unopened SqlConnection on each call. The caller opens and disposes it.
        /// </summary>
        public override IDbConnection CreateConnection()
        {
            return new SqlConnection(this.ConnectionString);
        }

        /// <summary>
        /// Registers the single batch during construction.
        /// </summary>
        public SqlServerColdExportConfiguration()
        {
            GetScriptColdExport(4850);
        }

        /// <summary>
        /// Public like the Oracle method. Only versionNumber 4850 adds the batch.
        /// </summary>
        public void GetScriptColdExport(int versionNumber)
        {
            if (versionNumber == 4850)
            {
                // IDENTITY(1,1) numbers the first row 1 and adds 1 for each insert, so inserts
                // leave the key columns out. Each primary key is clustered. Each foreign key is
                // added WITH CHECK and then switched on by CHECK CONSTRAINT, and because both
                // tables are new and empty, the check passes. Both foreign-key columns get
                // nonclustered indexes. The status index INCLUDEs requestid, so a query that
                // filters tbRequestInstance by status and reads only requestid can be answered
                // from that index. requestStatus and requestInstanceStatus, as tinyint, hold 0 to
                // 255.
                AddVersion(new CommandsVersion(4850, 0)
                                .AddCommand("CREATE TABLE [tbRequest]( " +
                                            "[requestId] [bigint] IDENTITY(1,1) NOT NULL, " +
                                            "[requestname] [varchar](100) NULL, " +
                                            "[coldConnectionId] [bigint] NULL, " +
                                            "[requestDate] [datetime] NULL, " +
                                            "[finishDate] [datetime] NULL, " +
                                            "[username] [varchar](50) NULL, " +
                                            "[domain] [varchar](255) NULL, " +
                                            "[requestStatus] [tinyint] NULL, " +
                                            "[requestData] [varbinary](max) NULL, " +
                                            "[requestDistributed] [bit] NULL, " +
                                            "CONSTRAINT [PK_tbRequest] PRIMARY KEY CLUSTERED  " +
                                            "( " +
                                            "[requestId] ASC " +
                                            ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                                            ") ON [PRIMARY]")
                                .AddCommand("CREATE TABLE [tbRequestInstance]( " +
                                            "[requestinstanceid] [bigint] IDENTITY(1,1) NOT NULL, " +
                                            "[requestid] [bigint] NULL, " +
                                            "[instanceid] [bigint] NULL, " +
                                            "[filename] [varchar](255) NULL, " +
                                            "[requestInstanceStatus] [tinyint] NOT NULL, " +
                                            "[requestData] [varbinary](max) NULL, " +
                                            "CONSTRAINT [PK_tbRequestInstance] PRIMARY KEY CLUSTERED  " +
                                            "( " +
                                            "[requestinstanceid] ASC " +
                                            ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                                            ") ON [PRIMARY]")
                                .AddCommand("ALTER TABLE [tbRequestInstance]  WITH CHECK ADD  CONSTRAINT [FK_tbRequestInstance_tbRequest] " +
                                            "FOREIGN KEY([requestid]) REFERENCES [tbRequest] ([requestId])")
                                .AddCommand(@"ALTER TABLE [tbRequestInstance] CHECK CONSTRAINT [FK_tbRequestInstance_tbRequest]")
                                .AddCommand("CREATE TABLE [tbRequestDocument]( " +
                                            "[requestDocumentId] [bigint] IDENTITY(1,1) NOT NULL, " +
                                            "[requestInstanceId] [bigint] NOT NULL, " +
                                            "[documentData] [varbinary](max) NOT NULL, " +
                                            "[documentId] [bigint] NOT NULL, " +
                                            "[fileName] [varchar](255) NOT NULL, " +
                                            "CONSTRAINT [PK_tbRequestDocument] PRIMARY KEY CLUSTERED  " +
                                            "( " +
                                            "\t[requestDocumentId] ASC " +
                                            ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY] " +
                                            ") ON [PRIMARY]")
                                .AddCommand("ALTER TABLE [tbRequestDocument]  WITH CHECK ADD  CONSTRAINT [FK_tbRequestDocument_tbRequestInstance] " +
                                            "FOREIGN KEY([requestInstanceId]) REFERENCES [tbRequestInstance] ([requestinstanceid])")
                                .AddCommand(@"ALTER TABLE [tbRequestDocument] CHECK CONSTRAINT [FK_tbRequestDocument_tbRequestInstance]")
                                .AddCommand("CREATE NONCLUSTERED INDEX [FK_TBREQUESTINSTANCE_1] ON [TBREQUESTINSTANCE]  " +
                                            "( " +
                                            "\t[REQUESTID] ASC " +
                                            ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)")
                                .AddCommand(" CREATE NONCLUSTERED INDEX [FK_TBREQUESTDOCUMENT_1] ON [TBREQUESTDOCUMENT]  " +
                                            "( " +
                                            "\t[REQUESTINSTANCEID] ASC " +
                                            ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)")
                                .AddCommand("CREATE NONCLUSTERED INDEX IX_TBREQUESTINSTANCE_1 ON [tbRequestInstance]  " +
                                            "( " +
                                            "\t[requestInstanceStatus] " +
                                            ") INCLUDE ([requestid])"));
            }

        }
    }
}
