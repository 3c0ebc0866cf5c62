-- The server's store, made at first start after pol.sql: the app's tables hold the rows of every agency, so
-- those without an AgencyID get one here. Log holds one row per change of a row the app keeps in step (the
-- triggers on those tables fill it); the other tables keep what candidates send.
ALTER TABLE Job ADD COLUMN AgencyID INTEGER NOT NULL DEFAULT 0;
ALTER TABLE CatJobs ADD COLUMN AgencyID INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Industry ADD COLUMN AgencyID INTEGER NOT NULL DEFAULT 0;
ALTER TABLE AttributeItem ADD COLUMN AgencyID INTEGER NOT NULL DEFAULT 0;
ALTER TABLE AttribJob ADD COLUMN AgencyID INTEGER NOT NULL DEFAULT 0;
ALTER TABLE NewStory ADD COLUMN AgencyID INTEGER NOT NULL DEFAULT 0;
ALTER TABLE Contact ADD COLUMN AgencyID INTEGER NOT NULL DEFAULT 0;
CREATE TABLE Log (Seq INTEGER PRIMARY KEY AUTOINCREMENT, AgencyID INTEGER NOT NULL, Tbl TEXT NOT NULL, ID INTEGER NOT NULL, Time TEXT NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')));
CREATE INDEX LogTime ON Log (AgencyID, Time);
CREATE TABLE Candidate (GUID TEXT PRIMARY KEY, AgencyID INTEGER NOT NULL, Allowed INTEGER NOT NULL DEFAULT 0, EmailAddress TEXT, Password TEXT, First_Name TEXT, Last_Name TEXT, Nickname TEXT, Phone TEXT, Citizenship TEXT, extraStateProvince TEXT, extraHouseNo TEXT, extraStreetAddress TEXT, extraCity TEXT, extraPostCode TEXT, extraDateOfBirth TEXT, extraSex TEXT, PushToken TEXT, DeviceMD5 TEXT);
CREATE TABLE Application (ApplicationID INTEGER PRIMARY KEY AUTOINCREMENT, GUID TEXT NOT NULL, JobID INTEGER NOT NULL, CVID INTEGER NOT NULL, Filters TEXT, DeviceMD5 TEXT, Time TEXT NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')));
-- The steps of an application, in order: 1 received, 2 seen by a consultant, 8 cancelled.
CREATE TABLE Status (ApplicationID INTEGER NOT NULL, Status INTEGER NOT NULL, Time TEXT NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')));
-- What candidates send, by Kind: cv (a CV file), the names of the requests that post (settings, RefCol,
-- RegVac, expense, expenseimage2, SendImage, interested), forgotpassword, linkedin and availability.
CREATE TABLE Received (ID INTEGER PRIMARY KEY AUTOINCREMENT, AgencyID INTEGER NOT NULL, GUID TEXT NOT NULL, Kind TEXT NOT NULL, Name TEXT, Data BLOB, Time TEXT NOT NULL DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now')));
