/*
 * Static pass-through to the poker site data layer that returns either a typed list of sites or a
 * SqlDataAdapter for filling a table.
 */
using System.Collections.Generic;
using BusinessEntity;
using System.Transactions;
using System.Data.SqlClient;

namespace BusinessTools
{
    public class PokerSiteTools
    {
        public static List<PokerSite> List()
        {
            return DataAccess.PokerSiteDB.List();
        }
        public static SqlDataAdapter GetPokerSiteTable()
        {
            return DataAccess.PokerSiteDB.GetPokerSiteTable();
        }
    }
}
