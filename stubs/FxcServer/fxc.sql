-- Replacement for the WelsaRix FXC server's SQL Server database, on PostgreSQL: the schema, the
-- T-SQL helpers the project's queries need (isnull, text + text, the dbo.fxfn_* functions), the
-- stored-message tables and the seed data. Loaded by start.sh into a fresh database (owner fxc).
-- Booleans are smallint (1/0) so "= 1" works as in T-SQL; names and addresses are citext so LIKE
-- is case-insensitive, as under SQL Server's default collation.

CREATE SCHEMA dbo;
CREATE EXTENSION citext SCHEMA dbo;
DO $$ BEGIN
  EXECUTE format('ALTER DATABASE %I SET search_path = dbo, public', current_database());
END $$;
SET search_path = dbo, public;

-- T-SQL helpers
CREATE FUNCTION dbo.isnull(anycompatible, anycompatible) RETURNS anycompatible
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
CREATE FUNCTION dbo.isnull(text, text) RETURNS text
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
CREATE OPERATOR dbo.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- Users, their settings, contacts and addresses
CREATE TABLE dbo.fxtb_Users (
  xUserID bigint PRIMARY KEY,
  xUserName citext NOT NULL UNIQUE,
  xPassword text NOT NULL,
  xDomainID int NOT NULL
);
CREATE TABLE dbo.fxtb_User_Cfg (
  xUserID bigint NOT NULL REFERENCES dbo.fxtb_Users,
  xKey text NOT NULL,
  xValue text,
  PRIMARY KEY (xUserID, xKey)
);
-- xVisibilityID: 1 private to xUserID, 2 and 3 shared in the domain
CREATE TABLE dbo.fxtb_Contacts (
  xContactID bigint PRIMARY KEY,
  xUserID bigint NOT NULL REFERENCES dbo.fxtb_Users,
  xDomainID int NOT NULL,
  xDisplayName citext NOT NULL,
  xCompName citext,
  xIsSelfContact smallint NOT NULL DEFAULT 0,
  xVisibilityID smallint NOT NULL DEFAULT 1
);
-- xAddressTypeID: 1 email, 2 fax, 9 raw fax, 10 phone
CREATE TABLE dbo.fxtb_Contact_Addresses (
  xAddressID bigint PRIMARY KEY,
  xContactID bigint NOT NULL REFERENCES dbo.fxtb_Contacts,
  xAddressTypeID int NOT NULL,
  xDisplayAddress citext,
  xIsPrimary smallint NOT NULL DEFAULT 1
);

CREATE FUNCTION dbo.fxfn_User_UserID_get(p_name text) RETURNS bigint
  LANGUAGE sql STABLE AS 'SELECT xUserID FROM dbo.fxtb_Users WHERE xUserName = p_name::citext';
CREATE FUNCTION dbo.fxfn_DomainID_get(p_user bigint) RETURNS int
  LANGUAGE sql STABLE AS 'SELECT xDomainID FROM dbo.fxtb_Users WHERE xUserID = p_user';
CREATE FUNCTION dbo.fxfn_User_Cfg_get(p_user bigint, p_key text) RETURNS text
  LANGUAGE sql STABLE AS 'SELECT xValue FROM dbo.fxtb_User_Cfg WHERE xUserID = p_user AND xKey = p_key';

-- Stored messages (POST /api/messages)
CREATE TABLE dbo.fxtb_Messages (
  xMessageID bigserial PRIMARY KEY,
  xUserID bigint NOT NULL REFERENCES dbo.fxtb_Users,
  xSenderName text, xSenderCompany text, xSubject text, xNote text, xBillingCode text,
  xPriority int, xScheduleDate text,
  xPreview smallint, xNotifyOnSuccess smallint, xNotifyOnFailure smallint,
  xCreated timestamptz NOT NULL DEFAULT now()
);
CREATE TABLE dbo.fxtb_Message_Recipients (
  xRecipientID bigserial PRIMARY KEY,
  xMessageID bigint NOT NULL REFERENCES dbo.fxtb_Messages,
  xIsRawFax smallint, xAddress text, xCompany text, xName text, xNotifyAddress text
);
CREATE TABLE dbo.fxtb_Message_Documents (
  xDocumentID bigserial PRIMARY KEY,
  xMessageID bigint NOT NULL REFERENCES dbo.fxtb_Messages,
  xName text, xPath text, xIsMerge smallint
);
CREATE TABLE dbo.fxtb_Message_Trackings (
  xTrackingID bigserial PRIMARY KEY,
  xMessageID bigint NOT NULL REFERENCES dbo.fxtb_Messages,
  xLabel text, xValue text
);

-- Seed: ids 0, 1 and 2 mean failure to the login page, so users start at 101.
INSERT INTO dbo.fxtb_Users VALUES
  (101, 'alice', 'alice123', 1),
  (102, 'bob',   'bob123',   1),
  (103, 'carol', 'carol123', 2);
INSERT INTO dbo.fxtb_User_Cfg VALUES
  (101, 'COMPANY.NAME', 'Acme Corp'),
  (102, 'COMPANY.NAME', 'Acme Corp'),
  (103, 'COMPANY.NAME', 'Globex Ltd');
INSERT INTO dbo.fxtb_Contacts VALUES
  (1,  101, 1, 'Alice Anders',  'Acme Corp',   1, 1),
  (2,  102, 1, 'Bob Brown',     'Acme Corp',   1, 1),
  (3,  103, 2, 'Carol Clark',   'Globex Ltd',  1, 1),
  (10, 101, 1, 'Dave Private',  'Dave Co',     0, 1),
  (11, 102, 1, 'Erin Private',  'Erin Co',     0, 1),
  (12, 101, 1, 'Frank Shared',  'Frank GmbH',  0, 2),
  (13, 102, 1, 'Grace Domain',  'Grace Inc',   0, 3),
  (14, 101, 1, 'Judy Mailonly', 'Judy LLC',    0, 2),
  (20, 103, 2, 'Heidi Globex',  'Heidi SA',    0, 2),
  (21, 103, 2, 'Ivan Private',  'Ivan Ltd',    0, 1),
  (22, 103, 2, 'Grace Other',   'Other Inc',   0, 3);
INSERT INTO dbo.fxtb_Contact_Addresses VALUES
  (1,  1,  1,  'alice@acme.example', 1),
  (2,  1,  2,  '+1 555 0101',        1),
  (3,  1,  10, '+1 555 1101',        1),
  (4,  2,  1,  'bob@acme.example',   1),
  (5,  2,  2,  '+1 555 0102',        1),
  (6,  2,  10, '+1 555 1102',        1),
  (7,  3,  1,  'carol@globex.example', 1),
  (8,  3,  2,  '+44 20 5550 0103',   1),
  (9,  3,  10, '+44 20 5551 0103',   1),
  (10, 10, 2,  '555-2001',           1),
  (11, 11, 2,  '555-2002',           1),
  (12, 12, 2,  '555-2003',           1),
  (13, 12, 9,  '5552003',            0),
  (14, 13, 2,  '555-2004',           1),
  (15, 14, 1,  'judy@judy.example',  1),
  (16, 20, 2,  '555-3001',           1),
  (17, 20, 9,  '5553001',            0),
  (18, 21, 2,  '555-3002',           1),
  (19, 22, 2,  '555-3003',           1);
