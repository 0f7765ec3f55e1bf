-- Lot ids: TBLOTS.LOTID is the database's own (the CTe engine's NHibernate map takes it as native/identity,
-- 069's MySQL event DAO reads it back with LAST_INSERT_ID()).
ALTER TABLE TBLOTS MODIFY LOTID BIGINT NOT NULL AUTO_INCREMENT;

-- Database cleaning and adjust settings and history (069 DbCleaningDAO; on MariaDB the settings and the history
-- are read and written, no job or procedure runs them).
CREATE TABLE IF NOT EXISTS TBPARLIMDOCS (
  BulkLogged SMALLINT,
  DiaVidDoc INT NOT NULL,
  DirBkpTLog VARCHAR(255),
  LimTLog SMALLINT,
  NomJobTLog VARCHAR(255),
  PreserveRejecteds SMALLINT,
  QtdRegLimLoo INT NOT NULL,
  TipLimTLog VARCHAR(10),
  TotDiaExc INT NOT NULL,
  MsgLog SMALLINT,
  TemAtrLoo DATETIME(3),
  Version VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS TBPARMANDB (
  DirBkpTLog VARCHAR(255),
  LimTLog SMALLINT,
  NomJobTLog VARCHAR(255),
  TipLimTLog VARCHAR(10),
  Version VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS TBLOGLIMPDOCS (
  IdLimpDocs BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  HorIniLim DATETIME(3),
  HorFimLim DATETIME(3),
  DiaVidDoc INT,
  BulkLogged SMALLINT,
  LimTLog SMALLINT,
  TipLimTLog VARCHAR(10),
  DirBkpTLog VARCHAR(255),
  NomjobTLog VARCHAR(255),
  PreserveRejecteds SMALLINT,
  StatusAtual VARCHAR(100),
  TotLoopDocumentos BIGINT DEFAULT 0,
  TotLoopDocInvalidos BIGINT DEFAULT 0,
  TotExcTbLogDocument BIGINT DEFAULT 0,
  TotExcTbLogDocumentStatus BIGINT DEFAULT 0,
  TotExcTbLogDocMessage BIGINT DEFAULT 0,
  TotExcTbLogDocumentAction BIGINT DEFAULT 0,
  TotExcTbLogDocumentPrinted BIGINT DEFAULT 0,
  TotExcTbLogFilterDocument BIGINT DEFAULT 0,
  TotExcTbProcess BIGINT DEFAULT 0,
  TotExcTbProcessData BIGINT DEFAULT 0,
  TotExcTbProcessLots BIGINT DEFAULT 0,
  TotExcTbLots BIGINT DEFAULT 0,
  TotExcTbEvent BIGINT DEFAULT 0,
  TotExcTbImpression BIGINT DEFAULT 0,
  TotExcTbRelatedDocument BIGINT DEFAULT 0,
  TotExcTBENTRYDOCUMENT BIGINT DEFAULT 0
);

CREATE TABLE IF NOT EXISTS TBLOGMSGS (
  IdLogMSg BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdLOGLIMPDOCS BIGINT,
  HorLog DATETIME(3),
  TxtMsg VARCHAR(4000)
);
