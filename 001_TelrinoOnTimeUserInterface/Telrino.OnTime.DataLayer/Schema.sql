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

-- Fields of each record type (RecordType: 0 defect, 1 feature, 2 task, 3 incident): the built-in
-- ones and the custom fields (IsCustomField = 1), and whether users edit them (IsEditable); FieldType
-- is a CustomFieldTypes number for a custom field, 7 for the long text of Description; field
-- templates, workflows and their steps.
CREATE TABLE Fields (
	FieldId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	RecordType INT NOT NULL,
	TableFieldName VARCHAR(255) NULL,
	FieldLabel VARCHAR(255) NOT NULL,
	FieldType INT NOT NULL DEFAULT 0,
	StringSize INT NOT NULL DEFAULT 0,
	Format VARCHAR(255) NOT NULL DEFAULT '',
	PickListId INT NOT NULL DEFAULT 0,
	MultiSelect TINYINT(1) NOT NULL DEFAULT 0,
	IsCustomField TINYINT(1) NOT NULL DEFAULT 0,
	IsEditable TINYINT(1) NOT NULL DEFAULT 1,
	DisplayOrder INT NOT NULL DEFAULT 0
);
INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder, FieldType)
	SELECT r.RecordType, f.TableFieldName, f.FieldLabel, f.DisplayOrder, f.FieldType
	FROM (SELECT 0 AS RecordType UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) r,
		(SELECT 'Name' AS TableFieldName, 'Name' AS FieldLabel, 1 AS DisplayOrder, 0 AS FieldType
		UNION ALL SELECT 'Description', 'Description', 2, 7
		UNION ALL SELECT 'StatusTypeId', 'Status', 3, 0
		UNION ALL SELECT 'PriorityTypeId', 'Priority', 4, 0
		UNION ALL SELECT 'AssignedToId', 'Assigned to', 5, 0) f
	ORDER BY r.RecordType, f.DisplayOrder;

CREATE TABLE FieldTemplates (
	FieldTemplateId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ItemType INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	Description VARCHAR(1000) NULL
);

CREATE TABLE FieldTemplateDetails (
	FieldTemplateDetailId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	FieldTemplateId INT NOT NULL,
	FieldId INT NOT NULL
);

CREATE TABLE Workflows (
	WorkflowId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ItemType INT NOT NULL,
	WorkflowName VARCHAR(255) NOT NULL,
	WorkflowDescription VARCHAR(1000) NULL
);
INSERT INTO Workflows (WorkflowId, ItemType, WorkflowName, WorkflowDescription) VALUES
	(1, 0, 'Default', NULL), (2, 1, 'Default', NULL), (3, 2, 'Default', NULL), (4, 3, 'Default', NULL);

CREATE TABLE WorkflowSteps (
	WorkflowStepId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	WorkflowId INT NOT NULL,
	StepName VARCHAR(255) NOT NULL,
	StepOrder INT NOT NULL,
	RequireEdit TINYINT(1) NOT NULL DEFAULT 0,
	PromptWorkLogEntry TINYINT(1) NOT NULL DEFAULT 0,
	RequireWorkLogEntry TINYINT(1) NOT NULL DEFAULT 0,
	UpdateTimeEstimate TINYINT(1) NOT NULL DEFAULT 0
);
INSERT INTO WorkflowSteps (WorkflowId, StepName, StepOrder)
	SELECT w.WorkflowId, s.StepName, s.StepOrder
	FROM Workflows w, (SELECT 'New' AS StepName, 1 AS StepOrder UNION ALL SELECT 'In progress', 2 UNION ALL SELECT 'Done', 3) s
	ORDER BY w.WorkflowId, s.StepOrder;

-- List types, pick lists and item relation types. DefaultColor holds the ARGB value of a
-- colour, NULL for none.

CREATE TABLE StatusTypes (
	StatusTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	DisplayOrder INT NOT NULL DEFAULT 0,
	DefaultColor INT NULL
);
INSERT INTO StatusTypes (Name, DisplayOrder, DefaultColor) VALUES
	('Not Started', 1, NULL), ('In Progress', 2, NULL), ('Completed', 3, NULL);

CREATE TABLE PriorityTypes (
	PriorityTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	DisplayOrder INT NOT NULL DEFAULT 0,
	DefaultColor INT NULL
);
INSERT INTO PriorityTypes (Name, DisplayOrder, DefaultColor) VALUES
	('Low', 1, NULL), ('Medium', 2, NULL), ('High', 3, -23296), ('Critical', 4, -65536);

CREATE TABLE SeverityTypes (
	SeverityTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	DisplayOrder INT NOT NULL DEFAULT 0,
	DefaultColor INT NULL
);
INSERT INTO SeverityTypes (Name, DisplayOrder, DefaultColor) VALUES
	('Minor', 1, NULL), ('Major', 2, -23296), ('Critical', 3, -65536);

CREATE TABLE CategoryTypes (
	CategoryTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	DisplayOrder INT NOT NULL DEFAULT 0,
	OwnerId INT NOT NULL DEFAULT 0
);
INSERT INTO CategoryTypes (Name, DisplayOrder, OwnerId) VALUES
	('General', 1, 0);

CREATE TABLE WorkLogTypes (
	WorkLogTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	DisplayOrder INT NOT NULL DEFAULT 0
);
INSERT INTO WorkLogTypes (Name, DisplayOrder) VALUES
	('Development', 1), ('Testing', 2), ('Meeting', 3);

CREATE TABLE TimeUnitTypes (
	TimeUnitTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	Abbreviation VARCHAR(50) NOT NULL,
	ConversionFactor DOUBLE NOT NULL,
	DisplayOrder INT NOT NULL DEFAULT 0
);
INSERT INTO TimeUnitTypes (Name, Abbreviation, ConversionFactor, DisplayOrder) VALUES
	('Minutes', 'min', 1, 1), ('Hours', 'hr', 60, 2), ('Days', 'days', 480, 3);

CREATE TABLE PickLists (
	PickListId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ParentPickListId INT NOT NULL DEFAULT 0,
	Name VARCHAR(255) NOT NULL
);

CREATE TABLE PickListValues (
	PickListValueId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	PickListId INT NOT NULL,
	ParentPickListValueId INT NOT NULL DEFAULT 0,
	Value VARCHAR(255) NOT NULL,
	DisplayOrder INT NOT NULL DEFAULT 0
);

CREATE TABLE ItemRelationTypes (
	ItemRelationTypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	ParentDescription VARCHAR(255) NOT NULL,
	ChildDescription VARCHAR(255) NOT NULL,
	DisplayOrder INT NOT NULL DEFAULT 0
);
INSERT INTO ItemRelationTypes (Name, ParentDescription, ChildDescription, DisplayOrder) VALUES
	('Related', 'Related to', 'Related to', 1), ('Duplicate', 'Duplicated by', 'Duplicate of', 2), ('Copy', 'Copied to', 'Copied from', 3);

