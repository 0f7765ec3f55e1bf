-- ERP entry table for the entry documents database integration plugin (019): the columns its DAOs insert.
CREATE TABLE IF NOT EXISTS TBERPENTRY (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  DOCUMENTDATA LONGBLOB,
  STATUS SMALLINT,
  KIND SMALLINT
);
