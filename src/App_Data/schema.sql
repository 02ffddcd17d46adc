-- Stand-in for the application's SQL server database: the tables the timesheet module and the
-- other modules' stand-ins read and write, and a few rows of reference data. Run once, when the
-- database file (App_Data/timesheet.db) is created. Dates are TEXT 'yyyy-MM-dd HH:mm:ss';
-- hours and rates are DOUBLE (REAL affinity; Mono.Data.Sqlite reads a column declared REAL as float).

-- Reference data: coded parts (key column "Key").
CREATE TABLE IF NOT EXISTS Department (
    "Key" INTEGER PRIMARY KEY, Code TEXT UNIQUE COLLATE NOCASE, Description TEXT);
CREATE TABLE IF NOT EXISTS Section (
    "Key" INTEGER PRIMARY KEY, Code TEXT UNIQUE COLLATE NOCASE, Description TEXT,
    DepartmentKey INTEGER REFERENCES Department("Key"));
CREATE TABLE IF NOT EXISTS JobClassification (
    "Key" INTEGER PRIMARY KEY, Code TEXT UNIQUE COLLATE NOCASE, Description TEXT);
CREATE TABLE IF NOT EXISTS PayType (
    "Key" INTEGER PRIMARY KEY, Code TEXT UNIQUE COLLATE NOCASE, Description TEXT);
CREATE TABLE IF NOT EXISTS LeaveType (
    "Key" INTEGER PRIMARY KEY, Code TEXT UNIQUE COLLATE NOCASE, Description TEXT);
CREATE TABLE IF NOT EXISTS LaborType (
    "Key" INTEGER PRIMARY KEY, Code TEXT UNIQUE COLLATE NOCASE, Description TEXT);
CREATE TABLE IF NOT EXISTS BudgetNumber (
    "Key" INTEGER PRIMARY KEY, Code TEXT UNIQUE COLLATE NOCASE, Description TEXT);

-- People.
CREATE TABLE IF NOT EXISTS "Identity" (
    IdentityKey INTEGER PRIMARY KEY, FullName TEXT);
CREATE TABLE IF NOT EXISTS Contact (
    ContactKey INTEGER PRIMARY KEY,
    IdentityKey INTEGER REFERENCES "Identity"(IdentityKey));
CREATE TABLE IF NOT EXISTS Employee (
    EmployeeKey INTEGER PRIMARY KEY, EmployeeID TEXT UNIQUE COLLATE NOCASE,
    DepartmentKey INTEGER REFERENCES Department("Key"),
    SectionKey INTEGER REFERENCES Section("Key"),
    ContactKey INTEGER REFERENCES Contact(ContactKey));
CREATE TABLE IF NOT EXISTS EmployeeJobClass (
    EmployeeJobClassKey INTEGER PRIMARY KEY,
    EmployeeKey INTEGER REFERENCES Employee(EmployeeKey),
    JobClassificationKey INTEGER REFERENCES JobClassification("Key"));

-- Work Management.
CREATE TABLE IF NOT EXISTS ActivityDefinition (
    ActivityDefinitionKey INTEGER PRIMARY KEY, Code TEXT UNIQUE COLLATE NOCASE, Description TEXT);
CREATE TABLE IF NOT EXISTS Activity (
    ActivityKey INTEGER PRIMARY KEY,
    ActivityDefinitionKey INTEGER REFERENCES ActivityDefinition(ActivityDefinitionKey));
CREATE TABLE IF NOT EXISTS WorkOrder (
    WorkOrderKey INTEGER PRIMARY KEY, WorkOrderNumber INTEGER UNIQUE, Description TEXT,
    ActivityKey INTEGER REFERENCES Activity(ActivityKey));
CREATE TABLE IF NOT EXISTS TaskDefinition (
    TaskDefinitionKey INTEGER PRIMARY KEY, Code TEXT COLLATE NOCASE, Description TEXT,
    ActivityDefinitionKey INTEGER REFERENCES ActivityDefinition(ActivityDefinitionKey));

-- Customer Service.
CREATE TABLE IF NOT EXISTS ServiceRequest (
    ServiceRequestKey INTEGER PRIMARY KEY, RequestNumber INTEGER UNIQUE, Description TEXT);

-- Asset Management.
CREATE TABLE IF NOT EXISTS AssetType (
    AssetType INTEGER PRIMARY KEY, Description TEXT);
CREATE TABLE IF NOT EXISTS AssetInspectionType (
    InspectionTypeKey INTEGER PRIMARY KEY, InspectionType TEXT COLLATE NOCASE,
    AssetTypeKey INTEGER REFERENCES AssetType(AssetType), Description TEXT);