-- Projects: Path lists the ids from the root project down to the project itself, each between
-- bars ("|2|5|7|"), so a project's path starts with the paths of all its parents. Dates at or
-- before 1900-01-01 stand for "no date"; inactive projects are hidden unless asked for.
CREATE TABLE Projects (
	ProjectId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ParentId INT NOT NULL DEFAULT 0,
	Name VARCHAR(255) NOT NULL,
	Path VARCHAR(1000) NOT NULL DEFAULT '',
	Description LONGTEXT NULL,
	StartDate DATETIME NOT NULL DEFAULT '1900-01-01',
	DueDate DATETIME NOT NULL DEFAULT '1900-01-01',
	IsActive TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE Reports (
	ReportId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	ReportType INT NOT NULL DEFAULT 0,
	ReportClass VARCHAR(255) NOT NULL DEFAULT '',
	ReportSql LONGTEXT NULL,
	IsActive TINYINT(1) NOT NULL DEFAULT 1
);

-- Security roles and what each is granted: features (global ones and project ones), projects (0
-- stands for all projects; a project comes with its subprojects), reports, and the fields its users
-- may edit of the item kinds whose Use...Fields is set. An administrator role (IsAdmin) may do
-- everything, whatever is stored. FeatureKey names the feature in SecuredFeatures, where code
-- checks it. Users: the name and role of each user, the hash of the password and the user's settings (XML).
CREATE TABLE SecurityRoles (
	SecurityRoleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	RoleName VARCHAR(255) NOT NULL,
	IsAdmin TINYINT(1) NOT NULL DEFAULT 0,
	UseDefectFields TINYINT(1) NOT NULL DEFAULT 0,
	UseFeatureFields TINYINT(1) NOT NULL DEFAULT 0,
	UseTaskFields TINYINT(1) NOT NULL DEFAULT 0
);
INSERT INTO SecurityRoles (SecurityRoleId, RoleName, IsAdmin) VALUES (1, 'Administrators', 1);

CREATE TABLE SecurityFeatures (
	SecurityFeatureId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	FeatureName VARCHAR(255) NOT NULL,
	IsProjectFeature TINYINT(1) NOT NULL DEFAULT 0,
	FeatureKey VARCHAR(255) NULL
);
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Manage users', 0, 'ManageUsers'), ('Manage customers', 0, 'EditCustomers'), ('Manage releases', 0, NULL), ('Manage release types', 0, 'EditVersions'),
	('Manage list types', 0, 'EditLookupValues'), ('Manage pick lists', 0, 'EditPicklists'), ('Manage custom fields', 0, 'EditCustomFields'), ('Manage field templates', 0, 'EditFieldTemplates'),
	('Manage workflow', 0, 'EditWorkflow'), ('Manage e-mail templates', 0, 'EditEmailTempaltes'), ('Manage organization settings', 0, 'EditOrgSettings'),
	('Import', 0, 'Import');
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature) VALUES
	('Export', 0), ('Change database', 0),
	('View defects', 1), ('Add defects', 1), ('Edit defects', 1), ('Delete defects', 1),
	('View features', 1), ('Add features', 1), ('Edit features', 1), ('Delete features', 1),
	('View tasks', 1), ('Add tasks', 1), ('Edit tasks', 1), ('Delete tasks', 1),
	('View incidents', 1), ('Add incidents', 1), ('Edit incidents', 1), ('Delete incidents', 1),
	('Add projects', 1), ('Edit projects', 1), ('Delete projects', 1);
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Manage all users'' filters', 0, 'Misc_System_ManageAllUsersFilters'),
	('Modify views', 0, 'Administration_Views_AccessToModify'),
	('Release enhancements', 0, 'CodeRelease_Enhancement'),
	('Add and update wiki pages', 1, 'WikiPages_AddUpdate'), ('Revert wiki pages to a former version', 1, 'WikiPages_HistoryRevert'),
	('View wiki page comments', 1, 'WikiPages_CommentView'), ('Change items where a comment is required', 1, 'CommentRequiredViewChange'),
	('Archive data', 1, 'ArchiveData');

CREATE TABLE SecurityRoleFeatures (
	SecurityRoleId INT NOT NULL,
	SecurityFeatureId INT NOT NULL,
	PRIMARY KEY (SecurityRoleId, SecurityFeatureId)
);
INSERT INTO SecurityRoleFeatures (SecurityRoleId, SecurityFeatureId) SELECT 1, SecurityFeatureId FROM SecurityFeatures;

CREATE TABLE SecurityRoleProjects (
	SecurityRoleId INT NOT NULL,
	ProjectId INT NOT NULL,
	PRIMARY KEY (SecurityRoleId, ProjectId)
);
INSERT INTO SecurityRoleProjects (SecurityRoleId, ProjectId) VALUES (1, 0);

CREATE TABLE SecurityRoleReports (
	SecurityRoleId INT NOT NULL,
	ReportId INT NOT NULL,
	PRIMARY KEY (SecurityRoleId, ReportId)
);

CREATE TABLE SecurityRoleFields (
	SecurityRoleId INT NOT NULL,
	FieldId INT NOT NULL,
	PRIMARY KEY (SecurityRoleId, FieldId)
);

CREATE TABLE Users (
	UserId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	SecurityRoleId INT NOT NULL,
	FirstName VARCHAR(255) NOT NULL DEFAULT '',
	LastName VARCHAR(255) NOT NULL DEFAULT '',
	Email VARCHAR(255) NOT NULL DEFAULT '',
	UseWindowsAuth TINYINT(1) NOT NULL DEFAULT 0,
	Password VARCHAR(64) NOT NULL DEFAULT '',
	SettingsXml LONGTEXT NULL
);

