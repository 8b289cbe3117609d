/*
 * Reads, adds and removes a player's river action rows in the PlayerRiverActions table. List runs
 * one of two parameterized queries, depending on the game type filter, and Insert and Delete call
 * stored procedures. Unlike the flop and preflop classes, this one reads and writes no Sorting
 * column. Each method opens and closes its own connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Library;
using BusinessEntity;

namespace DataAccess
{
    public class PlayerRiverActionDB
    {
        /// <summary>
        /// A gameTypeID of 0 returns the player's river actions for all game types; a nonzero value
        /// keeps only that game type. No ORDER BY is given, so row order is whatever the server
        /// returns.
        /// </summary>
        public static List<PlayerRiverAction> List(int playerID, int gameTypeID)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlDataReader reader;

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;


            if (gameTypeID != 0)
            {
                command.CommandText =
               "  SELECT PlayerRiverActions.[PlayerID], PlayerRiverActions.[ActionID], PlayerRiverActions.[Description],PlayerRiverActions.[GameTypeID] " +
               " FROM PlayerRiverActions " +
               " WHERE PlayerRiverActions.PlayerID = @playerID " +
               "  And  PlayerRiverActions.GameTypeID =  @gameTypeID   ;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                // Ids are set as strings under parameters declared Int, so 12 is set as "12".
                command.Parameters[0].Value = playerID + "";

                command.Parameters.Add("@gameTypeID", SqlDbType.Int);
                command.Parameters[1].Value = gameTypeID + "";
            }
            else
            {
                command.CommandText =
               "  SELECT PlayerRiverActions.[PlayerID], PlayerRiverActions.[ActionID], PlayerRiverActions.[Description],PlayerRiverActions.[GameTypeID] " +
               " FROM PlayerRiverActions " +
               " WHERE PlayerRiverActions.PlayerID = @playerID    ;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                command.Parameters[0].Value = playerID + "";
            }


            reader = command.ExecuteReader();

            List<PlayerRiverAction> list = new List<PlayerRiverAction>();

            while (reader.Read())
            {
                PlayerRiverAction item = new PlayerRiverAction();
                item.PlayerID = reader.GetInt32(0);
                // PlayerID, ActionID and GameTypeID must be non-NULL, or the typed getters throw.
                // A NULL Description leaves the field at its default.
                item.ActionID = reader.GetString(1);
                if (!reader.IsDBNull(2)) item.Description = reader.GetString(2);
                item.GameTypeID = reader.GetInt32(3);
                list.Add(item);
            }

            connection.Close();

            return list;

        }

        public static void Insert(PlayerRiverAction item)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_PlayerriverActions_insert";
            command.Parameters.Add("@playerID", SqlDbType.Int);
            command.Parameters[0].Value = item.PlayerID;
            command.Parameters.Add("@actionID", SqlDbType.NVarChar, 20);
            command.Parameters[1].Value = item.ActionID;
            command.Parameters.Add("@description", SqlDbType.NVarChar, 1000);
            command.Parameters[2].Value = item.Description;
            command.Parameters.Add("@gameTtypeID", SqlDbType.Int);
            command.Parameters[3].Value = item.GameTypeID;
            command.ExecuteNonQuery();

            connection.Close();
        }


        public static void Delete(int id)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_PlayerriverActions_deleteAll";
            command.Parameters.Add("@playerID", SqlDbType.Int);
            command.Parameters[0].Value = id;
            command.ExecuteNonQuery();

            connection.Close();
        }

    }
}
