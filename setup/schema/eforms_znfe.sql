-- Columns of the older layout that the NFe/MDFe issuing chain's inserts no longer write (nullable): the statistics
-- issuer CNPJ, written today split into CNPJBASE/CNPJORDEM/CNPJDV/CNPJSTR.
ALTER TABLE TBSTATISTICS MODIFY CNPJ BIGINT NULL;
