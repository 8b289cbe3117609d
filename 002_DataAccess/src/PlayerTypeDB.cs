/*
 * Reads player types from SQL Server, either as a list of PlayerType objects from the
 * pt_playertype_list stored procedure or as an adapter over an inline query for table binding.
 * Each call opens and closes its own connection.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BusinessEntity;
using Library;

namespace DataAccess
{
    public class PlayerTypeDB
    {
        public static List<PlayerType> List()
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();

            SqlDataReader dr;
            SqlCommand cm = new SqlCommand();
            cm.Connection = conn;
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "pt_playertype_list";
            dr = cm.ExecuteReader();

            List<PlayerType> itemList = new List<PlayerType>();
            while (dr.Read())
            {
                PlayerType item = new PlayerType();

                // Ordinals come from the stored procedure's result set: 0 ID, 1 Name, 2 an
                // optional description that stays unset when NULL.
                item.ID = dr.GetInt32(0);
                item.Name = dr.GetString(1);
                if (!dr.IsDBNull(2))
                {
                    item.Description = dr.GetString(2);
                }

                itemList.Add(item);
            }
            conn.Close();
            return itemList;
        }

        /// <summary>
        /// Returns an adapter whose connection is closed on return. The caller fills its table from
        /// it, and Fill opens and closes that connection again.
        /// </summary>
        public static SqlDataAdapter GetPlayerTypeDataTable()
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();
            // The selected column names become the column names of the table filled from this
            // adapter.
            SqlCommand cm = new SqlCommand("SELECT [PlayerTypeID],[PlayerTypeName],[PlayerTypeDescription] " + 
                "FROM PlayerTypes ", conn);
            SqlDataAdapter da = new SqlDataAdapter(cm);
            conn.Close();
            return da;
        }

    }
}
