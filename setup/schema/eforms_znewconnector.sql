-- What the New Connector's NHibernate mappings write on MySQL/MariaDB (075): the statistics rows carry the issuer CNPJ
-- in its split columns (CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV of eforms_updates.sql), so the whole-number CNPJ column of
-- the older layout is no longer written (nullable); processes and their data get their ids from the database
-- (native ids are identity columns on MySQL).
ALTER TABLE TBSTATISTICS MODIFY CNPJ BIGINT NULL;
ALTER TABLE TBPROCESSDATA MODIFY PROCESSDATAID BIGINT NOT NULL AUTO_INCREMENT;
ALTER TABLE TBPROCESS MODIFY PROCESSID BIGINT NOT NULL AUTO_INCREMENT;
