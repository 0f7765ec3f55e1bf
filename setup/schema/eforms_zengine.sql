-- The log document columns of the older layout that today's inserts no longer write (the key and issuer are kept in
-- ACCESSKEY/CNPJEMIT*): nullable, so that TBLOGDOCUMENT takes the engine's rows.
ALTER TABLE TBLOGDOCUMENT MODIFY DOCUMENTKEY1 BIGINT NULL, MODIFY DOCUMENTKEY2 BIGINT NULL, MODIFY DOCUMENTKEY3 INTEGER NULL,
  MODIFY CNPJEMIT BIGINT NULL, MODIFY DOCUMENTNUMBERCUT DECIMAL(30) NULL;
