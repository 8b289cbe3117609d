/*
 * Pass-through for scan table settings that returns a SqlDataAdapter for the table, or one setting
 * looked up by poker site and game type together.
 */
using BusinessEntity;
using System.Transactions;
using System.Data.SqlClient;

namespace BusinessTools
{
    public class ScanTableSettingTools
    {
        public static SqlDataAdapter GetScanTableSettingTable()
        {
            return DataAccess.ScanTableSettingDB.GetScanTableSettingTable();
        }
        public static ScanTableSetting ListByID(int pokerSiteID, int gameTypeID)
        {
            return DataAccess.ScanTableSettingDB.ListByID(pokerSiteID, gameTypeID);
        }
    }
}
