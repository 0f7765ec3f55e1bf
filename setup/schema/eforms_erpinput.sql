-- ERP input table for the Connector's database input (a database input connection names it): the columns its DAOs
-- read and write back (STATUS 1 once a row is taken).
CREATE TABLE IF NOT EXISTS TBERPINPUT (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  DOCUMENTDATA LONGBLOB,
  STATUS SMALLINT,
  JOB VARCHAR(60),
  DOCUMENTUSER VARCHAR(100),
  KIND SMALLINT
);
