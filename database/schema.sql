-- Scan results database: the tables and columns that the console's SQL reads.
-- Scans and their hosts (010, 016, 020), the hosts' registry entries (010).
CREATE TABLE [Scans] ([ScansID] INTEGER PRIMARY KEY, [Session] INTEGER, [CreatedOn] DATETIME, [ScanTarget] TEXT);
CREATE TABLE [Scan] ([ScanID] INTEGER PRIMARY KEY, [ScansID] INTEGER, [IP] TEXT, [OS] TEXT, [Hostname] TEXT);
CREATE TABLE [Registry] ([ScanID] INTEGER, [RegEntry] TEXT);
-- The vulnerability level (0-10) computed for a host of a scan (022).
CREATE TABLE [VulnLevels] ([ScanID] INTEGER, [VulnLevel] INTEGER);
-- Applications found by the scans (002, 016).
CREATE TABLE [AppsInstalled] ([ScanID] INTEGER, [AppName] TEXT, [AppVersion] TEXT, [AppPublisher] TEXT, [Unauthorized] INTEGER);
-- Deployment tasks, one row per task, computer and patch (011).
CREATE TABLE [Deployments] ([TaskID] INTEGER, [Type] INTEGER, [DateStarted] DATETIME, [Session] INTEGER, [Target] TEXT,
    [Completed] INTEGER, [Error] TEXT, [PatchType] INTEGER, [DisplayName] TEXT, [DeploymentDetailCompleted] INTEGER);
