-- Lot ids: TBLOTS.LOTID is the database's own (the CTe engine's NHibernate map takes it as native/identity,
-- 069's MySQL event DAO reads it back with LAST_INSERT_ID()).
ALTER TABLE TBLOTS MODIFY LOTID BIGINT NOT NULL AUTO_INCREMENT;
