/*
 * Replaces a player's turn actions atomically: inside one TransactionScope the stored rows are
 * deleted and each new item is inserted, while reads pass through unchanged.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;

namespace BusinessTools
{
    public class PlayerTurnActionTools
    {
        public static List<PlayerTurnAction> List(int playerID, int gameTypeID)
        {
            return DataAccess.PlayerTurnActionDB.List(playerID, gameTypeID);
        }

        public static void AddTurnActions(List<PlayerTurnAction> items, int playerID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                DataAccess.PlayerTurnActionDB.Delete(playerID);

                foreach (var item in items)
                { 
                    DataAccess.PlayerTurnActionDB.Insert(item);
                }

                // This marks the scope to commit, and if any insert throws first, the delete and
                // prior inserts roll back on dispose.
                scope.Complete();
            }
        }
    }
}
