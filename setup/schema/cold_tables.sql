-- Cold (archive) database: the fixed tables the Cold DAO creates at run time on the other engines (Informix/SQL Server
-- CreateBasicDBStructure, CreateFileGeneratorTables, CreateColdUpdateReportTables), in MariaDB form. The per-connection
-- document tables (<table>, <table>_EVT, nullify and delivery-receipt tables) stay created at run time from their
-- metadata. Safe to load again.
CREATE TABLE IF NOT EXISTS Mascaras (
  Nome VARCHAR(50) NOT NULL PRIMARY KEY,
  Arquivo LONGBLOB NOT NULL,
  Data DATE NOT NULL,
  Descricao VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS tbRequest (
  requestId BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  requestname VARCHAR(100),
  coldConnectionId BIGINT,
  requestDate DATETIME(3),
  finishDate DATETIME(3),
  username VARCHAR(50),
  domain VARCHAR(255),
  requestStatus SMALLINT,
  requestData LONGBLOB,
  requestDistributed SMALLINT
);

CREATE TABLE IF NOT EXISTS tbRequestInstance (
  requestinstanceid BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  requestid BIGINT,
  instanceid BIGINT,
  filename VARCHAR(255),
  requestInstanceStatus SMALLINT NOT NULL,
  requestData LONGBLOB,
  CONSTRAINT FK_tbRequestInstance_tbRequest FOREIGN KEY (requestid) REFERENCES tbRequest (requestId)
);

CREATE TABLE IF NOT EXISTS tbRequestDocument (
  requestDocumentId BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  requestInstanceId BIGINT NOT NULL,
  documentData LONGBLOB NOT NULL,
  documentId BIGINT NOT NULL,
  fileName VARCHAR(255) NOT NULL,
  CONSTRAINT FK_tbRequestDocument_tbRequestInstance FOREIGN KEY (requestInstanceId) REFERENCES tbRequestInstance (requestinstanceid)
);

CREATE TABLE IF NOT EXISTS TBCOLDUPDATEREPORT (
  ID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TYPEENTRY VARCHAR(20) NOT NULL,
  ERPINTEGRATION VARCHAR(20),
  DHINTEGRATION DATETIME,
  DHPROCESS DATETIME,
  COLDID BIGINT NOT NULL,
  PROCESSID BIGINT NOT NULL,
  DOCUMENTKEY VARCHAR(44) NOT NULL,
  STATUS SMALLINT NOT NULL,
  KIND SMALLINT NOT NULL,
  STARTDATE DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE INDEX IF NOT EXISTS IDX_TBCOLDUPDATEREPORT_STATUS ON TBCOLDUPDATEREPORT (STATUS);
