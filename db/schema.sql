-- CarServer on MariaDB: tables, the user view, the report procedures and the seed the site needs.
-- Procedure lists are comma-separated codes or ids; an empty string means "no filter".
-- Rows are limited to the sites mapped to User_Id in UserSiteMap.
DROP DATABASE IF EXISTS CarServer;
CREATE DATABASE CarServer CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
USE CarServer;

CREATE TABLE MUserType (Id INT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE MUser (
  Id INT AUTO_INCREMENT PRIMARY KEY, UserName VARCHAR(100) NOT NULL UNIQUE, Password VARCHAR(100) COLLATE utf8mb4_bin,
  Name VARCHAR(100), LastName VARCHAR(100), Display VARCHAR(200), UserType INT NOT NULL, C_Date DATETIME NOT NULL);
CREATE TABLE UserLogInSession (
  Id INT AUTO_INCREMENT PRIMARY KEY, LogDateTime DATETIME NOT NULL, LogIPAddress VARCHAR(50),
  Session_ID VARCHAR(100), User_ID INT NOT NULL);
CREATE TABLE UserAuthen (AuthenKey VARCHAR(50) PRIMARY KEY, ExpireDate DATETIME NOT NULL, User_Name VARCHAR(100));

CREATE TABLE Site (Code VARCHAR(20) PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE Station (Code VARCHAR(20) PRIMARY KEY, Site_Code VARCHAR(20) NOT NULL, Name VARCHAR(100) NOT NULL);
CREATE TABLE UserSiteMap (User_Id INT NOT NULL, Site_Code VARCHAR(20) NOT NULL, PRIMARY KEY (User_Id, Site_Code));
CREATE TABLE CarTyp (Id INT PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE Agent (Code VARCHAR(20) PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE PartyTyp (Code VARCHAR(20) PRIMARY KEY, Name VARCHAR(100) NOT NULL);
CREATE TABLE Party (Id INT PRIMARY KEY, Name VARCHAR(100) NOT NULL, Party_Type VARCHAR(20) NOT NULL);
CREATE TABLE CarDetail (
  Id INT AUTO_INCREMENT PRIMARY KEY, LicenseNumber VARCHAR(20) NOT NULL, Province VARCHAR(50) NOT NULL,
  CarTyp_Id INT NOT NULL, Agent_Code VARCHAR(20) NOT NULL, Site_Code VARCHAR(20) NOT NULL, RegisterDate DATETIME NOT NULL);
CREATE TABLE TransactionRaw (
  Id INT AUTO_INCREMENT PRIMARY KEY, LicenseNumber VARCHAR(20) NOT NULL, Province VARCHAR(50) NOT NULL,
  CarTyp_Id INT NOT NULL, Agent_Code VARCHAR(20) NOT NULL, Party_Id INT NOT NULL, Site_Code VARCHAR(20) NOT NULL,
  Station_Code VARCHAR(20) NOT NULL, EntryDate DATETIME NOT NULL, ExitDate DATETIME NULL);

CREATE VIEW View_UserInfo AS
  SELECT u.Id, u.UserName, u.Display, t.Name AS UserType_Name, u.C_Date,
         (SELECT GROUP_CONCAT(m.Site_Code ORDER BY m.Site_Code) FROM UserSiteMap m WHERE m.User_Id = u.Id) AS Sites
  FROM MUser u LEFT JOIN MUserType t ON t.Id = u.UserType;

-- One row per entry of a vehicle, with its names and time used (seconds, NULL while inside).
CREATE VIEW View_Parking AS
  SELECT t.LicenseNumber, CONCAT(t.LicenseNumber, ' ', t.Province) AS FullLicense, t.CarTyp_Id AS CarType,
         c.Name AS Cartyp_Name, t.Agent_Code, a.Name AS Agent_Name, t.Party_Id, p.Name AS Party_Name,
         p.Party_Type, pt.Name AS Party_Type_Name, t.Site_Code, s.Name AS Site_Name, t.Station_Code,
         st.Name AS Station_Name, t.EntryDate, t.ExitDate,
         CAST(TIMESTAMPDIFF(SECOND, t.EntryDate, t.ExitDate) AS DECIMAL(18,2)) AS TimeUsageSec
  FROM TransactionRaw t
  LEFT JOIN CarTyp c ON c.Id = t.CarTyp_Id LEFT JOIN Agent a ON a.Code = t.Agent_Code
  LEFT JOIN Party p ON p.Id = t.Party_Id LEFT JOIN PartyTyp pt ON pt.Code = p.Party_Type
  LEFT JOIN Site s ON s.Code = t.Site_Code LEFT JOIN Station st ON st.Code = t.Station_Code;

DELIMITER //
-- True when value is in the comma-separated list, or the list is empty.
CREATE FUNCTION InFilter(list TEXT, value VARCHAR(100)) RETURNS TINYINT DETERMINISTIC
  RETURN IFNULL(list, '') = '' OR FIND_IN_SET(value, list) > 0 //

CREATE FUNCTION UserHasSite(user_id INT, site_code VARCHAR(20)) RETURNS TINYINT READS SQL DATA
  RETURN EXISTS (SELECT 1 FROM UserSiteMap m WHERE m.User_Id = user_id AND m.Site_Code = site_code) //

CREATE PROCEDURE SP_GetCarRegisLog(Start_Date DATETIME, End_Date DATETIME, LicenseNumber TEXT, AgentCodes TEXT,
                                   States TEXT, CarTyps TEXT, User_Id INT)
  SELECT d.LicenseNumber, d.Province, CONCAT(d.LicenseNumber, ' ', d.Province) AS FullLicense, d.CarTyp_Id AS CarType,
         c.Name AS Cartyp_Name, d.Agent_Code, a.Name AS Agent_Name, d.Site_Code, s.Name AS Site_Name, d.RegisterDate
  FROM CarDetail d LEFT JOIN CarTyp c ON c.Id = d.CarTyp_Id LEFT JOIN Agent a ON a.Code = d.Agent_Code
  LEFT JOIN Site s ON s.Code = d.Site_Code
  WHERE d.RegisterDate >= DATE(Start_Date) AND d.RegisterDate < DATE(End_Date) + INTERVAL 1 DAY
    AND InFilter(LicenseNumber, d.LicenseNumber) AND InFilter(AgentCodes, d.Agent_Code)
    AND InFilter(States, d.Province) AND InFilter(CarTyps, d.CarTyp_Id) AND UserHasSite(User_Id, d.Site_Code)
  ORDER BY d.LicenseNumber //

CREATE PROCEDURE SP_GetParkingLog(Start_Date DATETIME, End_Date DATETIME, LicenseNumber TEXT, AgentCodes TEXT,
                                  BrachCodes TEXT, CarTyps TEXT, part_typs TEXT, User_Id INT, StationCodes TEXT)
  SELECT * FROM View_Parking v
  WHERE v.EntryDate >= DATE(Start_Date) AND v.EntryDate < DATE(End_Date) + INTERVAL 1 DAY
    AND InFilter(LicenseNumber, v.LicenseNumber) AND InFilter(AgentCodes, v.Agent_Code)
    AND InFilter(BrachCodes, v.Site_Code) AND InFilter(CarTyps, v.CarType) AND InFilter(part_typs, v.Party_Type)
    AND InFilter(StationCodes, v.Station_Code) AND UserHasSite(User_Id, v.Site_Code)
  ORDER BY v.EntryDate //

CREATE PROCEDURE SP_GetParkingByStation(Start_Date DATETIME, End_Date DATETIME, LicenseNumber TEXT, AgentCodes TEXT,
                                        BrachCodes TEXT, CarTyps TEXT, part_typs TEXT, User_Id INT)
  SELECT v.Site_Code, v.Site_Name, v.Station_Code, v.Station_Name, COUNT(*) AS EntryCount
  FROM View_Parking v
  WHERE v.EntryDate >= DATE(Start_Date) AND v.EntryDate < DATE(End_Date) + INTERVAL 1 DAY
    AND InFilter(LicenseNumber, v.LicenseNumber) AND InFilter(AgentCodes, v.Agent_Code)
    AND InFilter(BrachCodes, v.Site_Code) AND InFilter(CarTyps, v.CarType) AND InFilter(part_typs, v.Party_Type)
    AND UserHasSite(User_Id, v.Site_Code)
  GROUP BY v.Site_Code, v.Site_Name, v.Station_Code, v.Station_Name
  ORDER BY v.Site_Code, v.Station_Code //

CREATE PROCEDURE SP_GetPartyTypTimeUsage(Start_Date DATETIME, End_Date DATETIME, part_typs TEXT, BrachCodes TEXT, User_Id INT)
  SELECT v.Party_Type, v.Party_Type_Name, COUNT(*) AS EntryCount, SUM(v.TimeUsageSec) AS TotalTimeUsageSec,
         CAST(AVG(v.TimeUsageSec) AS DECIMAL(18,2)) AS TimeUsageSec
  FROM View_Parking v
  WHERE v.ExitDate IS NOT NULL AND v.EntryDate >= DATE(Start_Date) AND v.EntryDate < DATE(End_Date) + INTERVAL 1 DAY
    AND InFilter(part_typs, v.Party_Type) AND InFilter(BrachCodes, v.Site_Code) AND UserHasSite(User_Id, v.Site_Code)
  GROUP BY v.Party_Type, v.Party_Type_Name
  ORDER BY v.Party_Type //

-- Completed visits ranked by time used: ASC_Flag 'Y' shortest first, else longest; Lenght rows (0 = all).
CREATE PROCEDURE SP_GetSiteTimeUsage(Start_Date DATETIME, End_Date DATETIME, LicenseNumber TEXT, AgentCodes TEXT,
                                     BrachCodes TEXT, CarTyps TEXT, part_typs TEXT, ASC_Flag CHAR(1), Lenght INT, User_Id INT)
  SELECT r.Site_Code, r.Site_Name, r.LicenseNumber, r.FullLicense, r.CarType, r.Cartyp_Name, r.Party_Id, r.Party_Name,
         r.Party_Type, r.Party_Type_Name, r.EntryDate, r.TimeUsageSec
  FROM (SELECT v.*, ROW_NUMBER() OVER (ORDER BY CASE WHEN ASC_Flag = 'Y' THEN v.TimeUsageSec ELSE -v.TimeUsageSec END, v.EntryDate) AS Rank_No
        FROM View_Parking v
        WHERE v.ExitDate IS NOT NULL AND v.EntryDate >= DATE(Start_Date) AND v.EntryDate < DATE(End_Date) + INTERVAL 1 DAY
          AND InFilter(LicenseNumber, v.LicenseNumber) AND InFilter(AgentCodes, v.Agent_Code)
          AND InFilter(BrachCodes, v.Site_Code) AND InFilter(CarTyps, v.CarType) AND InFilter(part_typs, v.Party_Type)
          AND UserHasSite(User_Id, v.Site_Code)) r
  WHERE IFNULL(Lenght, 0) <= 0 OR r.Rank_No <= Lenght
  ORDER BY r.Rank_No //

CREATE PROCEDURE Sp_GetUserLogin(Start_Date DATETIME, End_Date DATETIME)
  SELECT u.UserName, u.Display, l.LogDateTime, l.LogIPAddress, l.Session_ID
  FROM UserLogInSession l JOIN MUser u ON u.Id = l.User_ID
  WHERE l.LogDateTime >= DATE(Start_Date) AND l.LogDateTime < DATE(End_Date) + INTERVAL 1 DAY
  ORDER BY l.LogDateTime //
DELIMITER ;

INSERT INTO MUserType (Id, Name) VALUES (1, 'Administrator'), (2, 'User');
INSERT INTO MUser (UserName, Password, Name, LastName, Display, UserType, C_Date)
  VALUES ('admin', 'admin', 'Administrator', '', 'Administrator', 1, NOW());

CREATE USER IF NOT EXISTS 'ellabex'@'127.0.0.1' IDENTIFIED BY 'ellabex';
GRANT ALL PRIVILEGES ON CarServer.* TO 'ellabex'@'127.0.0.1';