-- Filters of each item kind (FilterType: 0 defects, 1 features, 2 tasks, 3 incidents), made by a
-- user (UserId) and seen by everyone unless Private; their conditions in ConditionOrder 1 to N.
-- FilterableColumns: the columns conditions can test per filter type, with the table a list or
-- hierarchy column takes its values from; FilterOperators: the operators of each column type
-- (ColumnType: 0 text, 1 number, 3 date, 4 boolean, 5 list, 7 hierarchy).
CREATE TABLE Filters (
	FilterId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	FilterType INT NOT NULL,
	UserId INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	Private TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE FilterConditions (
	FilterConditionId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	FilterId INT NOT NULL,
	ConditionOrder INT NOT NULL,
	IsAnd TINYINT(1) NOT NULL DEFAULT 1,
	OpenParenthesis VARCHAR(10) NOT NULL DEFAULT '',
	CloseParenthesis VARCHAR(10) NOT NULL DEFAULT '',
	FilterableColumnId INT NOT NULL,
	FilterOperatorId INT NOT NULL,
	FilterValue1 VARCHAR(4000) NOT NULL DEFAULT '',
	FilterValue2 VARCHAR(4000) NOT NULL DEFAULT ''
);

CREATE TABLE FilterableColumns (
	FilterableColumnId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	FilterType INT NOT NULL,
	DatabaseField VARCHAR(255) NOT NULL,
	ResourceName VARCHAR(255) NOT NULL,
	UseResourceName TINYINT(1) NOT NULL DEFAULT 1,
	ColumnType INT NOT NULL,
	ListTable VARCHAR(255) NULL,
	ListValueColumn VARCHAR(255) NULL,
	ListDisplayColumn VARCHAR(255) NULL,
	ListParentColumn VARCHAR(255) NULL
);
INSERT INTO FilterableColumns (FilterType, DatabaseField, ResourceName, ColumnType, ListTable, ListValueColumn, ListDisplayColumn, ListParentColumn)
	SELECT t.FilterType, c.DatabaseField, c.ResourceName, c.ColumnType, c.ListTable, c.ListValueColumn, c.ListDisplayColumn, c.ListParentColumn
	FROM (SELECT 0 AS FilterType UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) t,
		(SELECT 1 AS Position, 'Name' AS DatabaseField, 'filterColumn_Name' AS ResourceName, 0 AS ColumnType, NULL AS ListTable, NULL AS ListValueColumn, NULL AS ListDisplayColumn, NULL AS ListParentColumn
		UNION ALL SELECT 2, 'Description', 'filterColumn_Description', 0, NULL, NULL, NULL, NULL
		UNION ALL SELECT 3, 'StatusTypeId', 'filterColumn_Status', 5, 'StatusTypes', 'StatusTypeId', 'Name', NULL
		UNION ALL SELECT 4, 'PriorityTypeId', 'filterColumn_Priority', 5, 'PriorityTypes', 'PriorityTypeId', 'Name', NULL
		UNION ALL SELECT 5, 'ProjectId', 'filterColumn_Project', 7, 'Projects', 'ProjectId', 'Name', 'ParentId'
		UNION ALL SELECT 6, 'CreatedDateTime', 'filterColumn_Created', 3, NULL, NULL, NULL, NULL
		UNION ALL SELECT 7, 'ItemNumber', 'filterColumn_Number', 1, NULL, NULL, NULL, NULL
		UNION ALL SELECT 8, 'Archived', 'filterColumn_Archived', 4, NULL, NULL, NULL, NULL) c
	ORDER BY t.FilterType, c.Position;

CREATE TABLE FilterOperators (
	FilterOperatorId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ColumnType INT NOT NULL,
	Operator VARCHAR(50) NOT NULL,
	ResourceName VARCHAR(255) NOT NULL
);
INSERT INTO FilterOperators (ColumnType, Operator, ResourceName) VALUES
	(0, '=', 'filterOperator_Equal'), (0, '<>', 'filterOperator_NotEqual'), (0, 'contains', 'filterOperator_Contains'),
	(0, 'does not contain', 'filterOperator_NotContains'), (0, 'starts with', 'filterOperator_StartsWith'), (0, 'ends with', 'filterOperator_EndsWith'),
	(1, '=', 'filterOperator_Equal'), (1, '<>', 'filterOperator_NotEqual'), (1, '<', 'filterOperator_Less'), (1, '>', 'filterOperator_Greater'),
	(1, '<=', 'filterOperator_LessOrEqual'), (1, '>=', 'filterOperator_GreaterOrEqual'), (1, 'between', 'filterOperator_Between'),
	(3, '=', 'filterOperator_On'), (3, '<', 'filterOperator_Before'), (3, '>', 'filterOperator_After'), (3, 'between', 'filterOperator_Between'),
	(3, 'within', 'filterOperator_Within'), (3, 'older than', 'filterOperator_OlderThan'), (3, 'within last', 'filterOperator_WithinLast'),
	(3, 'within next', 'filterOperator_WithinNext'), (3, 'beyond next', 'filterOperator_BeyondNext'), (3, 'is empty', 'filterOperator_IsEmpty'),
	(4, '=', 'filterOperator_Is'),
	(5, 'in', 'filterOperator_In'), (5, 'not in', 'filterOperator_NotIn'),
	(7, 'in', 'filterOperator_In'), (7, 'not in', 'filterOperator_NotIn');

-- Views of the item lists (ItemType: 0 defects, 1 features, 2 tasks, 3 incidents), saved by a user
-- (UserId) and seen by everyone unless Private.
CREATE TABLE Views (
	ViewId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	UserId INT NOT NULL,
	ItemType INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	Private TINYINT(1) NOT NULL DEFAULT 0
);

-- E-mail notifications. EmailTemplates: the e-mail of each template type (0 notification, 1 alert),
-- recipient kind (UserType: 0 users of the program, 1 portal users), item kind (ItemType: 0-3 the
-- item kinds, 4 wiki pages) and event (EmailTemplateDetailType: 0 added, 1 edited, 2 a detail
-- changed, 3 due, 4 past due); MessageType 1 HTML, 2 text; EmailFields the ids of the fields listed,
-- in order (empty for the default ones). NotificationSettings: the settings as XML. Locks: what a
-- session edits, until Expires. NotificationLists: who is told of changes (NotificationType 0, item
-- 0: of every change).
CREATE TABLE EmailTemplates (
	EmailTemplateId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	EmailTemplateType INT NOT NULL,
	UserType INT NOT NULL,
	ItemType INT NOT NULL,
	EmailTemplateDetailType INT NOT NULL,
	EmailFrom VARCHAR(255) NOT NULL DEFAULT '',
	EmailSubject VARCHAR(1000) NOT NULL,
	EmailBody LONGTEXT NOT NULL,
	MessageType INT NOT NULL DEFAULT 1,
	EmailFields VARCHAR(4000) NOT NULL DEFAULT ''
);
INSERT INTO EmailTemplates (EmailTemplateType, UserType, ItemType, EmailTemplateDetailType, EmailSubject, EmailBody)
	SELECT t.EmailTemplateType, u.UserType, i.ItemType, d.DetailType, REPLACE(d.Subject, '{0}', i.Name),
		CONCAT('<p>', CASE WHEN i.ItemType = 4 THEN '{COMMENT}' WHEN d.DetailType = 2 THEN '{CHANGEDETAILS}' ELSE '{ITEMDETAILS}' END, '</p>', CASE WHEN d.DetailType = 4 THEN '' ELSE '<p>{ITEMLINK}</p>' END)
	FROM (SELECT 0 AS EmailTemplateType UNION ALL SELECT 1) t,
		(SELECT 0 AS UserType UNION ALL SELECT 1) u,
		(SELECT 0 AS ItemType, 'Defects' AS Name UNION ALL SELECT 1, 'Features' UNION ALL SELECT 2, 'Tasks' UNION ALL SELECT 3, 'Incidents' UNION ALL SELECT 4, 'Wiki page') i,
		(SELECT 0 AS DetailType, '{0}: added' AS Subject UNION ALL SELECT 1, '{0}: edited' UNION ALL SELECT 2, '{0}: {DETAILTYPE} {DETAILCHANGETYPE}'
		UNION ALL SELECT 3, '{ALERTNAME}: {0} due' UNION ALL SELECT 4, '{ALERTNAME}: {0} past due') d
	WHERE (t.EmailTemplateType = 0 AND d.DetailType < 3 AND (i.ItemType < 4 OR u.UserType = 0))
		OR (t.EmailTemplateType = 1 AND d.DetailType >= 3 AND i.ItemType < 4 AND u.UserType = 0)
	ORDER BY t.EmailTemplateType, u.UserType, i.ItemType, d.DetailType;

CREATE TABLE NotificationSettings (
	NotificationSettingsXml LONGTEXT NULL,
	LastUpdated DATETIME(6) NOT NULL
);
INSERT INTO NotificationSettings (NotificationSettingsXml, LastUpdated) VALUES (NULL, NOW(6));

CREATE TABLE Locks (
	LockId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	LockType INT NOT NULL,
	ItemId INT NOT NULL,
	UserId INT NOT NULL,
	UserType INT NOT NULL,
	SessionId VARCHAR(64) NOT NULL,
	TimeoutMinutes INT NOT NULL,
	Expires DATETIME NOT NULL
);

CREATE TABLE NotificationLists (
	NotificationListId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	NotificationType INT NOT NULL,
	ItemId INT NOT NULL,
	UserId INT NULL,
	Email VARCHAR(255) NULL
);

-- WikiPages: the wiki pages of each project; WikiPageHistory: each version a page was stored in
-- (AuditType: 0 added, 1 updated, 2 deleted), by whom, with the comment given (CommentId, 0: none).
-- Comments: the comments given on items (ItemType: 1 wiki page).
CREATE TABLE WikiPages (
	WikiPageId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ProjectId INT NOT NULL,
	Title VARCHAR(255) NOT NULL,
	Body LONGTEXT NOT NULL,
	PubliclyEditable TINYINT(1) NOT NULL DEFAULT 0,
	PubliclyViewable TINYINT(1) NOT NULL DEFAULT 0,
	CreatedById INT NOT NULL,
	CreatedByType INT NOT NULL,
	CreatedDateTime DATETIME(6) NOT NULL,
	LastUpdatedById INT NULL,
	LastUpdatedByType INT NULL,
	LastUpdatedDateTime DATETIME(6) NULL
);

CREATE TABLE WikiPageHistory (
	WikiPageHistoryId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	WikiPageId INT NOT NULL,
	ProjectId INT NOT NULL,
	Title VARCHAR(255) NOT NULL,
	Body LONGTEXT NOT NULL,
	AuditType INT NOT NULL,
	UserId INT NOT NULL,
	UserType INT NOT NULL,
	ChangeDateTime DATETIME(6) NOT NULL,
	CommentId INT NOT NULL DEFAULT 0
);

CREATE TABLE Comments (
	CommentId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ItemType INT NOT NULL,
	ItemId INT NOT NULL,
	CommentType INT NOT NULL,
	Body LONGTEXT NOT NULL,
	UserId INT NOT NULL,
	UserType INT NOT NULL,
	CreatedDateTime DATETIME(6) NOT NULL
);

-- Items: the defects, features and tasks of the projects. Status, priority, severity, category
-- and time units are ids of their list tables, the people ids of Users (0: none); durations are
-- counted in their unit (DurationUnitTypeId for the estimate, ActualUnitTypeId for the work done).
-- Archived items are hidden from the lists unless archived items are asked for; LastUpdatedDateTime
-- is when the item last changed (every update of the row sets it; archiving keeps it).
-- ImportTemplates: the saved field mappings of the import (TemplateType: 0 defects, 1 features,
-- 2 tasks), as XML.
CREATE TABLE Defects (
	DefectId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ProjectId INT NOT NULL DEFAULT 0,
	Name VARCHAR(255) NOT NULL,
	Description LONGTEXT NULL,
	StatusTypeId INT NOT NULL DEFAULT 0,
	PriorityTypeId INT NOT NULL DEFAULT 0,
	AssignedToId INT NOT NULL DEFAULT 0,
	SeverityTypeId INT NOT NULL DEFAULT 0,
	ReportedById INT NOT NULL DEFAULT 0,
	Archived TINYINT(1) NOT NULL DEFAULT 0,
	LastUpdatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

CREATE TABLE Features (
	FeatureId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ProjectId INT NOT NULL DEFAULT 0,
	Name VARCHAR(255) NOT NULL,
	Description LONGTEXT NULL,
	StatusTypeId INT NOT NULL DEFAULT 0,
	PriorityTypeId INT NOT NULL DEFAULT 0,
	AssignedToId INT NOT NULL DEFAULT 0,
	RequestedById INT NOT NULL DEFAULT 0,
	EstimatedDuration DOUBLE NOT NULL DEFAULT 0,
	DurationUnitTypeId INT NOT NULL DEFAULT 0,
	Archived TINYINT(1) NOT NULL DEFAULT 0,
	LastUpdatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

CREATE TABLE Tasks (
	TaskId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ProjectId INT NOT NULL DEFAULT 0,
	Name VARCHAR(255) NOT NULL,
	Description LONGTEXT NULL,
	StatusTypeId INT NOT NULL DEFAULT 0,
	PriorityTypeId INT NOT NULL DEFAULT 0,
	AssignedToId INT NOT NULL DEFAULT 0,
	CategoryTypeId INT NOT NULL DEFAULT 0,
	EstimatedDuration DOUBLE NOT NULL DEFAULT 0,
	DurationUnitTypeId INT NOT NULL DEFAULT 0,
	ActualDuration DOUBLE NOT NULL DEFAULT 0,
	ActualUnitTypeId INT NOT NULL DEFAULT 0,
	Archived TINYINT(1) NOT NULL DEFAULT 0,
	LastUpdatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);

CREATE TABLE ImportTemplates (
	ImportTemplateId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	TemplateType INT NOT NULL,
	TemplateXml LONGTEXT NOT NULL
);

CREATE TABLE CustomerPortalSettings (
	CustomerPortalSettingsXml LONGTEXT NULL
);
INSERT INTO CustomerPortalSettings (CustomerPortalSettingsXml) VALUES (NULL);

-- Customers and their contacts (ids from 1); the customer portal keeps its anonymous and new-user
-- records under the ids -101 and -201, which the lists leave out.
CREATE TABLE Customers (
	CustomerId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	CompanyName VARCHAR(255) NOT NULL DEFAULT '',
	CompanyURL VARCHAR(255) NOT NULL DEFAULT '',
	CustomerXml LONGTEXT NULL
);

CREATE TABLE CustomerContacts (
	CustomerContactId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	CustomerId INT NOT NULL DEFAULT 0,
	FirstName VARCHAR(255) NOT NULL DEFAULT '',
	LastName VARCHAR(255) NOT NULL DEFAULT '',
	Email VARCHAR(255) NOT NULL DEFAULT '',
	CustomerContactXml LONGTEXT NULL
);

-- Audit trails: one row per change of an item (ItemType as ItemTypes, AuditType as AuditTypes,
-- AuditSource as AuditSources), made by UserId (UserType 0: a user) at AuditDateTime; the item's
-- name and project as they were then, and what changed (Details).
CREATE TABLE AuditTrails (
	AuditTrailId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ItemType INT NOT NULL,
	ItemId INT NOT NULL,
	ItemName VARCHAR(255) NOT NULL DEFAULT '',
	ItemProjectId INT NOT NULL DEFAULT 0,
	AuditType INT NOT NULL,
	AuditSource INT NOT NULL,
	AuditDateTime DATETIME(3) NOT NULL,
	UserId INT NOT NULL,
	UserType INT NOT NULL DEFAULT 0,
	Details LONGTEXT NULL
);

-- Response templates: canned replies (Name, and the Text inserted) users pick when answering.
CREATE TABLE ResponseTemplates (
	ResponseTemplateId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	Text LONGTEXT NOT NULL
);

-- Incoming e-mail accounts: the mailboxes the server side logs in to (Server, Port, UseSsl,
-- UserName and Password as given) to fetch the mail sent to EmailAddress.
CREATE TABLE EmailAccounts (
	EmailAccountId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	EmailAddress VARCHAR(255) NOT NULL,
	Server VARCHAR(255) NOT NULL,
	Port INT NOT NULL,
	UseSsl TINYINT(1) NOT NULL DEFAULT 0,
	UserName VARCHAR(255) NOT NULL DEFAULT '',
	Password VARCHAR(255) NOT NULL DEFAULT ''
);

-- Incident escalations: each escalation is the ordered list of levels (SortOrder) an incident is
-- moved up through; AllowSkipping lets a level be passed over. The three tree tab rights and the
-- right to manage escalations.
CREATE TABLE Escalations (
	EscalationId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	Name VARCHAR(255) NOT NULL,
	AllowSkipping TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE EscalationLevels (
	EscalationLevelId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	EscalationId INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	SortOrder INT NOT NULL
);

INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Customers tree', 0, 'TreeViewCustomers'), ('Users tree', 0, 'TreeViewUsers'), ('Releases tree', 0, 'TreeViewReleases'),
	('Manage incident escalations', 0, 'IncidentEscalation_Manage');
-- E-mails of items (ItemType as ItemTypes, ItemId): the ones that came in (IsIncomingMessage) and
-- the ones sent from the client by UserId; IsAutoReply for the automatic answers, PubliclyViewable
-- for the customer portal, HasAttachments when it has rows in Attachments; Body is HTML when IsHtml.
-- UserReadEmailMessages: the messages each user has read. Attachments: files of items (SourceType as
-- AttachmentSourceTypes, ItemId) or of e-mails (EmailMessageId) and their bytes, who added them
-- and when. Incidents like the other item tables. Items have a workflow step; the e-mails list's
-- search fields, and the project features of item e-mails and workflow editing.
CREATE TABLE EmailMessages (
	EmailMessageId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ItemType INT NOT NULL,
	ItemId INT NOT NULL,
	IsIncomingMessage TINYINT(1) NOT NULL DEFAULT 0,
	IsAutoReply TINYINT(1) NOT NULL DEFAULT 0,
	PubliclyViewable TINYINT(1) NOT NULL DEFAULT 0,
	EmailFrom VARCHAR(255) NOT NULL DEFAULT '',
	EmailTo VARCHAR(1000) NOT NULL DEFAULT '',
	Subject VARCHAR(1000) NOT NULL DEFAULT '',
	Body LONGTEXT NULL,
	IsHtml TINYINT(1) NOT NULL DEFAULT 1,
	SentDate DATETIME NOT NULL,
	HasAttachments TINYINT(1) NOT NULL DEFAULT 0,
	UserId INT NOT NULL DEFAULT 0
);
CREATE TABLE UserReadEmailMessages (
	UserId INT NOT NULL,
	EmailMessageId INT NOT NULL,
	PRIMARY KEY (UserId, EmailMessageId)
);
CREATE TABLE Attachments (
	AttachmentId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	SourceType INT NOT NULL DEFAULT 0,
	ItemId INT NOT NULL DEFAULT 0,
	EmailMessageId INT NOT NULL DEFAULT 0,
	FileName VARCHAR(255) NOT NULL,
	Description VARCHAR(1000) NOT NULL DEFAULT '',
	FileData LONGBLOB NOT NULL,
	UserId INT NOT NULL DEFAULT 0,
	CreatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6)
);
CREATE TABLE Incidents (
	IncidentId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	IncidentNumber VARCHAR(50) NOT NULL DEFAULT '',
	ProjectId INT NOT NULL DEFAULT 0,
	Name VARCHAR(255) NOT NULL,
	Description LONGTEXT NULL,
	StatusTypeId INT NOT NULL DEFAULT 0,
	PriorityTypeId INT NOT NULL DEFAULT 0,
	AssignedToId INT NOT NULL DEFAULT 0,
	ReportedById INT NOT NULL DEFAULT 0,
	WorkflowStepId INT NOT NULL DEFAULT 0,
	ReleaseId INT NOT NULL DEFAULT 0,
	Archived TINYINT(1) NOT NULL DEFAULT 0,
	LastUpdatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6) ON UPDATE CURRENT_TIMESTAMP(6)
);
ALTER TABLE Defects ADD COLUMN IF NOT EXISTS WorkflowStepId INT NOT NULL DEFAULT 0;
ALTER TABLE Features ADD COLUMN IF NOT EXISTS WorkflowStepId INT NOT NULL DEFAULT 0;
ALTER TABLE Tasks ADD COLUMN IF NOT EXISTS WorkflowStepId INT NOT NULL DEFAULT 0;
INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder) VALUES
	(7, 'Subject', 'Subject', 1), (7, 'EmailFrom', 'From', 2), (7, 'EmailTo', 'To', 3), (7, 'Body', 'Message', 4);
UPDATE SecurityFeatures SET FeatureKey = CASE FeatureName WHEN 'View defects' THEN 'DefectsView' WHEN 'Edit defects' THEN 'DefectsModify'
	WHEN 'View features' THEN 'FeaturesView' WHEN 'Edit features' THEN 'FeaturesModify' WHEN 'View tasks' THEN 'TasksView' WHEN 'Edit tasks' THEN 'TasksModify'
	WHEN 'View incidents' THEN 'IncidentsView' WHEN 'Edit incidents' THEN 'IncidentsModify' ELSE FeatureKey END;
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Edit defects in workflow', 1, 'DefectsEditInWorkflow'), ('View defect e-mails', 1, 'DefectsEmails'), ('Send defect e-mails', 1, 'DefectsSendEmail'),
	('Edit features in workflow', 1, 'FeaturesEditInWorkflow'), ('View feature e-mails', 1, 'FeaturesEmails'), ('Send feature e-mails', 1, 'FeaturesSendEmail'),
	('Edit tasks in workflow', 1, 'TasksEditInWorkflow'), ('View task e-mails', 1, 'TasksEmails'), ('Send task e-mails', 1, 'TasksSendEmail'),
	('Edit incidents in workflow', 1, 'IncidentsEditInWorkflow'), ('View incident e-mails', 1, 'IncidentsEmails'), ('Send incident e-mails', 1, 'IncidentsSendEmail');
INSERT IGNORE INTO SecurityRoleFeatures (SecurityRoleId, SecurityFeatureId) SELECT 1, SecurityFeatureId FROM SecurityFeatures;

-- The fields the customers tree searches customers (RecordType 5) and their contacts (6) by.
INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder) VALUES
	(5, 'CompanyName', 'Company name', 1), (5, 'CompanyURL', 'Web site', 2),
	(6, 'FirstName', 'First name', 1), (6, 'LastName', 'Last name', 2), (6, 'Email', 'E-mail', 3);

