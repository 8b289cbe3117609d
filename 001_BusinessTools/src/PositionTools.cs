/*
 * Static pass-through to the position data layer that returns either a typed list of positions or
 * a SqlDataAdapter for filling a table.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;
using System.Data.SqlClient;

namespace BusinessTools
{
    public class PositionTools
    {
        public static List<Position> List()
        {
            return DataAccess.PositionDB.List();
        }
        public static SqlDataAdapter GetPositionDataTable()
        {
            return DataAccess.PositionDB.GetPositionDataTable();
        }
    }
}
