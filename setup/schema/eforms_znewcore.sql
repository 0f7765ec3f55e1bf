-- Process ids of the CTe engine (New Connector): its NHibernate map takes TBPROCESS.PROCESSID as native, on MariaDB
-- the database's own (AUTO_INCREMENT, read back with LAST_INSERT_ID()), as the print-confirmation processes it opens.
-- 069's MySQL DAO draws its process ids from TBPROCESS_SEQ (eforms_sequences.sql); the database's own ids start
-- far above them so the two never meet.
ALTER TABLE TBPROCESS MODIFY PROCESSID BIGINT NOT NULL AUTO_INCREMENT, AUTO_INCREMENT = 1000000000;
