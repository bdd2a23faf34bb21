-- Stands in for the Melneria database's integration procedure, which the Melneria sync plug-in
-- (NorviLio.Melneria) calls after writing TB_SYNC_USER and TB_SYNC_USER_ACCESS_CONTROL (the
-- plug-in creates those two tables itself). The stand-in only records each call with the number
-- of users and schedules it found. Plain MariaDB DDL, run inside the configured database.

CREATE TABLE spIntegracolaboradores_call (
  CALL_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CALLED_AT DATETIME NOT NULL,
  USERS INT,
  ACCESS_CONTROLS INT
);

CREATE PROCEDURE spIntegracolaboradores()
  INSERT INTO spIntegracolaboradores_call (CALLED_AT, USERS, ACCESS_CONTROLS)
  SELECT NOW(), (SELECT COUNT(*) FROM TB_SYNC_USER), (SELECT COUNT(*) FROM TB_SYNC_USER_ACCESS_CONTROL);
