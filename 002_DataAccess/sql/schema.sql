-- Tables, stored procedures and lookup rows that 002_DataAccess uses (T-SQL for SQL Server).

CREATE TABLE PokerSites (
    PokerSiteID int NOT NULL PRIMARY KEY,
    PokerSiteName nvarchar(100) NOT NULL
);
CREATE TABLE GameTypes (
    GameTypeID int NOT NULL PRIMARY KEY,
    GameTypeName nvarchar(100) NULL
);
CREATE TABLE PlayerTypes (
    PlayerTypeID int NOT NULL PRIMARY KEY,
    PlayerTypeName nvarchar(100) NOT NULL,
    PlayerTypeDescription nvarchar(256) NULL
);
CREATE TABLE Actions (
    ActionID nvarchar(20) NOT NULL PRIMARY KEY,
    ActionDescription nvarchar(100) NOT NULL
);
CREATE TABLE Positions (
    PositionID nvarchar(20) NOT NULL PRIMARY KEY,
    PositionDescription nvarchar(100) NOT NULL
);
CREATE TABLE Players (
    PlayerID int IDENTITY(1,1) PRIMARY KEY,
    PlayerName nvarchar(256) NOT NULL,
    PlayerDescription nvarchar(256) NULL,
    PlayerTypeID int NOT NULL,
    PokerSiteID int NOT NULL,
    PlayerColor nvarchar(500) NULL
);
CREATE TABLE PlayerPreflopActions (
    PlayerID int NOT NULL,
    ActionID nvarchar(20) NOT NULL,
    PositionID nvarchar(20) NULL,
    Hand nvarchar(1000) NULL,
    Sorting int NULL,
    GameTypeID int NOT NULL
);
CREATE TABLE PlayerFlopActions (
    PlayerID int NOT NULL,
    ActionID nvarchar(20) NOT NULL,
    Description nvarchar(1000) NULL,
    Sorting int NULL,
    GameTypeID int NOT NULL
);
CREATE TABLE PlayerTurnActions (
    PlayerID int NOT NULL,
    ActionID nvarchar(20) NOT NULL,
    Description nvarchar(1000) NULL,
    GameTypeID int NOT NULL
);
CREATE TABLE PlayerRiverActions (
    PlayerID int NOT NULL,
    ActionID nvarchar(20) NOT NULL,
    Description nvarchar(1000) NULL,
    GameTypeID int NOT NULL
);
CREATE TABLE PlayerNotes (
    PlayerID int NOT NULL,
    PlayerNote nvarchar(1500) NULL,
    GameTypeID int NOT NULL
);
CREATE TABLE ScanTableSettings (
    PokerSiteID int NOT NULL,
    GameTypeID int NOT NULL,
    ScanTableSettingName nvarchar(100) NULL,
    NumberOfSeat int NOT NULL,
    SettingText nvarchar(4000) NULL,
    KeyWords nvarchar(4000) NULL
);
GO

INSERT INTO PokerSites (PokerSiteID, PokerSiteName) VALUES (1, 'Home game'), (2, 'Online room');
INSERT INTO GameTypes (GameTypeID, GameTypeName) VALUES (1, 'Cash game'), (2, 'Tournament'), (3, 'Sit and go');
INSERT INTO PlayerTypes (PlayerTypeID, PlayerTypeName, PlayerTypeDescription) VALUES
    (1, 'Unknown', NULL),
    (2, 'Tight aggressive', 'Few hands, played hard'),
    (3, 'Loose passive', 'Many hands, mostly calls');
INSERT INTO Actions (ActionID, ActionDescription) VALUES
    ('F', 'Fold'), ('X', 'Check'), ('C', 'Call'), ('B', 'Bet'), ('R', 'Raise');
INSERT INTO Positions (PositionID, PositionDescription) VALUES
    ('SB', 'Small blind'), ('BB', 'Big blind'), ('UTG', 'Under the gun'),
    ('MP', 'Middle position'), ('CO', 'Cutoff'), ('BTN', 'Button');
GO

CREATE PROCEDURE pt_player_ListByID @id int AS
BEGIN
    SELECT PlayerID, PlayerName, PlayerDescription, PlayerTypeID, PokerSiteID, PlayerColor FROM Players WHERE PlayerID = @id;
END
GO
CREATE PROCEDURE pt_player_ListByName @name nvarchar(256) = NULL, @pokerSiteID int AS
BEGIN
    SELECT PlayerID, PlayerName, PlayerDescription, PlayerTypeID, PokerSiteID, PlayerColor FROM Players WHERE PlayerName = @name AND PokerSiteID = @pokerSiteID;
