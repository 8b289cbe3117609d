/*
 * Lists a player's preflop actions filtered by position and game type, and replaces them all with
 * a delete followed by inserts inside one TransactionScope.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;

namespace BusinessTools
{
    public class PlayerPreflopActionTools
    {
        public static List<PlayerPreflopAction> List(int playerID, string positionID, int gameTypeID)
        {
            return DataAccess.PlayerPreflopActionDB.List(playerID, positionID, gameTypeID);
        }

        public static void AddPreflopActions(List<PlayerPreflopAction> items, int playerID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                DataAccess.PlayerPreflopActionDB.Delete(playerID);

                foreach (var item in items)
                {
                    DataAccess.PlayerPreflopActionDB.Insert(item);
                }

                // This is skipped if an insert throws, so disposing the scope rolls back the
                // enlisted delete and any earlier inserts.
                scope.Complete();
            }
        }

    }
}
