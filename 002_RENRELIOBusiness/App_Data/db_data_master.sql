-- Master database read by the business library through
-- DatabaseService.GetConnection(Enums.DBType.MASTERDB) = <exe folder>/App_Data/db_data_master.sqlite.
-- Build: python3 -c "import sqlite3; c=sqlite3.connect('db_data_master.sqlite'); c.executescript(open('db_data_master.sql').read()); c.commit()"
-- Table name = entity class name (no [Table] attributes); columns = entity property names, typed
-- the way sqlite-net maps them (int/bool -> integer, string -> varchar, DateTime -> datetime text,
-- since the connection is opened with storeDateTimeAsTicks false). BaseEntity adds Status,
-- CreatedDate and UpdatedDate; Status = 1 marks an active row.

-- Device (DeviceTask.SystemOptions). Id = Enums.DeviceType value.
CREATE TABLE "Device" ("Id" integer, "Name" varchar, "Description" varchar, "Status" integer);
INSERT INTO "Device" VALUES (1, 'SSP3000', 'SSP3000 control head', 1);
INSERT INTO "Device" VALUES (2, 'PA300CN', 'PA300CN control head', 1);
INSERT INTO "Device" VALUES (3, 'SSP2000', 'SSP2000 control head', 1);
INSERT INTO "Device" VALUES (4, 'PA640', 'PA640 control head', 1);

-- ModuleType (ModuleTasks.GetConfigureationCatagoryList).
CREATE TABLE "ModuleType" ("Id" integer primary key autoincrement not null, "Configuration" varchar, "IsEnable" integer, "IsActive" integer);
INSERT INTO "ModuleType" VALUES (1, 'Siren', 1, 1);
INSERT INTO "ModuleType" VALUES (2, 'Lightbar', 1, 1);
INSERT INTO "ModuleType" VALUES (3, 'Signal Master', 1, 1);
INSERT INTO "ModuleType" VALUES (4, 'External Relay', 1, 1);
INSERT INTO "ModuleType" VALUES (5, 'ILS System', 1, 1);

-- Property (DatabaseEntities/Property.cs): default properties of an input. Type = PropertyTypes.Key,
-- PrimeryOper = PrimaryOperatorModel.Key.
CREATE TABLE "Property" ("SireInputs" varchar, "Type" varchar, "NumStep" integer, "NumStepOff" integer, "BeepEnable" integer, "BeepReminder" integer, "VariableOnTimerValue" integer, "VariableOffTimerValue" integer, "PrimeryOper" varchar, "PrimeryValue" integer);
INSERT INTO "Property" VALUES ('BTN_1', 'TOGGLE', 0, 0, 1, 0, 0, 0, 'REL_EQUAL', 0);
INSERT INTO "Property" VALUES ('BTN_2', 'STEP', 3, 0, 1, 0, 0, 0, 'REL_EQUAL', 0);
INSERT INTO "Property" VALUES ('BATTERY_VOLTAGE_DETECT', 'MOMENTARY', 0, 0, 0, 0, 0, 0, 'REL_LESS_THAN', 5);