END
GO
CREATE PROCEDURE pt_player_insert @id bigint OUTPUT, @name nvarchar(256) = NULL, @description nvarchar(256) = NULL, @typeID int, @pokerSiteID int AS
BEGIN
    INSERT INTO Players (PlayerName, PlayerDescription, PlayerTypeID, PokerSiteID) VALUES (@name, @description, @typeID, @pokerSiteID);
    SET @id = SCOPE_IDENTITY();
END
GO
CREATE PROCEDURE pt_player_update @id int, @name nvarchar(256) = NULL, @description nvarchar(256) = NULL, @typeID int, @pokerSiteID int AS
BEGIN
    UPDATE Players SET PlayerName = @name, PlayerDescription = @description, PlayerTypeID = @typeID, PokerSiteID = @pokerSiteID WHERE PlayerID = @id;
END
GO
CREATE PROCEDURE pt_player_delete @id int AS
BEGIN
    DELETE FROM Players WHERE PlayerID = @id;
END
GO
CREATE PROCEDURE pt_player_updateColor @id int, @playerColor nvarchar(500) = NULL AS
BEGIN
    UPDATE Players SET PlayerColor = @playerColor WHERE PlayerID = @id;
END
GO
CREATE PROCEDURE pt_PlayerPreflopActions_insert @playerID int, @actionID nvarchar(20) = NULL, @postionID nvarchar(20) = NULL, @hand nvarchar(1000) = NULL, @gameTtypeID int, @sorting int AS
BEGIN
    INSERT INTO PlayerPreflopActions (PlayerID, ActionID, PositionID, Hand, Sorting, GameTypeID) VALUES (@playerID, @actionID, @postionID, @hand, @sorting, @gameTtypeID);
END
GO
CREATE PROCEDURE pt_PlayerPreflopActions_deleteAll @playerID int AS
BEGIN
    DELETE FROM PlayerPreflopActions WHERE PlayerID = @playerID;
END
GO
CREATE PROCEDURE pt_PlayerflopActions_insert @playerID int, @actionID nvarchar(20) = NULL, @description nvarchar(1000) = NULL, @gameTtypeID int, @sorting int AS
BEGIN
    INSERT INTO PlayerFlopActions (PlayerID, ActionID, Description, Sorting, GameTypeID) VALUES (@playerID, @actionID, @description, @sorting, @gameTtypeID);
END
GO
CREATE PROCEDURE pt_PlayerflopActions_deleteAll @playerID int AS
BEGIN
    DELETE FROM PlayerFlopActions WHERE PlayerID = @playerID;
END
GO
CREATE PROCEDURE pt_PlayerturnActions_insert @playerID int, @actionID nvarchar(20) = NULL, @description nvarchar(1000) = NULL, @gameTtypeID int AS
BEGIN
    INSERT INTO PlayerTurnActions (PlayerID, ActionID, Description, GameTypeID) VALUES (@playerID, @actionID, @description, @gameTtypeID);
END
GO
CREATE PROCEDURE pt_PlayerturnActions_deleteAll @playerID int AS
BEGIN
    DELETE FROM PlayerTurnActions WHERE PlayerID = @playerID;
END
GO
CREATE PROCEDURE pt_PlayerriverActions_insert @playerID int, @actionID nvarchar(20) = NULL, @description nvarchar(1000) = NULL, @gameTtypeID int AS
BEGIN
    INSERT INTO PlayerRiverActions (PlayerID, ActionID, Description, GameTypeID) VALUES (@playerID, @actionID, @description, @gameTtypeID);
END
GO
CREATE PROCEDURE pt_PlayerriverActions_deleteAll @playerID int AS
BEGIN
    DELETE FROM PlayerRiverActions WHERE PlayerID = @playerID;
END
GO
CREATE PROCEDURE pt_Playernotes_insert @playerID int, @note nvarchar(1500) = NULL, @gameTtypeID int AS
BEGIN
    INSERT INTO PlayerNotes (PlayerID, PlayerNote, GameTypeID) VALUES (@playerID, @note, @gameTtypeID);
END
GO
CREATE PROCEDURE pt_PlayerNotes_deleteAll @playerID int AS
BEGIN
    DELETE FROM PlayerNotes WHERE PlayerID = @playerID;
END
GO
CREATE PROCEDURE pt_playertype_list AS
BEGIN
    SELECT PlayerTypeID, PlayerTypeName, PlayerTypeDescription FROM PlayerTypes;
END
GO
CREATE PROCEDURE pt_pokersite_list AS
BEGIN
    SELECT PokerSiteID, PokerSiteName FROM PokerSites;
END
GO
CREATE PROCEDURE pt_ScanTable_ListByID @pokerSiteID int, @gameTypeID int AS
BEGIN
    SELECT PokerSiteID, GameTypeID, ScanTableSettingName, NumberOfSeat, SettingText, KeyWords FROM ScanTableSettings WHERE PokerSiteID = @pokerSiteID AND GameTypeID = @gameTypeID;
END
GO
