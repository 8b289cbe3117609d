/*
 * Runs each back end job through the BusinessTools classes and checks what comes back, each test
 * making a player with its own name so that searches by name meet only that test's rows. The
 * player tests add, change, colour, look up and remove; the action and note tests call their Add
 * method twice to show that the second list replaces the first; the lookup-table tests check one
 * known row and that the DataTable adapter reads as many rows as List returns. The scan setting
 * test writes its rows with plain SqlClient through Database.GetConnectionString, then reads them
 * through the tools.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BusinessEntity;
using Library;
using Xunit;

namespace BusinessTools.Tests
{
    /// <summary>
    /// One test a job, through BusinessTools as a front end calls it, against the stand-in.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Adds a player of type 2, which the search test expects to be named Tight aggressive, and
        /// returns the ID that PlayerTool.Add gives back.
        /// </summary>
        internal static int NewPlayer(string name, int pokerSiteID = 1)
        {
            return PlayerTool.Add(new Player { Name = name, Description = "test player", TypeID = 2, PokerSiteID = pokerSiteID });
        }

        /// <summary>
        /// Returns the count of rows the adapter reads; the assert checks that the connection is
        /// closed afterwards, which SqlDataAdapter.Fill does when it opened a closed connection
        /// itself, so an adapter handed over with an open connection fails here.
        /// </summary>
        private static int Fill(SqlDataAdapter adapter)
        {
            DataTable table = new DataTable();
            adapter.Fill(table);
            Assert.Equal(ConnectionState.Closed, adapter.SelectCommand.Connection.State);
            return table.Rows.Count;
        }

        [Fact]
        public void Player_IsAddedChangedColouredAndRemoved()
        {
            int id = NewPlayer("Job1Player");
            Assert.True(id > 0);

            // Every field differs from NewPlayer's, so the tuple below shows that Modify writes
            // each one and that updateColor then sets PlayerColor without undoing them.
            PlayerTool.Modify(new Player { ID = id, Name = "Job1Renamed", Description = "changed", TypeID = 3, PokerSiteID = 2 });
            PlayerTool.updateColor(id, "Red");
            Player changed = PlayerTool.ListByID(id);
            Assert.Equal(("Job1Renamed", "changed", 3, 2, "Red"),
                (changed.Name, changed.Description, changed.TypeID, changed.PokerSiteID, changed.PlayerColor));

            PlayerTool.Remove(id);
            // Member access would throw on null, so once the row is gone ListByID must give an
            // empty Player whose ID is 0.
            Assert.Equal(0, PlayerTool.ListByID(id).ID);
        }

        [Fact]
        public void Players_AreFoundByPartOfNameByIDAndByExactName()
        {
            int id = NewPlayer("Job2FaceCard");

            // 2FaceC is cut from the middle of the name, so List matches any part of it;
            // Assert.Single holds because the Job2 prefix is in no other test's names.
            Player listed = Assert.Single(PlayerTool.List("2FaceC", 1));
            // PlayerTypeName is read from the player type with ID 2.
            Assert.Equal((id, "Tight aggressive"), (listed.ID, listed.PlayerTypeName));
            Assert.Equal("Job2FaceCard", PlayerTool.ListByID(id).Name);
            Assert.Equal("Job2FaceCard", PlayerTool.get(id).Name);
            // ListByName takes the whole name and 1, the same number NewPlayer gave as
            // PokerSiteID.
            Assert.Equal(id, PlayerTool.ListByName("Job2FaceCard", 1).ID);
        }

        [Fact]
        public void PreflopActions_AreReplacedAndRead()
        {
            int id = NewPlayer("Job3Player");
            PlayerPreflopActionTools.AddPreflopActions(new List<PlayerPreflopAction> {
                new PlayerPreflopAction { PlayerID = id, ActionID = "F", PositionID = "SB", Hand = "72o", Sorting = 1, GameTypeID = 1 } }, id);
            // The second call drops the 72o row, so only the AKs row is left for the player.
            PlayerPreflopActionTools.AddPreflopActions(new List<PlayerPreflopAction> {
                new PlayerPreflopAction { PlayerID = id, ActionID = "R", PositionID = "BTN", Hand = "AKs", Sorting = 1, GameTypeID = 1 } }, id);

            PlayerPreflopAction action = Assert.Single(PlayerPreflopActionTools.List(id, "0", 0));
            Assert.Equal(("R", "BTN", "AKs", 1, 1), (action.ActionID, action.PositionID, action.Hand, action.Sorting, action.GameTypeID));
        }

        [Fact]
        public void FlopActions_AreReplacedAndRead()
        {
            int id = NewPlayer("Job4Player");
            PlayerFlopActionTools.AddFlopActions(new List<PlayerFlopAction> {
                new PlayerFlopAction { PlayerID = id, ActionID = "X", Description = "old", Sorting = 1, GameTypeID = 1 } }, id);
            // These two actions replace the old X one; c-bets is added first but has Sorting 2.
            PlayerFlopActionTools.AddFlopActions(new List<PlayerFlopAction> {
                new PlayerFlopAction { PlayerID = id, ActionID = "B", Description = "c-bets", Sorting = 2, GameTypeID = 1 },
                new PlayerFlopAction { PlayerID = id, ActionID = "C", Description = "floats", Sorting = 1, GameTypeID = 2 } }, id);

            List<PlayerFlopAction> actions = PlayerFlopActionTools.List(id, 0);
            // floats (Sorting 1, game type 2) comes before c-bets (Sorting 2, game type 1), and
            // with 0 as second argument both game types come back.
            Assert.Equal(new[] { "floats", "c-bets" }, actions.ConvertAll(a => a.Description));
        }

        [Fact]
        public void TurnActions_AreReplacedAndRead()
        {
            int id = NewPlayer("Job5Player");
            PlayerTurnActionTools.AddTurnActions(new List<PlayerTurnAction> {
                new PlayerTurnAction { PlayerID = id, ActionID = "X", Description = "old", GameTypeID = 1 } }, id);
            PlayerTurnActionTools.AddTurnActions(new List<PlayerTurnAction> {
                new PlayerTurnAction { PlayerID = id, ActionID = "B", Description = "barrels", GameTypeID = 1 } }, id);

            // Assert.Single shows that the old X action was removed.
            PlayerTurnAction action = Assert.Single(PlayerTurnActionTools.List(id, 0));
            Assert.Equal(("B", "barrels", 1), (action.ActionID, action.Description, action.GameTypeID));
        }

        [Fact]
        public void RiverActions_AreReplacedAndRead()
        {
            int id = NewPlayer("Job6Player");
            PlayerRiverActionTools.AddRiverActions(new List<PlayerRiverAction> {
                new PlayerRiverAction { PlayerID = id, ActionID = "X", Description = "old", GameTypeID = 1 } }, id);
            // The new action is of game type 2 and the old one of type 1, yet the old one is gone,
            // so the replace covers all the player's game types.
            PlayerRiverActionTools.AddRiverActions(new List<PlayerRiverAction> {
                new PlayerRiverAction { PlayerID = id, ActionID = "F", Description = "gives up", GameTypeID = 2 } }, id);

            PlayerRiverAction action = Assert.Single(PlayerRiverActionTools.List(id, 0));
            Assert.Equal(("F", "gives up", 2), (action.ActionID, action.Description, action.GameTypeID));
        }

        [Fact]
        public void Notes_AreReplacedAndRead()
        {
            int id = NewPlayer("Job7Player");
            PlayerNoteTools.AddPlayerNotes(new List<PlayerNote> { new PlayerNote { PlayerID = id, Note = "old", GameTypeID = 1 } }, id);
            PlayerNoteTools.AddPlayerNotes(new List<PlayerNote> { new PlayerNote { PlayerID = id, Note = "tilts", GameTypeID = 1 } }, id);

            PlayerNote note = Assert.Single(PlayerNoteTools.List(id, 0));
            Assert.Equal(("tilts", 1), (note.Note, note.GameTypeID));
        }

        [Fact]
        public void Actions_AreListedAndFilled()
        {
            List<Actionn> actions = ActionTools.List();
            Assert.Contains(actions, a => a.ID == "F" && a.Description == "Fold");
            // GetActionDataTable's adapter must read the same rows as List; Fill counts them.
            Assert.Equal(actions.Count, Fill(ActionTools.GetActionDataTable()));
        }

        [Fact]
        public void GameTypes_AreListedAndFilled()
        {
            List<GameType> gameTypes = GameTypeTools.List();
            Assert.Contains(gameTypes, g => g.ID == 2 && g.Name == "Tournament");
            Assert.Equal(gameTypes.Count, Fill(GameTypeTools.GetGameTypeDataTable()));
        }

        [Fact]
        public void PlayerTypes_AreListedAndFilled()
        {
            List<PlayerType> playerTypes = PlayerTypeTools.List();
            // A description with no value comes back as null, not as an empty string or DBNull.
            Assert.Contains(playerTypes, p => p.ID == 1 && p.Name == "Unknown" && p.Description == null);
            Assert.Equal(playerTypes.Count, Fill(PlayerTypeTools.GetPlayerTypeDataTable()));
        }

        [Fact]
        public void PokerSites_AreListedAndFilled()
        {
            List<PokerSite> pokerSites = PokerSiteTools.List();
            Assert.Contains(pokerSites, p => p.ID == 1 && p.Name == "Home game");
            Assert.Equal(pokerSites.Count, Fill(PokerSiteTools.GetPokerSiteTable()));
        }

        [Fact]
        public void Positions_AreListedAndFilled()
        {
            List<Position> positions = PositionTools.List();
            Assert.Contains(positions, p => p.ID == "BTN" && p.Name == "Button");
            Assert.Equal(positions.Count, Fill(PositionTools.GetPositionDataTable()));
        }

        [Fact]
        public void ScanTableSettings_AreFoundBySiteAndGameTypeAndFilled()
        {
            using (SqlConnection connection = new SqlConnection(Database.GetConnectionString()))
            {
                connection.Open();
                SqlCommand command = new SqlCommand("INSERT INTO ScanTableSettings (PokerSiteID, GameTypeID, ScanTableSettingName, " +
                    "NumberOfSeat, SettingText, KeyWords) VALUES (@site, @gameType, @name, @seats, @text, @keyWords)", connection);
                // Two settings on site 2, game type 1 with 9 seats and game type 3 with 6, so
                // ListByID(2, 3) must match on game type as well as site.
                foreach ((int gameType, int seats) in new[] { (1, 9), (3, 6) })
                {
                    // The command is reused, so its parameters are cleared before each row binds
                    // its own.
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@site", 2);
                    command.Parameters.AddWithValue("@gameType", gameType);
                    command.Parameters.AddWithValue("@name", "Table " + seats);
                    command.Parameters.AddWithValue("@seats", seats);
                    command.Parameters.AddWithValue("@text", "x=10");
                    command.Parameters.AddWithValue("@keyWords", "Hold'em");
                    command.ExecuteNonQuery();
                }
            }

            ScanTableSetting setting = ScanTableSettingTools.ListByID(2, 3);
            Assert.Equal((2, 3, "Table 6", 6, "x=10", "Hold'em"),
                (setting.PokerSiteID, setting.GameTypeID, setting.Name, setting.NumberOfSeat, setting.Text, setting.KeyWords));
            // The adapter reads both rows written above, of game types 1 and 3 alike.
            Assert.Equal(2, Fill(ScanTableSettingTools.GetScanTableSettingTable()));
        }
    }
}
