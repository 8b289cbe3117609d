/*
 * Checks the rules the player tools must keep, against the database. Replacing a player's street
 * actions either fully succeeds or leaves the earlier rows, and list calls filter by game type and
 * position, with 0 or "0" meaning no filter. Player search matches part of a name within one site,
 * and lookups of a missing player return an object rather than nothing. Each test makes its own
 * player through JobTests.NewPlayer and reads back only that player's rows.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using BusinessEntity;
using Xunit;

namespace BusinessTools.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: all-or-nothing replacement, the list filters and lookups.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ReplaceAll_WithAFailingInsert_ThrowsAndKeepsTheEarlierRows()
        {
            // Every row below uses the ID returned here, and each List call is keyed by it, so
            // rows written by other tests never show up in these checks.
            int id = JobTests.NewPlayer("RollbackPlayer");
            // One row per street is stored first, so there is an earlier state that the failed
            // replacements below must leave untouched.
            PlayerPreflopActionTools.AddPreflopActions(new List<PlayerPreflopAction> { new PlayerPreflopAction { PlayerID = id, ActionID = "F", GameTypeID = 1 } }, id);
            PlayerFlopActionTools.AddFlopActions(new List<PlayerFlopAction> { new PlayerFlopAction { PlayerID = id, ActionID = "X", GameTypeID = 1 } }, id);
            PlayerTurnActionTools.AddTurnActions(new List<PlayerTurnAction> { new PlayerTurnAction { PlayerID = id, ActionID = "X", GameTypeID = 1 } }, id);
            PlayerRiverActionTools.AddRiverActions(new List<PlayerRiverAction> { new PlayerRiverAction { PlayerID = id, ActionID = "X", GameTypeID = 1 } }, id);

            // The second insert of each has no ActionID, which the tables do not allow.
            Assert.Throws<SqlException>(() => PlayerPreflopActionTools.AddPreflopActions(new List<PlayerPreflopAction> {
                new PlayerPreflopAction { PlayerID = id, ActionID = "R", GameTypeID = 1 }, new PlayerPreflopAction { PlayerID = id, GameTypeID = 1 } }, id));
            Assert.Throws<SqlException>(() => PlayerFlopActionTools.AddFlopActions(new List<PlayerFlopAction> {
                new PlayerFlopAction { PlayerID = id, ActionID = "B", GameTypeID = 1 }, new PlayerFlopAction { PlayerID = id, GameTypeID = 1 } }, id));
            Assert.Throws<SqlException>(() => PlayerTurnActionTools.AddTurnActions(new List<PlayerTurnAction> {
                new PlayerTurnAction { PlayerID = id, ActionID = "B", GameTypeID = 1 }, new PlayerTurnAction { PlayerID = id, GameTypeID = 1 } }, id));
            Assert.Throws<SqlException>(() => PlayerRiverActionTools.AddRiverActions(new List<PlayerRiverAction> {
                new PlayerRiverAction { PlayerID = id, ActionID = "B", GameTypeID = 1 }, new PlayerRiverAction { PlayerID = id, GameTypeID = 1 } }, id));

            // A single "F" row shows the whole failed call was undone, including the valid "R" row
            // it wrote before the bad second insert. "0" and 0 ask for every position and every
            // game type.
            Assert.Equal("F", Assert.Single(PlayerPreflopActionTools.List(id, "0", 0)).ActionID);
            // The same all-or-nothing rule holds for flop, turn and river, whose List takes only
            // the player and the game type.
            Assert.Equal("X", Assert.Single(PlayerFlopActionTools.List(id, 0)).ActionID);
            Assert.Equal("X", Assert.Single(PlayerTurnActionTools.List(id, 0)).ActionID);
            Assert.Equal("X", Assert.Single(PlayerRiverActionTools.List(id, 0)).ActionID);
        }

        [Fact]
        public void PreflopList_FiltersByGameTypeAndPosition()
        {
            int id = JobTests.NewPlayer("PreflopFilterPlayer");
            // Sorting runs opposite to insert order, and one row has another game type, so the
            // checks below can tell ordering apart from filtering.
            PlayerPreflopActionTools.AddPreflopActions(new List<PlayerPreflopAction> {
                new PlayerPreflopAction { PlayerID = id, ActionID = "R", PositionID = "BTN", Sorting = 3, GameTypeID = 1 },
                new PlayerPreflopAction { PlayerID = id, ActionID = "C", PositionID = "BB", Sorting = 2, GameTypeID = 1 },
                new PlayerPreflopAction { PlayerID = id, ActionID = "F", PositionID = "BTN", Sorting = 1, GameTypeID = 2 } }, id);

            // The expected order follows Sorting ascending rather than insertion: F is 1, C is 2
            // and R is 3.
            Assert.Equal(new[] { "F", "C", "R" }, PlayerPreflopActionTools.List(id, "0", 0).ConvertAll(a => a.ActionID));
            // Game type 1 drops F, which has game type 2, and keeps C then R in Sorting order.
            Assert.Equal(new[] { "C", "R" }, PlayerPreflopActionTools.List(id, "0", 1).ConvertAll(a => a.ActionID));
            // Both filters together: position BTN and game type 1 leave only R.
            Assert.Equal("R", Assert.Single(PlayerPreflopActionTools.List(id, "BTN", 1)).ActionID);
            // Position alone: BTN with any game type keeps F (Sorting 1) and R (Sorting 3) and
            // drops C, which is BB.
            Assert.Equal(new[] { "F", "R" }, PlayerPreflopActionTools.List(id, "BTN", 0).ConvertAll(a => a.ActionID));
        }

        [Fact]
        public void StreetAndNoteLists_FilterByGameTypeAndZeroMeansAll()
        {
            int id = JobTests.NewPlayer("GameTypeFilterPlayer");
            // Each street and the notes get one row for game type 1 and one for game type 2. A
            // filter of 0 must therefore return both rows, and a filter of 2 exactly the second.
            PlayerFlopActionTools.AddFlopActions(new List<PlayerFlopAction> {
                new PlayerFlopAction { PlayerID = id, ActionID = "B", GameTypeID = 1 }, new PlayerFlopAction { PlayerID = id, ActionID = "X", GameTypeID = 2 } }, id);
            PlayerTurnActionTools.AddTurnActions(new List<PlayerTurnAction> {
                new PlayerTurnAction { PlayerID = id, ActionID = "B", GameTypeID = 1 }, new PlayerTurnAction { PlayerID = id, ActionID = "X", GameTypeID = 2 } }, id);
            PlayerRiverActionTools.AddRiverActions(new List<PlayerRiverAction> {
                new PlayerRiverAction { PlayerID = id, ActionID = "B", GameTypeID = 1 }, new PlayerRiverAction { PlayerID = id, ActionID = "X", GameTypeID = 2 } }, id);
            PlayerNoteTools.AddPlayerNotes(new List<PlayerNote> {
                new PlayerNote { PlayerID = id, Note = "cash", GameTypeID = 1 }, new PlayerNote { PlayerID = id, Note = "tournament", GameTypeID = 2 } }, id);

            Assert.Equal(2, PlayerFlopActionTools.List(id, 0).Count);
            Assert.Equal("X", Assert.Single(PlayerFlopActionTools.List(id, 2)).ActionID);
            Assert.Equal(2, PlayerTurnActionTools.List(id, 0).Count);
            Assert.Equal("X", Assert.Single(PlayerTurnActionTools.List(id, 2)).ActionID);
            Assert.Equal(2, PlayerRiverActionTools.List(id, 0).Count);
            Assert.Equal("X", Assert.Single(PlayerRiverActionTools.List(id, 2)).ActionID);
            Assert.Equal(2, PlayerNoteTools.List(id, 0).Count);
            Assert.Equal("tournament", Assert.Single(PlayerNoteTools.List(id, 2)).Note);
        }

        [Fact]
        public void PlayerList_FindsPartOfANameOnlyOnTheGivenSite()
        {
            // The second argument is the site. Only Alpha and Beta contain "Search" on site 1.
            // Gamma also matches but sits on site 2, and zzOther matches nothing.
            JobTests.NewPlayer("zzSearchAlpha", 1);
            JobTests.NewPlayer("zzSearchBeta", 1);
            JobTests.NewPlayer("zzSearchGamma", 2);
            JobTests.NewPlayer("zzOther", 1);

            // Searching for "SEARCH" in capitals still finds the "Search" names, so the match
            // ignores case. Comparing whole arrays also fixes the order, and it requires that no
            // other site-1 player in the database contain the text.
            Assert.Equal(new[] { "zzSearchAlpha", "zzSearchBeta" }, PlayerTool.List("SEARCH", 1).ConvertAll(p => p.Name));
            Assert.Equal("zzSearchGamma", Assert.Single(PlayerTool.List("search", 2)).Name);
        }

        [Fact]
        public void Lookups_OfAMissingPlayer_GiveAPlayerWithIDZero()
        {
            // A missing player comes back as an object with ID 0, not as null or an exception.
            // This holds for both lookups by ID and for the lookup by name on a site.
            Assert.Equal(0, PlayerTool.ListByID(999999).ID);
            Assert.Equal(0, PlayerTool.get(999999).ID);
            Assert.Equal(0, PlayerTool.ListByName("nobody", 1).ID);
        }
    }
}
