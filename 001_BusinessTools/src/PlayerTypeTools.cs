/*
 * Static pass-through to the player type data layer that returns either a typed list of player
 * types or a SqlDataAdapter for filling a table.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;
using System.Data.SqlClient;

namespace BusinessTools
{
    public class PlayerTypeTools
    {
        public static List<PlayerType> List()
        {
            return DataAccess.PlayerTypeDB.List();
        }
        public static SqlDataAdapter GetPlayerTypeDataTable()
        {
            return DataAccess.PlayerTypeDB.GetPlayerTypeDataTable();
        }
    }
}
