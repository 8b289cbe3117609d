/*
 * Reads poker sites from SQL Server, either as PokerSite objects from the pt_pokersite_list stored
 * procedure or as an adapter over PokerSiteID and PokerSiteName for filling a table. Each call
 * uses a fresh connection that it closes.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BusinessEntity;
using Library;

namespace DataAccess
{
    public class PokerSiteDB
    {
        public static List<PokerSite> List()
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();

            SqlDataReader dr;
            SqlCommand cm = new SqlCommand();
            cm.Connection = conn;
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "pt_pokersite_list";
            dr = cm.ExecuteReader();

            List<PokerSite> itemList = new List<PokerSite>();
            while (dr.Read())
            {
                PokerSite item = new PokerSite();

                // Only the first two columns are read, and neither is checked for NULL, so
                // GetInt32 or GetString would throw on one.
                item.ID = dr.GetInt32(0);
                item.Name = dr.GetString(1);

                itemList.Add(item);
            }
            conn.Close();
            return itemList;
        }

        /// <summary>
        /// The adapter's connection is closed on return; filling the grid's table opens and closes
        /// it again.
        /// </summary>
        public static SqlDataAdapter GetPokerSiteTable()
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();
            // Selects every row of PokerSites with no filter or ordering.
            SqlCommand cm = new SqlCommand("SELECT PokerSiteID, PokerSiteName " +
            "FROM  PokerSites ", conn);
            SqlDataAdapter da = new SqlDataAdapter(cm);
            conn.Close();
            return da;
        }


    }
}
