/*
 * Static pass-through to the game type data layer that returns either a typed list of game types
 * or a SqlDataAdapter for filling a table.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;
using System.Data.SqlClient;

namespace BusinessTools
{
    public class GameTypeTools
    {
        public static List<GameType> List()
        {
            return DataAccess.GameTypeDB.List();
        }
        public static SqlDataAdapter GetGameTypeDataTable()
        {
            return DataAccess.GameTypeDB.GetGameTypeDataTable();
        }
    }
}