-- Reports: ReportType is the kind of report (Report.ReportTypes: 0 defects, 1 features, 2 tasks,
-- 3 incidents, 4 items, 5 projects, 6 work logs, 7 other); a report shows the rows of its ReportSql,
-- or with none the list of its item kind. ReportClass names the built-in reports that code runs.
-- Only active reports are offered. A report shortcut runs a report under a name of its own with its
-- filter (ParametersSql, a condition on the report's rows) for one user (UserId) or everyone (0).
-- The feature "Run all ... reports" of a type lets a role run every report of that type; without it,
-- a role runs the reports granted to it (SecurityRoleReports).
CREATE TABLE ReportShortcuts (
	ReportShortcutId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ReportId INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	UserId INT NOT NULL DEFAULT 0,
	ParametersSql LONGTEXT NULL
);
INSERT INTO Reports (Name, ReportType, ReportClass) VALUES
	('Defect details', 0, 'DefectDetailsReport'), ('Feature details', 1, 'FeatureDetailsReport'),
	('Task details', 2, 'TaskDetailsReport'), ('Project list', 5, '');
INSERT INTO ReportShortcuts (ReportId, Name) SELECT ReportId, Name FROM Reports;
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Run all defect reports', 0, 'Reports_Defect'), ('Run all feature reports', 0, 'Reports_Feature'),
	('Run all task reports', 0, 'Reports_Task'), ('Run all incident reports', 0, 'Reports_Incident'),
	('Run all item reports', 0, 'Reports_Items'), ('Run all project reports', 0, 'Reports_Project'),
	('Run all work log reports', 0, 'Reports_WorkLog'), ('Run all other reports', 0, 'Reports_Other');
INSERT INTO SecurityRoleFeatures (SecurityRoleId, SecurityFeatureId) SELECT 1, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey LIKE 'Reports\_%';

-- Releases: the tree of releases (ParentReleaseId 0: at the top), each of a release type and one of
-- its status types; dates not after 1900-01-01 stand for none. ReleaseProjects: the projects a
-- release is for. Items (ReleaseId, 0: none) belong to a release; the release field of each item
-- kind; adding, editing and deleting releases is the feature "Manage releases".
CREATE TABLE Releases (
	ReleaseId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ParentReleaseId INT NOT NULL DEFAULT 0,
	ReleaseTypeId INT NOT NULL,
	ReleaseStatusTypeId INT NOT NULL DEFAULT 0,
	Name VARCHAR(255) NOT NULL,
	Description LONGTEXT NULL,
	StartDate DATETIME NOT NULL DEFAULT '1900-01-01',
	DueDate DATETIME NOT NULL DEFAULT '1900-01-01',
	IsActive TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE ReleaseProjects (
	ReleaseId INT NOT NULL,
	ProjectId INT NOT NULL,
	PRIMARY KEY (ReleaseId, ProjectId)
);

ALTER TABLE Defects ADD COLUMN IF NOT EXISTS ReleaseId INT NOT NULL DEFAULT 0;
ALTER TABLE Features ADD COLUMN IF NOT EXISTS ReleaseId INT NOT NULL DEFAULT 0;
ALTER TABLE Tasks ADD COLUMN IF NOT EXISTS ReleaseId INT NOT NULL DEFAULT 0;
INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder)
	SELECT r.RecordType, 'ReleaseId', 'Release', 6 FROM (SELECT 0 AS RecordType UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) r;
UPDATE SecurityFeatures SET FeatureKey = 'ManageReleases' WHERE FeatureName = 'Manage releases' AND FeatureKey IS NULL;

-- Item lists and their detail tabs. The columns of features that the list and the feature screen
-- read (notes, requester's customer contact, parent item, shown on the portal, progress and
-- remaining work). Votes: each user's vote (1-5) on an item (ItemType: 0-3 the item kinds).
-- WorkLogs, ItemRelations (ItemRelationTypeId of ItemRelationTypes) and Alerts: the work logged on,
-- relations between and alerts set on items. Adding and deleting items of each kind get the keys
-- code checks them by.
ALTER TABLE Features
	ADD COLUMN Notes LONGTEXT NULL,
	ADD COLUMN ReportedByCustomerContactId INT NOT NULL DEFAULT 0,
	ADD COLUMN ParentId INT NOT NULL DEFAULT 0,
	ADD COLUMN PubliclyViewable TINYINT(1) NOT NULL DEFAULT 0,
	ADD COLUMN PercentComplete TINYINT UNSIGNED NOT NULL DEFAULT 0,
	ADD COLUMN RemainingDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN RemainingUnitTypeId INT NOT NULL DEFAULT 0;

CREATE TABLE Votes (
	ItemType INT NOT NULL,
	ItemId INT NOT NULL,
	UserId INT NOT NULL,
	UserType INT NOT NULL,
	VoteNumber INT NOT NULL,
	VoteDate DATETIME(6) NOT NULL,
	PRIMARY KEY (ItemType, ItemId, UserId, UserType)
);

CREATE TABLE WorkLogs (
	WorkLogId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ItemType INT NOT NULL,
	ItemId INT NOT NULL,
	UserId INT NOT NULL,
	WorkDateTime DATETIME(6) NOT NULL,
	WorkDuration DOUBLE NOT NULL,
	WorkDurationUnitTypeId INT NOT NULL DEFAULT 0,
	WorkLogTypeId INT NOT NULL DEFAULT 0,
	Description LONGTEXT NULL
);

CREATE TABLE ItemRelations (
	ItemRelationId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ItemRelationTypeId INT NOT NULL,
	ItemType1 INT NOT NULL,
	ItemId1 INT NOT NULL,
	ItemType2 INT NOT NULL,
	ItemId2 INT NOT NULL
);

CREATE TABLE Alerts (
	AlertId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	ItemType INT NOT NULL,
	ItemId INT NOT NULL,
	Name VARCHAR(255) NOT NULL,
	DueDateTime DATETIME NOT NULL
);

UPDATE SecurityFeatures SET FeatureKey = CONCAT(CASE SUBSTRING_INDEX(FeatureName, ' ', -1) WHEN 'defects' THEN 'Defects' WHEN 'features' THEN 'Features' WHEN 'tasks' THEN 'Tasks' ELSE 'Incidents' END, '_',
	CASE SUBSTRING_INDEX(FeatureName, ' ', 1) WHEN 'Add' THEN 'Create' ELSE 'Delete' END)
	WHERE IsProjectFeature = 1 AND FeatureKey IS NULL AND SUBSTRING_INDEX(FeatureName, ' ', -1) IN ('defects', 'features', 'tasks', 'incidents');
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Copy features', 0, 'Features_Copy'), ('Export the features list', 0, 'Features_ExportGrid'), ('View item links', 0, 'Links_View'),
	('Archive features', 1, 'Features_Archive'),
	('View notifications', 1, 'Notifications_View'), ('Change notifications', 1, 'Notifications_Change');

ALTER TABLE Views ADD COLUMN ViewXml LONGTEXT NULL;

-- Defects and incidents lists: the columns their lists and detail tabs read besides those they were
-- made with (notes, the reporter's customer contact, parent item, shown on the portal); the rights
-- to copy and to export them.
ALTER TABLE Defects
	ADD COLUMN Notes LONGTEXT NULL,
	ADD COLUMN ReportedByCustomerContactId INT NOT NULL DEFAULT 0,
	ADD COLUMN ParentId INT NOT NULL DEFAULT 0,
	ADD COLUMN PubliclyViewable TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE Incidents
	ADD COLUMN Notes LONGTEXT NULL,
	ADD COLUMN ReportedByCustomerContactId INT NOT NULL DEFAULT 0,
	ADD COLUMN ParentId INT NOT NULL DEFAULT 0,
	ADD COLUMN PubliclyViewable TINYINT(1) NOT NULL DEFAULT 0;
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Copy defects', 0, 'Defects_Copy'), ('Export the defects list', 0, 'Defects_ExportGrid'),
	('Copy incidents', 0, 'Incidents_Copy'), ('Export the incidents list', 0, 'Incidents_ExportGrid');

-- The main window: the rights to change the database, to open the project and user dashboards
-- and the planning board, and to duplicate or copy items.
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Change the database', 0, 'Database_Manage'), ('View the dashboard', 0, 'DashboardView'), ('View the user dashboard', 0, 'UserDashboardView'),
	('View the planning board', 0, 'PlanningBoardView'), ('Duplicate and copy items', 0, 'ItemDuplicate');

-- Bulk edit of items: the escalation of each project's incidents (ProjectEscalationSettings,
-- ItemType as ItemTypes), and the level an incident is at (0: none).
CREATE TABLE ProjectEscalationSettings (
	ProjectId INT NOT NULL,
	ItemType INT NOT NULL,
	EscalationId INT NOT NULL,
	PRIMARY KEY (ProjectId, ItemType)
);
ALTER TABLE Incidents ADD COLUMN EscalationLevelId INT NOT NULL DEFAULT 0;

-- Tasks list: the columns of tasks that the list and the task screen read (notes, reporter and the
-- reporter's customer contact, parent item, shown on the portal, progress
-- and remaining work) and whether and when a task was completed; the rights to copy tasks and
-- export the tasks list.
ALTER TABLE Tasks
	ADD COLUMN Notes LONGTEXT NULL,
	ADD COLUMN ReportedById INT NOT NULL DEFAULT 0,
	ADD COLUMN ReportedByCustomerContactId INT NOT NULL DEFAULT 0,
	ADD COLUMN ParentId INT NOT NULL DEFAULT 0,
	ADD COLUMN PubliclyViewable TINYINT(1) NOT NULL DEFAULT 0,
	ADD COLUMN PercentComplete TINYINT UNSIGNED NOT NULL DEFAULT 0,
	ADD COLUMN RemainingDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN RemainingUnitTypeId INT NOT NULL DEFAULT 0,
	ADD COLUMN IsCompleted TINYINT(1) NOT NULL DEFAULT 0,
	ADD COLUMN CompletionDate DATETIME NULL;
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Copy tasks', 0, 'Tasks_Copy'), ('Export the tasks list', 0, 'Tasks_ExportGrid');

-- Projects tree: the favourites of each user (SourceType 0: a project; IncludeChildren: shown
-- with its subprojects), the field template (0: none) each project uses per item kind and product
-- (ValidProducts) and its workflow (0: none) per item kind; files attached to projects are in
-- Attachments (SourceType AttachmentSourceTypes.Project).
CREATE TABLE Favorites (
	FavoriteId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
	UserId INT NOT NULL,
	SourceType INT NOT NULL,
	SourceId INT NOT NULL,
	CreatedDateTime DATETIME NOT NULL,
	IncludeChildren TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE ProjectFieldTemplateSettings (
	ProjectId INT NOT NULL,
	ItemType INT NOT NULL,
	Product INT NOT NULL,
	FieldTemplateId INT NOT NULL DEFAULT 0,
	PRIMARY KEY (ProjectId, ItemType, Product)
);

CREATE TABLE ProjectWorkflowSettings (
	ProjectId INT NOT NULL,
	ItemType INT NOT NULL,
	WorkflowId INT NOT NULL DEFAULT 0,
	PRIMARY KEY (ProjectId, ItemType)
);

INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder, FieldType)
	SELECT r.RecordType, 'ProjectId', 'Project', 6, 0
	FROM (SELECT 0 AS RecordType UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) r;
INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder, FieldType) VALUES
	(4, 'Name', 'Name', 1, 0), (4, 'Description', 'Description', 2, 7), (4, 'StartDate', 'Start date', 3, 0),
	(4, 'DueDate', 'Due date', 4, 0), (4, 'IsActive', 'Active', 5, 0);

