/*
 * Replaces a player's flop actions by deleting the stored rows and inserting the new list in one
 * TransactionScope, while listing passes straight through.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;

namespace BusinessTools
{
    public class PlayerFlopActionTools
    {
        public static List<PlayerFlopAction> List(int playerID, int gameTypeID)
        {
            return DataAccess.PlayerFlopActionDB.List(playerID, gameTypeID);
        }

        public static void AddFlopActions(List<PlayerFlopAction> items, int playerID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                DataAccess.PlayerFlopActionDB.Delete(playerID);

                foreach (var item in items)
                {
                    DataAccess.PlayerFlopActionDB.Insert(item);
                }

                // If an insert throws, this line is skipped, and disposing the scope rolls back
                // the enlisted delete as well.
                scope.Complete();
            }
        }
    }
}
