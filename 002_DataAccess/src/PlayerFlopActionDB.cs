/*
 * Reads, adds and removes a player's flop action rows in the PlayerFlopActions table. List picks
 * one of two queries, depending on whether a game type filter is given, and returns rows in
 * Sorting order. Insert and Delete go through stored procedures. Each call opens and closes its
 * own connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Library;
using BusinessEntity;

namespace DataAccess
{
    public class PlayerFlopActionDB
    {
        /// <summary>
        /// A gameTypeID of 0 means no game type filter, so all of the player's flop actions are
        /// returned; any other value keeps only that game type. For example, (12, 0) returns every
        /// row of player 12, and (12, 3) returns only the rows with GameTypeID 3.
        /// </summary>
        public static List<PlayerFlopAction> List(int playerID, int gameTypeID)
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
                    "  SELECT PlayerFlopActions.[PlayerID], PlayerFlopActions.[ActionID], PlayerFlopActions.[Description], PlayerFlopActions.[Sorting],PlayerFlopActions.[GameTypeID] " +
                    " FROM PlayerFlopActions " +
                    " WHERE PlayerFlopActions.PlayerID = @playerID " +
                    "  And  PlayerFlopActions.GameTypeID = @gameTypeID " +
                    " ORDER BY PlayerFlopActions.Sorting;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                // The ids are assigned as strings, so 12 becomes "12", under parameters declared
                // Int.
                command.Parameters[0].Value = playerID + "";

                command.Parameters.Add("@gameTypeID", SqlDbType.Int);
                command.Parameters[1].Value = gameTypeID + "";

            }
            else
            {
                command.CommandText =
                    "  SELECT PlayerFlopActions.[PlayerID], PlayerFlopActions.[ActionID], PlayerFlopActions.[Description], PlayerFlopActions.[Sorting],PlayerFlopActions.[GameTypeID] " +
                    " FROM PlayerFlopActions " +
                    " WHERE PlayerFlopActions.PlayerID = @playerID " +
                    " ORDER BY PlayerFlopActions.Sorting;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                command.Parameters[0].Value = playerID + "";

            }


            reader = command.ExecuteReader();

            List<PlayerFlopAction> list = new List<PlayerFlopAction>();

            while (reader.Read())
            {
                PlayerFlopAction item = new PlayerFlopAction();
                item.PlayerID = reader.GetInt32(0);
                // ActionID is read as text, as ActionDB reads ActionID from the Actions table.
                // Description and Sorting may be NULL and then keep their defaults. PlayerID,
                // ActionID and GameTypeID must not be NULL, or the typed getters throw.
                item.ActionID = reader.GetString(1);
                if (!reader.IsDBNull(2)) item.Description = reader.GetString(2);
                if (!reader.IsDBNull(3)) item.Sorting = reader.GetInt32(3);
                item.GameTypeID = reader.GetInt32(4);
                list.Add(item);
            }

            connection.Close();

            return list;

        }

        public static void Insert(PlayerFlopAction item)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_PlayerflopActions_insert";
            command.Parameters.Add("@playerID", SqlDbType.Int);
            command.Parameters[0].Value = item.PlayerID;
            command.Parameters.Add("@actionID", SqlDbType.NVarChar, 20);
            command.Parameters[1].Value = item.ActionID;
            command.Parameters.Add("@description", SqlDbType.NVarChar, 1000);
            command.Parameters[2].Value = item.Description;
            command.Parameters.Add("@gameTtypeID", SqlDbType.Int);
            command.Parameters[3].Value = item.GameTypeID;
            command.Parameters.Add("@sorting", SqlDbType.Int);
            command.Parameters[4].Value = item.Sorting;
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
            command.CommandText = "pt_PlayerflopActions_deleteAll";
            command.Parameters.Add("@playerID", SqlDbType.Int);
            command.Parameters[0].Value = id;
            command.ExecuteNonQuery();

            connection.Close();
        }

    }
}