UPDATE SecurityFeatures SET FeatureKey = CASE FeatureName
	WHEN 'Add projects' THEN 'AddProjects'
	WHEN 'Edit projects' THEN 'EditProjects'
	WHEN 'Delete projects' THEN 'DeleteProjects'
	WHEN 'Add defects' THEN 'Defect_Add'
	WHEN 'Add features' THEN 'Feature_Add'
	WHEN 'Add tasks' THEN 'Task_Add'
	WHEN 'Add incidents' THEN 'Incident_Add' END
	WHERE IsProjectFeature = 1 AND FeatureKey IS NULL AND FeatureName IN ('Add projects', 'Edit projects', 'Delete projects', 'Add defects', 'Add features', 'Add tasks', 'Add incidents');
INSERT INTO SecurityFeatures (FeatureName, IsProjectFeature, FeatureKey) VALUES
	('Add attachments', 1, 'AddAttachments'), ('Manage source control repositories', 1, 'ManageScmRepositories'),
	('View feature change sets', 1, 'ViewFeatureChangeSets'), ('View task change sets', 1, 'ViewTaskChangeSets');
INSERT INTO SecurityRoleFeatures (SecurityRoleId, SecurityFeatureId) SELECT 1, SecurityFeatureId FROM SecurityFeatures WHERE FeatureKey IN ('AddAttachments', 'ManageScmRepositories', 'ViewFeatureChangeSets', 'ViewTaskChangeSets');

