/*
 * Reads, adds and removes a player's preflop action rows in the PlayerPreflopActions table, each
 * tied to a position, a hand text and a game type. List chooses among three queries based on the
 * position and game type filters, and every query returns rows in Sorting order. Insert and Delete
 * call stored procedures, and each method opens and closes its own connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Library;
using BusinessEntity;

namespace DataAccess
{
    public class PlayerPreflopActionDB
    {
        /// <summary>
        /// A positionID of "0" and a gameTypeID of 0 each mean "no filter". The three if blocks
        /// test conditions that exclude one another, so exactly one of them sets CommandText and
        /// its parameters before the reader runs.
        /// </summary>
        public static List<PlayerPreflopAction> List(int playerID,string positionID,int gameTypeID)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlDataReader reader;

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

           
            // Case ("0", 0): every preflop row of the player.
            if(positionID == "0" && gameTypeID == 0)
            {
                command.CommandText =
               "  SELECT PlayerPreflopActions.PlayerID, PlayerPreflopActions.ActionID, PlayerPreflopActions.PositionID, PlayerPreflopActions.Hand, PlayerPreflopActions.Sorting,PlayerPreflopActions.GameTypeID " +
               " FROM  PlayerPreflopActions " +
               "  WHERE PlayerPreflopActions.PlayerID = @playerID " +
               " ORDER BY PlayerPreflopActions.Sorting;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                command.Parameters[0].Value = playerID + "";
            }
            // Case ("0", nonzero): only the player's rows for that game type.
            if (positionID == "0" && gameTypeID != 0)             
            {
                command.CommandText =
               "  SELECT PlayerPreflopActions.PlayerID, PlayerPreflopActions.ActionID, PlayerPreflopActions.PositionID, PlayerPreflopActions.Hand, PlayerPreflopActions.Sorting,PlayerPreflopActions.GameTypeID " +
               " FROM  PlayerPreflopActions " +
               "  WHERE PlayerPreflopActions.PlayerID = @playerID " +
               "  And  PlayerPreflopActions.GameTypeID =  @gameTypeID " +
               " ORDER BY PlayerPreflopActions.Sorting;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                command.Parameters[0].Value = playerID + "";

                command.Parameters.Add("@gameTypeID", SqlDbType.Int);
                command.Parameters[1].Value = gameTypeID + "";

            }
            // Any other positionID, including null, filters by PositionID. The game type filter
            // then sits in the SQL itself, where @gameTypeID = 0 makes the OR true for every row.
            // For example, ("3", 0) returns all game types in position 3, and ("3", 2) returns
            // only game type 2 there. A null positionID becomes "" through positionID + "", so
            // only rows with an empty PositionID match.
            if (positionID != "0")
            {
                command.CommandText =
               "  SELECT PlayerPreflopActions.PlayerID, PlayerPreflopActions.ActionID, PlayerPreflopActions.PositionID, PlayerPreflopActions.Hand, PlayerPreflopActions.Sorting,PlayerPreflopActions.GameTypeID " +
               " FROM  PlayerPreflopActions " +
               "  WHERE PlayerPreflopActions.PlayerID = @playerID " +
               " And PlayerPreflopActions.PositionID = @positionID"+
               " And  (@gameTypeID = 0 Or PlayerPreflopActions.GameTypeID =  @gameTypeID) " +
               " ORDER BY PlayerPreflopActions.Sorting;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                command.Parameters[0].Value = playerID + "";

                command.Parameters.Add("@positionID", SqlDbType.VarChar, 30);
                command.Parameters[1].Value = positionID + "";

                command.Parameters.Add("@gameTypeID", SqlDbType.Int);
                command.Parameters[2].Value = gameTypeID + "";

            }

                reader = command.ExecuteReader();

            List<PlayerPreflopAction> list = new List<PlayerPreflopAction>();

            while (reader.Read())
            {
                PlayerPreflopAction item = new PlayerPreflopAction();
                item.PlayerID = reader.GetInt32(0);
                // PlayerID, ActionID and GameTypeID must be non-NULL, or the typed getters throw.
                // PositionID, Hand and Sorting keep their defaults when NULL.
                item.ActionID = reader.GetString(1);
                if (!reader.IsDBNull(2)) item.PositionID = reader.GetString(2);
                if (!reader.IsDBNull(3)) item.Hand = reader.GetString(3);
                if (!reader.IsDBNull(4)) item.Sorting = reader.GetInt32(4);
                item.GameTypeID = reader.GetInt32(5);
                list.Add(item);
            }

            connection.Close();

            return list;

        }

        public static void Insert(PlayerPreflopAction item)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_PlayerPreflopActions_insert";
            command.Parameters.Add("@playerID", SqlDbType.Int);
            command.Parameters[0].Value = item.PlayerID;
            command.Parameters.Add("@actionID", SqlDbType.NVarChar, 20);
            command.Parameters[1].Value = item.ActionID;
            command.Parameters.Add("@postionID", SqlDbType.NVarChar, 20);
            command.Parameters[2].Value = item.PositionID;
            command.Parameters.Add("@hand", SqlDbType.NVarChar, 1000);
            command.Parameters[3].Value = item.Hand;
            command.Parameters.Add("@gameTtypeID", SqlDbType.Int);
            command.Parameters[4].Value = item.GameTypeID;
            command.Parameters.Add("@sorting", SqlDbType.Int);
            command.Parameters[5].Value = item.Sorting;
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
            command.CommandText = "pt_PlayerPreflopActions_deleteAll";
            command.Parameters.Add("@playerID", SqlDbType.Int);
            command.Parameters[0].Value = id;
            command.ExecuteNonQuery();

            connection.Close();
        }

    }
}
