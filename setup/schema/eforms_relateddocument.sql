-- The sequence the MySQL LogDocument DAO of 069 draws related-document ids from (TBRELATEDDOCUMENT.ID), as the
-- Oracle and Informix DAOs draw them from TBRELATEDDOCUMENT_SEQ. Safe to load again.
CREATE SEQUENCE IF NOT EXISTS TBRELATEDDOCUMENT_SEQ START WITH 1 INCREMENT BY 1;
