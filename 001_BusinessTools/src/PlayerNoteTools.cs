/*
 * Replaces a player's notes by deleting every stored note for the player and inserting the given
 * list within one TransactionScope, while listing passes through.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;

namespace BusinessTools
{
    public class PlayerNoteTools
    {
        public static List<PlayerNote> List(int playerID, int gameTypeID)
        {
            return DataAccess.PlayerNoteDB.List(playerID, gameTypeID);
        }

        public static void AddPlayerNotes(List<PlayerNote> items, int playerID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // The playerID is used only for this delete, and the items are inserted as given,
                // so an empty list leaves the player with no notes.
                DataAccess.PlayerNoteDB.Delete(playerID);

                foreach (var item in items)
                {
                    DataAccess.PlayerNoteDB.Insert(item);
                }

                scope.Complete();
            }
        }
    }
}
