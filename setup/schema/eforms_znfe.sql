-- Columns of the older layout that the NFe/MDFe issuing chain's inserts no longer write (nullable): the statistics
-- issuer CNPJ, written today split into CNPJBASE/CNPJORDEM/CNPJDV/CNPJSTR.
ALTER TABLE TBSTATISTICS MODIFY CNPJ BIGINT NULL;
-- The SEFAZ service status requests a job's "-ped-status" file queues (the central ambient's status manager answers
-- them): columns as the process DAO writes and reads them.
CREATE TABLE IF NOT EXISTS TBSEFAZSERVICESTATUS (
  ID BIGINT AUTO_INCREMENT UNIQUE NOT NULL,
  IDFILIAL BIGINT NOT NULL,
  KINDFILIAL SMALLINT NOT NULL,
  CONSULTXML LONGTEXT,
  STATUS SMALLINT NOT NULL,
  CONSULTDATE DATETIME(3),
  RETXML LONGTEXT,
  CNPJSTR VARCHAR(14),
  CNPJBASE BIGINT,
  CNPJORDEM INT,
  CNPJDV SMALLINT,
  PRIMARY KEY (ID)
);
