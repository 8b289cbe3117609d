/*
 * Reads table positions from SQL Server with an inline query, returned either as a list of
 * Position objects or as an adapter that a caller fills. Both use their own connection and close
 * it.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BusinessEntity;
using Library;

namespace DataAccess
{
  public class PositionDB
  {
    public static List<Position> List()
    {
      SqlConnection conn = new SqlConnection(Database.GetConnectionString());
      conn.Open();
      
      SqlDataReader dr;
      SqlCommand cm = new SqlCommand();
      cm.Connection = conn;
      cm.CommandType = CommandType.Text;
      cm.CommandText = "SELECT PositionID, PositionDescription FROM Positions ";
      dr = cm.ExecuteReader();

      List<Position> itemList = new List<Position>();
      while (dr.Read())
      {
        Position item = new Position();
        // PositionID is read with GetString, so position IDs are text keys rather than numbers.
        item.ID = dr.GetString(0);
        item.Name = dr.GetString(1);
        
        itemList.Add(item);
      }
      conn.Close();
      return itemList;
    }

    /// <summary>
    /// The connection is closed on return. Filling from this adapter opens and closes it again.
    /// </summary>
    public static SqlDataAdapter GetPositionDataTable()
    {
      // The query matches the one in List, so the adapter's table and the list hold the same
      // columns.
      SqlConnection conn = new SqlConnection(Database.GetConnectionString());
      conn.Open();
      SqlCommand cm = new SqlCommand("SELECT PositionID, PositionDescription " +
        "FROM Positions ", conn);
      SqlDataAdapter da = new SqlDataAdapter(cm);
      conn.Close();
      return da;
    }

  }
}