CREATE TABLE IF NOT EXISTS AssetInspection (
    AssetInspectionKey INTEGER PRIMARY KEY, InspectionNumber INTEGER UNIQUE, InspectionType TEXT COLLATE NOCASE,
    AssetTypeKey INTEGER REFERENCES AssetType(AssetType));

-- Labor records (key column CostKey).
CREATE TABLE IF NOT EXISTS EmployeeLeave (
    CostKey INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeKey INTEGER REFERENCES Employee(EmployeeKey),
    LeaveDateTime TEXT, LeaveDateTimeEnd TEXT, LeaveHours DOUBLE, Rate DOUBLE,
    LeaveTypeKey INTEGER REFERENCES LeaveType("Key"),
    JobClassificationKey INTEGER REFERENCES JobClassification("Key"),
    Comments TEXT,
    SourceBudgetNumberKey INTEGER REFERENCES BudgetNumber("Key"),
    DestBudgetNumberKey INTEGER REFERENCES BudgetNumber("Key"));
CREATE TABLE IF NOT EXISTS EmployeeOther (
    CostKey INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeKey INTEGER REFERENCES Employee(EmployeeKey),
    ChargeDateTime TEXT, ChargeDateTimeEnd TEXT, WorkHours DOUBLE, Rate DOUBLE,
    PayTypeKey INTEGER REFERENCES PayType("Key"),
    LaborTypeKey INTEGER REFERENCES LaborType("Key"),
    JobClassificationKey INTEGER REFERENCES JobClassification("Key"),
    Comments TEXT,
    SourceBudgetNumberKey INTEGER REFERENCES BudgetNumber("Key"),
    DestBudgetNumberKey INTEGER REFERENCES BudgetNumber("Key"));
CREATE TABLE IF NOT EXISTS LaborCost (
    CostKey INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeKey INTEGER REFERENCES Employee(EmployeeKey),
    WorkOrderKey INTEGER REFERENCES WorkOrder(WorkOrderKey),
    TaskKey INTEGER REFERENCES TaskDefinition(TaskDefinitionKey),
    ChargeDateTime TEXT, ChargeDateTimeEnd TEXT, HoursWorked DOUBLE, Rate DOUBLE,
    PayTypeKey INTEGER REFERENCES PayType("Key"),
    JobClassificationKey INTEGER REFERENCES JobClassification("Key"),
    Comments TEXT,
    SourceBudgetKey INTEGER REFERENCES BudgetNumber("Key"),
    DestinationBudgetKey INTEGER REFERENCES BudgetNumber("Key"));
CREATE TABLE IF NOT EXISTS LaborInspectionCost (
    CostKey INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeKey INTEGER REFERENCES Employee(EmployeeKey),
    ServiceRequestKey INTEGER REFERENCES ServiceRequest(ServiceRequestKey),
    ChargeDateTimeStart TEXT, ChargeDateTimeEnd TEXT, HoursWorked DOUBLE, Rate DOUBLE,
    PayTypeKey INTEGER REFERENCES PayType("Key"),
    JobClassificationKey INTEGER REFERENCES JobClassification("Key"),
    Comments TEXT,
    SourceBudgetKey INTEGER REFERENCES BudgetNumber("Key"),
    DestinationBudgetKey INTEGER REFERENCES BudgetNumber("Key"));
CREATE TABLE IF NOT EXISTS AssetInspectionLaborCost (
    CostKey INTEGER PRIMARY KEY AUTOINCREMENT,
    EmployeeKey INTEGER REFERENCES Employee(EmployeeKey),
    ChargeDateTime TEXT, ChargeDateTimeEnd TEXT, HoursWorked DOUBLE, Rate DOUBLE,
    PayTypeKey INTEGER REFERENCES PayType("Key"),
    JobClassificationKey INTEGER REFERENCES JobClassification("Key"),
    InspectionKey INTEGER, InspectionType INTEGER,
    AssetTypeKey INTEGER REFERENCES AssetType(AssetType),
    Comments TEXT,
    SourceBudgetKey INTEGER REFERENCES BudgetNumber("Key"),
    DestinationBudgetKey INTEGER REFERENCES BudgetNumber("Key"));

-- Leave and other time as one schedule (the leave calendar).
CREATE VIEW IF NOT EXISTS EmployeeSchedule AS
    SELECT CostKey * 2 AS EmployeeScheduleKey, CostKey AS SourceKey, EmployeeKey,
           LeaveDateTime AS ScheduledStartDateTime, LeaveDateTimeEnd AS ScheduledCompletionDateTime,
           1 AS EmployeeLeave, 0 AS EmployeeOther
      FROM EmployeeLeave
    UNION ALL
    SELECT CostKey * 2 + 1, CostKey, EmployeeKey, ChargeDateTime, ChargeDateTimeEnd, 0, 1
      FROM EmployeeOther;

