-- What the New Connector's NHibernate mappings (075/003) need of the tables the CT-e filter stores a process, its
-- data and its log document in: ProcessVOMap, ProcessDataVOMap and LogDocumentVOMap draw their ids by generator
-- "native" (an identity column on MariaDB; explicit ids, as the 069 MySQL DAOs' sequences give, are still taken),
-- and LogDocumentVOMap keeps the access key in ACCESSKEY and the issuer in CNPJEMITSTR/BASE/ORDEM/DV, writing none
-- of the split key columns, which then read 0. Safe to load again.
ALTER TABLE TBPROCESSDATA MODIFY PROCESSDATAID BIGINT NOT NULL AUTO_INCREMENT;
ALTER TABLE TBPROCESS MODIFY PROCESSID BIGINT NOT NULL AUTO_INCREMENT;
ALTER TABLE TBLOGDOCUMENT MODIFY LOGDOCID BIGINT NOT NULL AUTO_INCREMENT;
ALTER TABLE TBLOGDOCUMENT
  ALTER DOCUMENTKEY1 SET DEFAULT 0,
  ALTER DOCUMENTKEY2 SET DEFAULT 0,
  ALTER DOCUMENTKEY3 SET DEFAULT 0,
  ALTER CNPJEMIT SET DEFAULT 0,
  ALTER DOCUMENTNUMBERCUT SET DEFAULT 0;