-- Custom field values: an item's value of each custom field (Fields.TableFieldName 'Custom_[FieldId]',
-- whose RecordType names the item kind), as text; dates as 'yyyy-MM-dd HH:mm:ss', pick lists by
-- the value's text.
CREATE TABLE CustomFieldValues (
	FieldId INT NOT NULL,
	ItemId INT NOT NULL,
	CustomValue LONGTEXT NOT NULL,
	PRIMARY KEY (FieldId, ItemId)
);
-- Item notes: each item kind's Notes column is a field as its Description is, so the Notes tab
-- edits it in place where the role may edit the field.
INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder, FieldType)
	SELECT r.RecordType, 'Notes', 'Notes', 7, 7
	FROM (SELECT 0 AS RecordType UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) r;
-- Item lists and the bulk edit: when each item was created; the columns the bulk edit form sets
-- (dates, builds, durations with their time units, the severity of incidents; a date of none is
-- NULL) and the fields of each kind it edits, by which roles are granted them and the menus
-- name them.
ALTER TABLE Defects
	ADD COLUMN CreatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
	ADD COLUMN DueDate DATETIME NULL,
	ADD COLUMN DateFound DATETIME NULL,
	ADD COLUMN DateFixed DATETIME NULL,
	ADD COLUMN BuildNumber VARCHAR(255) NOT NULL DEFAULT '',
	ADD COLUMN BuildNumberOfFix VARCHAR(255) NOT NULL DEFAULT '',
	ADD COLUMN EstimatedDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN DurationUnitTypeId INT NOT NULL DEFAULT 0,
	ADD COLUMN ActualDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN ActualUnitTypeId INT NOT NULL DEFAULT 0,
	ADD COLUMN RemainingDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN RemainingUnitTypeId INT NOT NULL DEFAULT 0;
