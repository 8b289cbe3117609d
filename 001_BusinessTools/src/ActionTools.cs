/*
 * Static pass-through to the action data layer that returns either a typed list of actions or a
 * SqlDataAdapter for filling a table.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;
using System.Data.SqlClient;

namespace BusinessTools
{
    public class ActionTools
    {
        public static List<Actionn> List()
        {
            return DataAccess.ActionDB.List();
        }
        public static SqlDataAdapter GetActionDataTable()
        {
            return DataAccess.ActionDB.GetActionDataTable();
        }
    }
}
