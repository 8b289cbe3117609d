/*
 * Replaces a player's river actions as one transaction by deleting the stored rows and then
 * inserting each given item, while listing passes straight through.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;

namespace BusinessTools
{
    public class PlayerRiverActionTools
    {
        public static List<PlayerRiverAction> List(int playerID, int gameTypeID)
        {
            return DataAccess.PlayerRiverActionDB.List(playerID, gameTypeID);
        }

        public static void AddRiverActions(List<PlayerRiverAction> items, int playerID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // The delete must come before the inserts, and with an empty list the player ends
                // up with no river actions once the scope completes.
                DataAccess.PlayerRiverActionDB.Delete(playerID);

                foreach (var item in items)
                {
                    DataAccess.PlayerRiverActionDB.Insert(item);
                }

                scope.Complete();
            }
        }
    }
}
