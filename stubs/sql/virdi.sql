-- Stands in for the Virdi access-control database (a SQL Server database): the tables that the
-- Virdi sync plug-in (NorviLio.Virdi) reads and writes, with the columns its classes and SQL
-- use. Plain MariaDB DDL, run inside the database the plug-in configuration names.

CREATE TABLE tUser (
  L_ID INT NOT NULL PRIMARY KEY,
  C_Name VARCHAR(30),
  C_Unique VARCHAR(20),
  L_Type INT,
  C_RegDate VARCHAR(16),
  L_OptDateLimit INT,
  C_DateLimit VARCHAR(16),
  L_AccessType INT,
  C_Password VARCHAR(255),
  L_Identify INT,
  L_VerifyLevel INT,
  C_AccessGroup VARCHAR(24),
  C_PassbackStatus VARCHAR(255),
  C_RemotePW VARCHAR(255),
  L_WrongCount INT,
  L_LogonLocked INT,
  C_LogonDateTime VARCHAR(14),
  C_UdatePassword VARCHAR(14),
  C_MustChgPwd VARCHAR(1),
  L_ExceptPassback INT,
  L_VOIPUsed INT,
  L_DoorOpen INT,
  L_AutoAnswer INT,
  L_EnableMeta1 INT,
  L_RingCount1 INT,
  C_LoginID1 VARCHAR(255),
  C_SipAddr1 VARCHAR(255),
  L_EnableMeta2 INT,
  L_RingCount2 INT,
  C_LoginID2 VARCHAR(255),
  C_SipAddr2 VARCHAR(255),
  C_UserMessage VARCHAR(255),
  L_Blacklist INT,
  L_IsNotice INT,
  C_Notice VARCHAR(255),
  C_PassbackTime VARCHAR(14),
  L_DataCheck INT,
  L_Partition INT,
  L_FaceIdentify INT,
  B_DuressFinger BLOB,
  L_AuthValue INT,
  L_RegServer INT
);

CREATE TABLE tEmploye (
  L_UID INT NOT NULL PRIMARY KEY,
  C_IncludeDate VARCHAR(8),
  C_RetiredDate VARCHAR(8),
  C_Office VARCHAR(30),
  C_Post VARCHAR(30),
  C_Staff VARCHAR(30),
  C_Authority VARCHAR(4),
  C_Work VARCHAR(4),
  C_Money VARCHAR(4),
  C_Meal VARCHAR(4),
  C_Phone VARCHAR(255),
  C_Email VARCHAR(255),
  C_Address VARCHAR(255),
  C_Remark VARCHAR(255)
);

CREATE TABLE tVisitor (
  L_UID INT NOT NULL PRIMARY KEY,
  C_Office VARCHAR(30),
  C_Post VARCHAR(30),
  C_Target VARCHAR(30),
  C_Goal VARCHAR(255),
  C_Company VARCHAR(30),
  C_Info VARCHAR(255),
  C_Phone VARCHAR(255),
  C_Email VARCHAR(255),
  C_Address VARCHAR(255),
  C_Remark VARCHAR(255)
);

CREATE TABLE iUserCard (
  C_CardNum VARCHAR(24) NOT NULL PRIMARY KEY,
  L_UID INT,
  L_DataCheck INT
);

CREATE TABLE iUserFinger (
  L_UID INT NOT NULL,
  L_FingerID INT,
  B_TextFIR BLOB
);

CREATE TABLE tChangedInfo (
  C_CreateTime VARCHAR(14) NOT NULL,
  L_Target INT NOT NULL,
  L_Procedure INT NOT NULL,
  L_TargetID INT NOT NULL,
  C_TargetCode VARCHAR(30),
  PRIMARY KEY (C_CreateTime, L_Target, L_Procedure, L_TargetID)
);

CREATE TABLE cOffice (C_Code VARCHAR(30) NOT NULL PRIMARY KEY, C_Name VARCHAR(30));
CREATE TABLE cPost (C_Code VARCHAR(30) NOT NULL PRIMARY KEY, C_Name VARCHAR(30));
CREATE TABLE cStaff (C_Code VARCHAR(30) NOT NULL PRIMARY KEY, C_Name VARCHAR(30));

CREATE TABLE cAccessGroup (
  C_Code VARCHAR(24) NOT NULL PRIMARY KEY,
  C_Name VARCHAR(255),
  L_Flag INT,
  C_Remark VARCHAR(255)
);
