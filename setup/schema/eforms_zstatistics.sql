-- The statistics rows the New Connector writes carry the issuer CNPJ in its split columns (CNPJSTR, CNPJBASE, CNPJORDEM,
-- CNPJDV of eforms_updates.sql); the whole-number CNPJ column of the older layout is no longer written (nullable).
ALTER TABLE TBSTATISTICS MODIFY CNPJ BIGINT NULL;
