/*
 * Reads, inserts and deletes player turn action rows in SQL Server. Each method opens its own
 * connection from Database.GetConnectionString, runs one command and closes the connection, so
 * calls share no state and need no particular order. List turns query rows into PlayerTurnAction
 * objects, filtered by player and optionally by game type, while Insert and Delete pass their
 * values to stored procedures.
 */
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using BusinessEntity;
using Library;

namespace DataAccess
{
    public class PlayerTurnActionDB
    {
        /// <summary>
        /// Builds one of two inline queries depending on gameTypeID and maps every returned row
        /// into a new PlayerTurnAction.
        /// </summary>
        public static List<PlayerTurnAction> List(int playerID, int gameTypeID)
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();
            
            SqlDataReader dr;
            SqlCommand cm = new SqlCommand();
            cm.Connection = conn;
            cm.CommandType = CommandType.Text;

            // A gameTypeID of 0 turns off the game-type filter: List(5, 0) returns every row for
            // player 5, while List(5, 2) returns only player 5's rows with GameTypeID 2.
            if (gameTypeID != 0)
            {
                cm.CommandText = "  SELECT PlayerTurnActions.[PlayerID], PlayerTurnActions.[ActionID], PlayerTurnActions.[Description],PlayerTurnActions.[GameTypeID]  " +
                                 "  FROM PlayerTurnActions  WHERE PlayerTurnActions.PlayerID = @playerID " +
                                 "  And  PlayerTurnActions.GameTypeID =  @gameTypeID   ;";
                cm.Parameters.Add("@playerID", SqlDbType.Int);
                // The value is assigned as a string, but the parameter is declared Int, so it is
                // converted to an integer when the command executes.
                cm.Parameters[0].Value = playerID.ToString() ;
                cm.Parameters.Add("@gameTypeID", SqlDbType.Int);
                cm.Parameters[1].Value = gameTypeID.ToString();
            }
            else
            {
                cm.CommandText = "  SELECT PlayerTurnActions.[PlayerID], PlayerTurnActions.[ActionID], PlayerTurnActions.[Description],PlayerTurnActions.[GameTypeID]  " +
                                 "  FROM PlayerTurnActions  WHERE PlayerTurnActions.PlayerID = @playerID " +
                                 " ;";
                cm.Parameters.Add("@playerID", SqlDbType.Int);
                cm.Parameters[0].Value = playerID.ToString();
            }
            dr = cm.ExecuteReader();

            List<PlayerTurnAction> itemList = new List<PlayerTurnAction>();
            // Column ordinals follow the SELECT list: 0 PlayerID, 1 ActionID, 2 Description, 3
            // GameTypeID.
            while (dr.Read())
            {
                PlayerTurnAction item = new PlayerTurnAction();

                item.PlayerID = dr.GetInt32(0);
                item.ActionID = dr.GetString(1);
                // Description is the only column checked here; a NULL leaves item.Description at
                // its default, while GetInt32 and GetString throw on NULL in the other columns.
                if (!dr.IsDBNull(2))
                {
                    item.Description = dr.GetString(2);
                }
                item.GameTypeID = dr.GetInt32(3);
                
                itemList.Add(item);
            }
            conn.Close();
            return itemList;
        }

        
        /// <summary>
        /// The four item fields are bound to stored procedure parameters, and Parameters[0] to [3]
        /// depend on the order of the Add calls, so reordering them needs matching index changes.
        /// </summary>
        public static void Insert(PlayerTurnAction item)
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();

            SqlCommand cm = new SqlCommand();
            cm.Connection = conn;
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "pt_PlayerturnActions_insert";

            cm.Parameters.Add("@playerID", SqlDbType.Int);
            cm.Parameters[0].Value = item.PlayerID;
            // Sizes are declared, so input strings longer than 20 or 1000 characters are cut to
            // that length when sent.
            cm.Parameters.Add("@actionID", SqlDbType.NVarChar, 20);
            cm.Parameters[1].Value = item.ActionID;
            cm.Parameters.Add("@description", SqlDbType.NVarChar, 1000);
            cm.Parameters[2].Value = item.Description;
            cm.Parameters.Add("@gameTtypeID", SqlDbType.Int);
            cm.Parameters[3].Value = item.GameTypeID;

            cm.ExecuteNonQuery();
            conn.Close();
        }

        public static void Delete(int id)
        {
            SqlConnection conn = new SqlConnection(Database.GetConnectionString());
            conn.Open();

            SqlCommand cm = new SqlCommand();
            cm.Connection = conn;
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "pt_PlayerturnActions_deleteAll";

            cm.Parameters.Add("@playerID", SqlDbType.Int);
            cm.Parameters[0].Value = id;
            
            cm.ExecuteNonQuery();
            conn.Close();
        }
    }
}
