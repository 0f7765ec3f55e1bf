-- TBUSERNOTIFICATION as the 069 DAOs write it: AbstractUserNotificationDAOImpl.Add inserts no KIND, so the
-- column (NOT NULL in the Informix script) takes 0 when the insert leaves it out. Safe to load again.
ALTER TABLE TBUSERNOTIFICATION MODIFY KIND SMALLINT NOT NULL DEFAULT 0;
