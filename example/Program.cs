/*
 * Drives the back end from a console: it prints every poker site, adds a player and searches for
 * it by part of its name, then stores two notes for that player and prints them back.
 */
using System;
using System.Collections.Generic;
using BusinessEntity;
using BusinessTools;

namespace Example
{
    /// <summary>
    /// Uses Back end as a front end's screens do: the connection string comes from App.config.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            foreach (PokerSite site in PokerSiteTools.List())
            {
                Console.WriteLine("Poker site " + site.ID + ": " + site.Name);
            }

            Player player = new Player();
            player.Name = "FaceCard";
            player.Description = "Raises every button";
            player.TypeID = 2;
            player.PokerSiteID = 1;
            // Add returns the new player's ID, which the note calls below use.
            int id = PlayerTool.Add(player);
            Console.WriteLine("Added player " + id);

            // "ace" is inside FaceCard, so the player just added on site 1 is among the matches.
            foreach (Player found in PlayerTool.List("ace", 1))
            {
                Console.WriteLine("Found player " + found.ID + ": " + found.Name + " (" + found.PlayerTypeName + ")");
            }

            List<PlayerNote> notes = new List<PlayerNote>();
            notes.Add(new PlayerNote { PlayerID = id, Note = "Folds to a 3-bet", GameTypeID = 1 });
            notes.Add(new PlayerNote { PlayerID = id, Note = "Calls down light", GameTypeID = 2 });
            // As the tests show, each call replaces the player's notes, here with these two.
            PlayerNoteTools.AddPlayerNotes(notes, id);
            foreach (PlayerNote note in PlayerNoteTools.List(id, 0))
            {
                Console.WriteLine("Note for game type " + note.GameTypeID + ": " + note.Note);
            }
        }
    }
}
