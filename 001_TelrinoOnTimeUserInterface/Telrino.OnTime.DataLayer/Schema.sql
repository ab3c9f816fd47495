-- The schema of a new database, with the rows a new database starts with.
-- OnTimeDatabase.Create runs it as one script on the new, empty database.

CREATE TABLE GlobalSettings (
	GlobalSettingsXml LONGTEXT NULL
);
INSERT INTO GlobalSettings (GlobalSettingsXml) VALUES (NULL);

CREATE TABLE ReleaseTypes (
	ReleaseTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	Icon MEDIUMBLOB NULL,
	Level INT NOT NULL
);
INSERT INTO ReleaseTypes (ReleaseTypeId, Name, Icon, Level) VALUES
	(1, 'Release', X'89504e470d0a1a0a0000000d49484452000000100000001008060000001ff3ff61000000124944415478da63601805a360148c0208000004100001af45882c0000000049454e44ae426082', 1),
	(2, 'Milestone', X'89504e470d0a1a0a0000000d49484452000000100000001008060000001ff3ff61000000124944415478da63601805a360148c0208000004100001af45882c0000000049454e44ae426082', 2),
	(3, 'Iteration', X'89504e470d0a1a0a0000000d49484452000000100000001008060000001ff3ff61000000124944415478da63601805a360148c0208000004100001af45882c0000000049454e44ae426082', 3);

CREATE TABLE ReleaseStatusTypes (
	ReleaseStatusTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ReleaseTypeId INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	SortOrder INT NOT NULL DEFAULT 0
);
INSERT INTO ReleaseStatusTypes (ReleaseTypeId, Name, SortOrder) VALUES
	(1, 'Planned', 1), (1, 'In Progress', 2), (1, 'Released', 3),
	(2, 'Planned', 1), (2, 'In Progress', 2), (2, 'Reached', 3),
	(3, 'Planned', 1), (3, 'In Progress', 2), (3, 'Complete', 3);
