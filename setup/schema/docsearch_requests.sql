-- DocSearch (050/062/084): the queue of SEFAZ searches, one table per JalvaTec.DocSearch.config item
-- (its tableName). Columns follow 084's DocSearchRequest as 062's automapping names them; Status holds
-- DocSearchRequestStatusEnum (0 unprocessed, 1 processing, 2 finished).
CREATE TABLE IF NOT EXISTS TBDOCSEARCHREQUEST (
  ProtocolID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GroupID INT NOT NULL DEFAULT 0,
  Identify VARCHAR(255) NULL,
  HeaderIn LONGTEXT NULL,
  MessageIn LONGTEXT NULL,
  MessageOut LONGTEXT NULL,
  Status INT NOT NULL DEFAULT 0,
  Created DATETIME NOT NULL,
  KEY IX_TBDOCSEARCHREQUEST_STATUS (Status)
);
