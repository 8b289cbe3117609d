/*
 * Reads scan table settings from SQL Server, either all of them through an adapter over an inline
 * query or a single one, keyed by poker site and game type, through the pt_ScanTable_ListByID
 * stored procedure. Each method opens and closes its own connection.
 */
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BusinessEntity;
using Library;

namespace DataAccess
{
    public class ScanTableSettingDB
    {
        /// <summary>
        /// Adapter over all scan-table settings. The command's connection is opened here and closed
        /// again before return; Fill opens and closes it itself.
        /// </summary>
        public static SqlDataAdapter GetScanTableSettingTable()
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();
            SqlCommand cm = new SqlCommand("SELECT PokerSiteID, GameTypeID, ScanTableSettingName, NumberOfSeat, " +
                "SettingText, KeyWords FROM ScanTableSettings ", conn);
            SqlDataAdapter da = new SqlDataAdapter(cm);
            conn.Close();
            return da;
        }

        /// <summary>
        /// Returns a new ScanTableSetting even when no row matches; its fields then keep their
        /// defaults, so a miss looks like a setting with PokerSiteID 0 and no text.
        /// </summary>
        public static ScanTableSetting ListByID(int pokerSiteID, int gameTypeID)
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();

            SqlDataReader dr;
            SqlCommand cm = new SqlCommand();
            cm.Connection = conn;
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "pt_ScanTable_ListByID";

            cm.Parameters.Add("@pokerSiteID", SqlDbType.Int);
            cm.Parameters[0].Value = pokerSiteID;
            cm.Parameters.Add("@gameTypeID", SqlDbType.Int);
            cm.Parameters[1].Value = gameTypeID;

            dr = cm.ExecuteReader();

            ScanTableSetting item = new ScanTableSetting();
            // Only the first row is read; any further rows for the same pair are ignored.
            if (dr.Read())
            {
                item.PokerSiteID = dr.GetInt32(0);
                item.GameTypeID = dr.GetInt32(1);
                // Name, Text and KeyWords may be NULL and are left unset then, while GetInt32
                // throws if a NULL appears in PokerSiteID, GameTypeID or NumberOfSeat.
                if (!dr.IsDBNull(2))
                {
                    item.Name = dr.GetString(2);
                }
                item.NumberOfSeat = dr.GetInt32(3);
                if (!dr.IsDBNull(4))
                {
                    item.Text = dr.GetString(4);
                }
                if (!dr.IsDBNull(5))
                {
                    item.KeyWords = dr.GetString(5);
                }                
            }
            conn.Close();
            return item;
        }

    }
}