-- Reference rows.
INSERT OR IGNORE INTO Department ("Key", Code, Description) VALUES
    (1, 'PW', 'Public Works'), (2, 'PK', 'Parks');
INSERT OR IGNORE INTO Section ("Key", Code, Description, DepartmentKey) VALUES
    (1, 'STR', 'Streets', 1), (2, 'GRD', 'Grounds', 2);
INSERT OR IGNORE INTO "Identity" (IdentityKey, FullName) VALUES
    (1, 'Alice Moreno'), (2, 'Ben Okafor'), (3, 'Carla Jensen');
INSERT OR IGNORE INTO Contact (ContactKey, IdentityKey) VALUES (1, 1), (2, 2), (3, 3);
INSERT OR IGNORE INTO Employee (EmployeeKey, EmployeeID, DepartmentKey, SectionKey, ContactKey) VALUES
    (1, 'E100', 1, 1, 1), (2, 'E200', 1, 1, 2), (3, 'E300', 2, 2, 3);
INSERT OR IGNORE INTO JobClassification ("Key", Code, Description) VALUES
    (1, 'OPR', 'Equipment Operator'), (2, 'LAB', 'Laborer'), (3, 'SUP', 'Supervisor');
INSERT OR IGNORE INTO EmployeeJobClass (EmployeeJobClassKey, EmployeeKey, JobClassificationKey) VALUES
    (1, 1, 1), (2, 1, 3), (3, 2, 2), (4, 3, 2), (5, 3, 1);
INSERT OR IGNORE INTO PayType ("Key", Code, Description) VALUES
    (1, 'REG', 'Regular'), (2, 'OT', 'Overtime');
INSERT OR IGNORE INTO LeaveType ("Key", Code, Description) VALUES
    (1, 'VAC', 'Vacation'), (2, 'SICK', 'Sick Leave');
INSERT OR IGNORE INTO LaborType ("Key", Code, Description) VALUES
    (1, 'ADM', 'Administration'), (2, 'TRN', 'Training');
INSERT OR IGNORE INTO BudgetNumber ("Key", Code, Description) VALUES
    (1, 'B-1000', 'Operations'), (2, 'B-2000', 'Capital Projects');
-- Activity definition 1 is "no activity", as the timesheet's task lookup takes it.
INSERT OR IGNORE INTO ActivityDefinition (ActivityDefinitionKey, Code, Description) VALUES
    (1, 'NONE', 'No activity'), (2, 'PAVE', 'Pavement Repair'), (3, 'MOW', 'Mowing');
INSERT OR IGNORE INTO Activity (ActivityKey, ActivityDefinitionKey) VALUES (1, 1), (2, 2), (3, 3);
INSERT OR IGNORE INTO WorkOrder (WorkOrderKey, WorkOrderNumber, Description, ActivityKey) VALUES
    (1, 1001, 'Patch potholes on Main Street', 2), (2, 1002, 'Mow Riverside Park', 3),
    (3, 1003, 'General yard upkeep', 1);
INSERT OR IGNORE INTO TaskDefinition (TaskDefinitionKey, Code, Description, ActivityDefinitionKey) VALUES
    (1, 'CUT', 'Cut and remove pavement', 2), (2, 'FILL', 'Fill and compact', 2),
    (3, 'MOW', 'Mow turf', 3), (4, 'TRIM', 'Trim edges', 3);
INSERT OR IGNORE INTO ServiceRequest (ServiceRequestKey, RequestNumber, Description) VALUES
    (1, 5001, 'Streetlight out on Elm Avenue'), (2, 5002, 'Fallen tree branch in park');
-- Asset type keys start at 2: the inspection lookup takes 1 as "already applied".
INSERT OR IGNORE INTO AssetType (AssetType, Description) VALUES (2, 'Hydrant'), (3, 'Valve');
INSERT OR IGNORE INTO AssetInspectionType (InspectionTypeKey, InspectionType, AssetTypeKey, Description) VALUES
    (1, 'HYD-ANNUAL', 2, 'Annual hydrant inspection'), (2, 'HYD-FLOW', 2, 'Hydrant flow test'),
    (3, 'VLV-EXER', 3, 'Valve exercise'), (4, 'VLV-ANNUAL', 3, 'Annual valve inspection');
INSERT OR IGNORE INTO AssetInspection (AssetInspectionKey, InspectionNumber, InspectionType, AssetTypeKey) VALUES
    (1, 1, 'HYD-ANNUAL', 2), (2, 2, 'VLV-EXER', 3), (3, 12, 'HYD-FLOW', 2);