-- Signal master (SignalMasterTask). Type MIDs = Constants.FrontSM_MID 0x87 / RearSM_MID 0x85.
-- Pattern type names end in "Patterns": the view model strips that word to name the function
-- ("SAE Patterns" + option "Left" -> "SAE Left"). PIDs 87/88 are taken by Low Power/Fast.
CREATE TABLE "SignalMasterType" ("Id" integer primary key autoincrement not null, "Name" varchar, "Description" varchar, "MID" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "SignalMasterType" ("Id", "Name", "Description", "MID", "Status") VALUES (1, 'Front Signal Master', 'Signal master bar at the front', 0x87, 1);
INSERT INTO "SignalMasterType" ("Id", "Name", "Description", "MID", "Status") VALUES (2, 'Rear Signal Master', 'Signal master bar at the rear', 0x85, 1);

CREATE TABLE "SignalMasterPatternType" ("Id" integer primary key autoincrement not null, "Name" varchar, "PID" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "SignalMasterPatternType" ("Id", "Name", "PID", "Status") VALUES (1, 'SAE Patterns', 0x22, 1);
INSERT INTO "SignalMasterPatternType" ("Id", "Name", "PID", "Status") VALUES (2, 'Non-SAE Patterns', 0x23, 1);

-- SignalMasterOption has no Status (not a BaseEntity). IsSAEDirectional splits the SAE / non-SAE lists.
CREATE TABLE "SignalMasterOption" ("Id" integer primary key autoincrement not null, "Name" varchar, "DAT" integer, "IsSAEDirectional" integer);
INSERT INTO "SignalMasterOption" VALUES (1, 'Left', 1, 1);
INSERT INTO "SignalMasterOption" VALUES (2, 'Right', 2, 1);
INSERT INTO "SignalMasterOption" VALUES (3, 'Center Out', 3, 1);
INSERT INTO "SignalMasterOption" VALUES (4, 'Warning 1', 4, 0);
INSERT INTO "SignalMasterOption" VALUES (5, 'Warning 2', 5, 0);
INSERT INTO "SignalMasterOption" VALUES (6, 'Alternating', 6, 0);

-- Lightbar types (LightbarTypeTasks.GetActiveList(DeviceID), the app passes DeviceID 1).
-- MID 0x72 = lightbar MID of the flash patterns. "None" (Id 0) is added by the code, not stored.
CREATE TABLE "LightbarType" ("Id" integer primary key autoincrement not null, "Name" varchar, "Description" varchar, "MID" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "LightbarType" ("Id", "Name", "Description", "MID", "Status") VALUES (1, 'Full Size Lightbar', 'Full size roof lightbar', 0x72, 1);
INSERT INTO "LightbarType" ("Id", "Name", "Description", "MID", "Status") VALUES (2, 'Mini Lightbar', 'Mini roof lightbar', 0x72, 1);
INSERT INTO "LightbarType" ("Id", "Name", "Description", "MID", "Status") VALUES (3, 'Interior Lightbar', 'Interior windshield lightbar', 0x72, 1);

-- Link table with no entity class, used only in raw SQL (BlinkTasks.cs).
CREATE TABLE "DeviceLightBarType" ("Id" integer primary key autoincrement not null, "DeviceID" integer, "LightBarTypeId" integer);
INSERT INTO "DeviceLightBarType" VALUES (1, 1, 1);
INSERT INTO "DeviceLightBarType" VALUES (2, 1, 2);
INSERT INTO "DeviceLightBarType" VALUES (3, 1, 3);
INSERT INTO "DeviceLightBarType" VALUES (4, 4, 1);
INSERT INTO "DeviceLightBarType" VALUES (5, 4, 2);

-- Lightbar options (LightbarOption left join LightbarXOptions). Names must not contain "On",
-- "Off", ":" or "Flash Pattern" (the view models strip/match those in saved titles).
CREATE TABLE "LightbarOption" ("Id" integer primary key autoincrement not null, "Name" varchar, "PID" integer, "Description" varchar, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Description", "Status") VALUES (1, 'Takedown', 0x24, 'Front white takedown lights', 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Description", "Status") VALUES (2, 'Alley Left', 0x25, 'Left side alley light', 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Description", "Status") VALUES (3, 'Alley Right', 0x26, 'Right side alley light', 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Description", "Status") VALUES (4, 'Rear Cut', 0x27, 'Rear lights cut', 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Description", "Status") VALUES (5, 'Steady Burn', 0x28, 'Steady burn cruise lights', 1);

-- Options each lightbar type supports; DAT = data byte sent when the option is on.
CREATE TABLE "LightbarXOptions" ("Id" integer primary key autoincrement not null, "LightbarTypeId" integer, "LightbarOptionsId" integer, "IsEnabled" integer, "DAT" integer);
INSERT INTO "LightbarXOptions" VALUES (1, 1, 1, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (2, 1, 2, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (3, 1, 3, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (4, 1, 4, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (5, 1, 5, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (6, 2, 1, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (7, 2, 2, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (8, 2, 3, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (9, 3, 1, 1, 1);
INSERT INTO "LightbarXOptions" VALUES (10, 3, 5, 1, 1);

-- PA640 relays (RelaysTask -> RelayPA640ViewModel, MID Constants.PathFinder_RelayMID 0x93).
-- PID, PWMPID, PWMCruiseValue, PWMLowPowerValue are hex text "00".."FF" (Convert.ToByte(x, 16)).
CREATE TABLE "PathFinderRelays" ("PathFinderRelayID" integer primary key autoincrement not null, "RelayFunctionName" varchar, "PID" varchar, "PWMPID" varchar, "PWMCruiseValue" varchar, "PWMLowPowerValue" varchar, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (1, 'Front Flood', '01', '11', '80', '40', 1);
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (2, 'Rear Flood', '02', '12', '80', '40', 1);
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (3, 'Scene Left', '03', '13', '80', '40', 1);
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (4, 'Scene Right', '04', '14', '80', '40', 1);

-- Vehicles (VehicleViewModel via VehicleTask). Year + " " + Model is compared by XMLControl
-- against "2018 Charger Pursuit" / "2018 Police Interceptor Utility".
CREATE TABLE "Vehicle" ("Id" integer primary key autoincrement not null, "Make" varchar, "Model" varchar, "Year" varchar, "IsActive" integer, "Title" varchar, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "Vehicle" ("Id", "Make", "Model", "Year", "IsActive", "Title", "Status") VALUES (1, 'Dodge', 'Charger Pursuit', '2018', 1, '2018 Dodge Charger Pursuit', 1);
INSERT INTO "Vehicle" ("Id", "Make", "Model", "Year", "IsActive", "Title", "Status") VALUES (2, 'Ford', 'Police Interceptor Utility', '2018', 1, '2018 Ford Police Interceptor Utility', 1);

-- Vehicle events (signals a CAN input can follow). A vehicle's events are those with a
-- CanConfiguration row on one of its CANMessage rows.
CREATE TABLE "VehicleEvents" ("Id" integer primary key autoincrement not null, "Title" varchar, "IsActive" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (1, 'Brake', 1, 1);
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (2, 'Driver Door', 1, 1);
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (3, 'Gear Position', 1, 1);
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (4, 'Headlights', 1, 1);

-- CAN frames of a vehicle. FrameFormat = Enums.CanFrameFormat_t (0 standard, 1 extended).
CREATE TABLE "CANMessage" ("Id" integer primary key autoincrement not null, "VehicleId" integer, "MessageId" integer, "FrameFormat" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "CANMessage" ("Id", "VehicleId", "MessageId", "FrameFormat", "Status") VALUES (1, 1, 0x0F3, 0, 1);
INSERT INTO "CANMessage" ("Id", "VehicleId", "MessageId", "FrameFormat", "Status") VALUES (2, 1, 0x18FEF100, 1, 1);
INSERT INTO "CANMessage" ("Id", "VehicleId", "MessageId", "FrameFormat", "Status") VALUES (3, 2, 0x3B3, 0, 1);
INSERT INTO "CANMessage" ("Id", "VehicleId", "MessageId", "FrameFormat", "Status") VALUES (4, 2, 0x18F00503, 1, 1);

-- Where an event's signal sits in a CAN frame. CanConfigurationTask joins on CANMessageId and
-- filters cc.EventId (= VehicleEvents.Id) and cm.VehicleId.
-- ByteOrder 0 = big endian, nonzero = little endian.
CREATE TABLE "CanConfiguration" ("Id" integer primary key autoincrement not null, "CANMessageId" integer, "EventId" integer, "StartByteNumber" integer, "StartBitNumber" integer, "SignalLength" integer, "ByteOrder" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (1, 1, 1, 2, 0, 1, 0, 1);
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (2, 1, 2, 3, 4, 1, 0, 1);
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (3, 2, 3, 0, 0, 4, 1, 1);
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (4, 3, 1, 1, 2, 1, 0, 1);
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (5, 4, 3, 3, 0, 4, 1, 1);
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (6, 3, 4, 4, 6, 2, 0, 1);

-- Selectable values of a signal. EventId = CanConfiguration.Id (CanConfigurationTask reads them
-- by the configuration's Id). Exactly one Description per signal contains "_default": its Value
-- becomes DefaultVal in the CAN file.
CREATE TABLE "CANEventValues" ("Id" integer primary key autoincrement not null, "EventId" integer, "Description" varchar, "Value" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (1, 1, 'Released_Default', 0, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (2, 1, 'Pressed', 1, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (3, 2, 'Closed_Default', 0, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (4, 2, 'Open', 1, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (5, 3, 'Park_Default', 1, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (6, 3, 'Reverse', 2, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (7, 3, 'Neutral', 3, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (8, 3, 'Drive', 4, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (9, 4, 'Released_Default', 0, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (10, 4, 'Pressed', 1, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (11, 5, 'Park_Default', 1, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (12, 5, 'Drive', 4, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (13, 6, 'Lamps Off_Default', 0, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (14, 6, 'Low Beam', 1, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (15, 6, 'High Beam', 2, 1);
