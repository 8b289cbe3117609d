/*
 * Wraps the player data layer so that inserts, updates, deletes and color changes each run in
 * their own TransactionScope, which commits only after the data call returns. Searches and lookups
 * by id or name pass straight through without a transaction.
 */
using System.Collections.Generic;
using System.Transactions;
using BusinessEntity;

namespace BusinessTools
{
    public class PlayerTool
    {
        public static int Add(Player item)
        {
            int id = 0;
            using (TransactionScope scope = new TransactionScope())
            {
                id = DataAccess.PlayerDB.Insert(item);
                scope.Complete();
            }
            // This line is reached only when Insert and Complete did not throw, so the result is
            // the value Insert returned, and the initial 0 is never returned on failure.
            return id;
        }

        public static void Modify(Player item)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                DataAccess.PlayerDB.Update(item);
                scope.Complete();
            }
        }

        public static List<Player> List(string txtSearch, int pokerSiteID)
        {
            return DataAccess.PlayerDB.List(txtSearch, pokerSiteID);
        }

        public static Player get(int playerID)
        {
            return DataAccess.PlayerDB.get(playerID);
        }

        public static Player ListByID(int playerID)
        {
            return DataAccess.PlayerDB.ListByID(playerID);
        }

        public static Player ListByName(string name, int pokerSiteID)
        {
            return DataAccess.PlayerDB.ListByName(name, pokerSiteID);
        }

        public static void Remove(int id)
        {
            // Required joins a caller's ambient transaction if one exists, so the delete then
            // commits only when that outer scope completes.
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                DataAccess.PlayerDB.Delete(id);
                scope.Complete();
            }
        }

        public static void updateColor(int playerID, string playerColor)
        {
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
            {
                DataAccess.PlayerDB.updateColor(playerID, playerColor);
                scope.Complete();
            }
        }
    }
}
