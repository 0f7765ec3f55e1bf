-- Process ids of the CTe engine (New Connector): its NHibernate map takes TBPROCESS.PROCESSID as native, on MariaDB
-- the database's own (AUTO_INCREMENT, read back with LAST_INSERT_ID()), as the print-confirmation processes it opens.
ALTER TABLE TBPROCESS MODIFY PROCESSID BIGINT NOT NULL AUTO_INCREMENT;
