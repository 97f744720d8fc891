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

-- ModuleType (ModuleTasks.GetConfigureationCatagoryList): the function modules a configuration takes.
CREATE TABLE "ModuleType" ("Id" integer primary key autoincrement not null, "Configuration" varchar, "IsEnable" integer, "IsActive" integer);
INSERT INTO "ModuleType" VALUES (1, 'Siren', 1, 1);
INSERT INTO "ModuleType" VALUES (2, 'Lightbar', 1, 1);
INSERT INTO "ModuleType" VALUES (3, 'Signal Master', 1, 1);
INSERT INTO "ModuleType" VALUES (4, 'External Relay', 1, 1);
INSERT INTO "ModuleType" VALUES (5, 'ILS System', 1, 1);

-- Signal master (SignalMasterTask). Type MIDs = Constants.FrontSM_MID 0x87 / RearSM_MID 0x85.
-- Pattern type names end in "Patterns": the view model strips that word to name the function
-- ("SAE Patterns" + option "Left" -> "SAE Left"). PIDs 87/88 are taken by Low Power/Fast.
CREATE TABLE "SignalMasterType" ("Id" integer primary key autoincrement not null, "Name" varchar, "Description" varchar, "MID" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "SignalMasterType" ("Id", "Name", "Description", "MID", "Status") VALUES (1, 'Front Signal Master', 'Signal master bar at the front', 0x87, 1);
INSERT INTO "SignalMasterType" ("Id", "Name", "Description", "MID", "Status") VALUES (2, 'Rear Signal Master', 'Signal master bar at the rear', 0x85, 1);
INSERT INTO "SignalMasterType" ("Id", "Name", "Description", "MID", "Status") VALUES (3, 'Side Signal Master', 'Inactive: not offered', 0x86, 0);

CREATE TABLE "SignalMasterPatternType" ("Id" integer primary key autoincrement not null, "Name" varchar, "PID" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "SignalMasterPatternType" ("Id", "Name", "PID", "Status") VALUES (1, 'SAE Patterns', 0x22, 1);
INSERT INTO "SignalMasterPatternType" ("Id", "Name", "PID", "Status") VALUES (2, 'Non-SAE Patterns', 0x23, 1);
INSERT INTO "SignalMasterPatternType" ("Id", "Name", "PID", "Status") VALUES (3, 'Legacy Patterns', 0x24, 0);

-- SignalMasterOption has no Status (not a BaseEntity). IsSAEDirectional splits the SAE / non-SAE lists.
CREATE TABLE "SignalMasterOption" ("Id" integer primary key autoincrement not null, "Name" varchar, "DAT" integer, "IsSAEDirectional" integer);
INSERT INTO "SignalMasterOption" VALUES (1, 'Left', 1, 1);
INSERT INTO "SignalMasterOption" VALUES (2, 'Right', 2, 1);
INSERT INTO "SignalMasterOption" VALUES (3, 'Center Out', 3, 1);
INSERT INTO "SignalMasterOption" VALUES (4, 'Warning 1', 4, 0);
INSERT INTO "SignalMasterOption" VALUES (5, 'Warning 2', 5, 0);
INSERT INTO "SignalMasterOption" VALUES (6, 'Alternating', 6, 0);

-- Lightbar types (LightbarTypeTasks.GetActiveList(DeviceID), the app passes DeviceID 1).
-- MID 0x72 (114) = lightbar MID of the flash patterns and of DataControl's lightbar records. "None" (Id 0) is added by the code, not stored.
CREATE TABLE "LightbarType" ("Id" integer primary key autoincrement not null, "Name" varchar, "Description" varchar, "MID" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "LightbarType" ("Id", "Name", "Description", "MID", "Status") VALUES (1, 'Full Size Lightbar', 'Full size roof lightbar', 0x72, 1);
INSERT INTO "LightbarType" ("Id", "Name", "Description", "MID", "Status") VALUES (2, 'Mini Lightbar', 'Mini roof lightbar', 0x72, 1);
INSERT INTO "LightbarType" ("Id", "Name", "Description", "MID", "Status") VALUES (3, 'Interior Lightbar', 'Interior windshield lightbar', 0x72, 1);

-- Link table with no entity class, used only in raw SQL (LightbarTasks.cs).
CREATE TABLE "DeviceLightBarType" ("Id" integer primary key autoincrement not null, "DeviceID" integer, "LightBarTypeId" integer);
INSERT INTO "DeviceLightBarType" VALUES (1, 1, 1);
INSERT INTO "DeviceLightBarType" VALUES (2, 1, 2);
INSERT INTO "DeviceLightBarType" VALUES (3, 1, 3);

-- Lightbar options (LightbarOption left join LightbarXOptions): the lightbar functions of
-- DataControl.FunctionLookUp (MID 114), named by the text it compares (the SSP tab passes the
-- option name to it unchanged) and with the PID it writes. Names must not contain "On", "Off",
-- ":" or "Flash Pattern" (the view models strip/match those in saved titles).
CREATE TABLE "LightbarOption" ("Id" integer primary key autoincrement not null, "Name" varchar, "PID" integer, "Description" varchar, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (1, 'Steady Burn', 48, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (2, 'Cruise Light LB', 49, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (3, 'Cruise Light II LB', 49, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (4, 'Scene Left', 72, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (5, 'Scene Right', 71, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (6, 'White Light Cutoff', 56, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (7, 'Dimming LB', 101, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (8, 'Left Alley', 64, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (9, 'Right Alley', 65, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (10, 'Takedowns', 66, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (11, 'Jog Left', 67, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (12, 'Jog Right', 68, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (13, 'Work Light', 69, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (14, 'Scene Light', 70, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (15, 'Driver Side End Cutoff', 104, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (16, 'Passenger Side End Cutoff', 105, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (17, 'Front Light Cutoff', 97, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (18, 'Rear Light Cutoff', 98, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (19, 'Rear Scene', 107, 1);
INSERT INTO "LightbarOption" ("Id", "Name", "PID", "Status") VALUES (20, 'Flash Takedown/Alley', 100, 1);

-- Options each lightbar type supports (every type, every option); DAT = data byte sent when the
-- option is on, the on data FunctionLookUp writes (2 for "Cruise Light II LB", else 1).
CREATE TABLE "LightbarXOptions" ("Id" integer primary key autoincrement not null, "LightbarTypeId" integer, "LightbarOptionsId" integer, "IsEnabled" integer, "DAT" integer);
INSERT INTO "LightbarXOptions" ("LightbarTypeId", "LightbarOptionsId", "IsEnabled", "DAT") SELECT LT."Id", LO."Id", 1, CASE LO."Name" WHEN 'Cruise Light II LB' THEN 2 ELSE 1 END FROM "LightbarType" AS LT, "LightbarOption" AS LO ORDER BY LT."Id", LO."Id";

-- PA640 relays (RelaysTask -> RelayPA640ViewModel, MID Constants.PathFinder_RelayMID 0x93).
-- PID, PWMPID, PWMCruiseValue, PWMLowPowerValue are hex text "00".."FF" (Convert.ToByte(x, 16)).
CREATE TABLE "PathFinderRelays" ("PathFinderRelayID" integer primary key autoincrement not null, "RelayFunctionName" varchar, "PID" varchar, "PWMPID" varchar, "PWMCruiseValue" varchar, "PWMLowPowerValue" varchar, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (1, 'Front Flood', '01', '11', '80', '40', 1);
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (2, 'Rear Flood', '02', '12', '80', '40', 1);
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (3, 'Scene Left', '03', '13', '80', '40', 1);
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (4, 'Scene Right', '04', '14', '80', '40', 1);
INSERT INTO "PathFinderRelays" ("PathFinderRelayID", "RelayFunctionName", "PID", "PWMPID", "PWMCruiseValue", "PWMLowPowerValue", "Status") VALUES (5, 'Spare', '05', '15', '80', '40', 0);

-- Vehicles (VehicleViewModel via VehicleTask). Year + " " + Model is compared by XMLControl
-- against "2018 Charger Pursuit" / "2018 Police Interceptor Utility".
CREATE TABLE "Vehicle" ("Id" integer primary key autoincrement not null, "Make" varchar, "Model" varchar, "Year" varchar, "IsActive" integer, "Title" varchar, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "Vehicle" ("Id", "Make", "Model", "Year", "IsActive", "Title", "Status") VALUES (1, 'Dodge', 'Charger Pursuit', '2018', 1, '2018 Dodge Charger Pursuit', 1);
INSERT INTO "Vehicle" ("Id", "Make", "Model", "Year", "IsActive", "Title", "Status") VALUES (2, 'Ford', 'Police Interceptor Utility', '2018', 1, '2018 Ford Police Interceptor Utility', 1);
-- Not offered: 3 is not active, 4 has Status 0.
INSERT INTO "Vehicle" ("Id", "Make", "Model", "Year", "IsActive", "Title", "Status") VALUES (3, 'Chevrolet', 'Tahoe PPV', '2015', 0, '2015 Chevrolet Tahoe PPV', 1);
INSERT INTO "Vehicle" ("Id", "Make", "Model", "Year", "IsActive", "Title", "Status") VALUES (4, 'Ford', 'Crown Victoria', '2011', 1, '2011 Ford Crown Victoria', 0);

-- Vehicle events (signals a CAN input can follow). A vehicle's events are those with a
-- CanConfiguration row on one of its CANMessage rows.
CREATE TABLE "VehicleEvents" ("Id" integer primary key autoincrement not null, "Title" varchar, "IsActive" integer, "Status" integer, "CreatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000', "UpdatedDate" datetime DEFAULT '2024-01-01T00:00:00.0000000');
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (1, 'Brake', 1, 1);
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (2, 'Driver Door', 1, 1);
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (3, 'Gear Position', 1, 1);
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (4, 'Headlights', 1, 1);
-- Not offered although vehicle 1 carries them: 5 is not active, 6 has Status 0.
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (5, 'Ignition Key', 0, 1);
INSERT INTO "VehicleEvents" ("Id", "Title", "IsActive", "Status") VALUES (6, 'Seat Belt', 1, 0);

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
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (5, 4, 3, 3, 4, 4, 1, 1);
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (6, 3, 4, 4, 6, 2, 0, 1);
-- 7 and 8 carry the events vehicle 1 does not offer; 9 (Status 0) does not offer Headlights on vehicle 1.
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (7, 1, 5, 5, 0, 1, 0, 1);
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (8, 1, 6, 5, 1, 1, 0, 1);
INSERT INTO "CanConfiguration" ("Id", "CANMessageId", "EventId", "StartByteNumber", "StartBitNumber", "SignalLength", "ByteOrder", "Status") VALUES (9, 1, 4, 6, 0, 2, 0, 0);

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
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (16, 5, 'Unknown', 15, 0);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (13, 6, 'Lamps Off_Default', 0, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (14, 6, 'Low Beam', 1, 1);
INSERT INTO "CANEventValues" ("Id", "EventId", "Description", "Value", "Status") VALUES (15, 6, 'High Beam', 2, 1);