ALTER TABLE Features
	ADD COLUMN CreatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
	ADD COLUMN DueDate DATETIME NULL,
	ADD COLUMN StartDate DATETIME NULL,
	ADD COLUMN CompletionDate DATETIME NULL,
	ADD COLUMN PlannedBuildNumber VARCHAR(255) NOT NULL DEFAULT '',
	ADD COLUMN ActualDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN ActualUnitTypeId INT NOT NULL DEFAULT 0;
ALTER TABLE Tasks
	ADD COLUMN CreatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
	ADD COLUMN DueDate DATETIME NULL,
	ADD COLUMN StartDate DATETIME NULL;
ALTER TABLE Incidents
	ADD COLUMN CreatedDateTime DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
	ADD COLUMN SeverityTypeId INT NOT NULL DEFAULT 0,
	ADD COLUMN DueDate DATETIME NULL,
	ADD COLUMN StartDate DATETIME NULL,
	ADD COLUMN CompletionDate DATETIME NULL,
	ADD COLUMN ReportedDate DATETIME NULL,
	ADD COLUMN EstimatedDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN DurationUnitTypeId INT NOT NULL DEFAULT 0,
	ADD COLUMN ActualDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN ActualUnitTypeId INT NOT NULL DEFAULT 0,
	ADD COLUMN RemainingDuration DOUBLE NOT NULL DEFAULT 0,
	ADD COLUMN RemainingUnitTypeId INT NOT NULL DEFAULT 0;
INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder)
	SELECT r.RecordType, f.TableFieldName, f.FieldLabel, f.DisplayOrder
	FROM (SELECT 0 AS RecordType UNION ALL SELECT 1 UNION ALL SELECT 2 UNION ALL SELECT 3) r,
		(SELECT 'WorkflowStepId' AS TableFieldName, 'Workflow step' AS FieldLabel, 7 AS DisplayOrder, '0123' AS RecordTypes
		UNION ALL SELECT 'EscalationLevelId', 'Escalation level', 8, '3'
		UNION ALL SELECT 'SeverityTypeId', 'Severity', 9, '03'
		UNION ALL SELECT 'CategoryTypeId', 'Category', 10, '2'
		UNION ALL SELECT 'ReportedById', 'Reported by', 11, '023'
		UNION ALL SELECT 'ReportedByCustomerContactId', 'Customer contact', 12, '0123'
		UNION ALL SELECT 'ReportedDate', 'Reported date', 13, '3'
		UNION ALL SELECT 'DateFound', 'Date found', 14, '0'
		UNION ALL SELECT 'DateFixed', 'Date fixed', 15, '0'
		UNION ALL SELECT 'StartDate', 'Start date', 16, '123'
		UNION ALL SELECT 'DueDate', 'Due date', 17, '0123'
		UNION ALL SELECT 'CompletionDate', 'Completion date', 18, '123'
		UNION ALL SELECT 'BuildNumber', 'Build number', 19, '0'
		UNION ALL SELECT 'BuildNumberOfFix', 'Build number of fix', 20, '0'
		UNION ALL SELECT 'PlannedBuildNumber', 'Planned build number', 21, '1'
		UNION ALL SELECT 'EstimatedDuration', 'Estimated duration', 22, '0123'
		UNION ALL SELECT 'ActualDuration', 'Actual duration', 23, '0123'
		UNION ALL SELECT 'RemainingDuration', 'Remaining duration', 24, '0123') f
	WHERE LOCATE(r.RecordType, f.RecordTypes) > 0
	ORDER BY r.RecordType, f.DisplayOrder;

-- Each kind's number field (the column Go to reads it by), not editable.
INSERT INTO Fields (RecordType, TableFieldName, FieldLabel, DisplayOrder, IsEditable) VALUES
	(0, 'DefectId', 'Defect number', 100, 0), (1, 'FeatureId', 'Feature number', 100, 0), (2, 'TaskId', 'Task number', 100, 0), (3, 'IncidentNumber', 'Incident number', 100, 0);
