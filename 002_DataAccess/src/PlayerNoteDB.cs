/*
 * Reads, adds and removes the notes kept for a player in the PlayerNotes table, where each note
 * carries a game type. List builds one of two parameterized queries, and Insert and Delete call
 * stored procedures. Each method opens and closes its own connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Library;
using BusinessEntity;

namespace DataAccess
{
    public class PlayerNoteDB
    {
        /// <summary>
        /// A gameTypeID of 0 returns the player's notes for all game types; a nonzero value keeps
        /// only the notes with that GameTypeID. There is no ORDER BY, so the order of the returned
        /// notes is not fixed.
        /// </summary>
        public static List<PlayerNote> List(int playerID,int gameTypeID)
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
               "  SELECT PlayerNotes.[PlayerID], PlayerNotes.[PlayerNote],PlayerNotes.[GameTypeID] " +
               " FROM PlayerNotes " +
               " WHERE PlayerNotes.PlayerID = @playerID " +
               "  And  PlayerNotes.GameTypeID =  @gameTypeID   ;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                // Ids are given in their string form under Int parameters, so 7 is set as "7".
                command.Parameters[0].Value = playerID + "";

                command.Parameters.Add("@gameTypeID", SqlDbType.Int);
                command.Parameters[1].Value = gameTypeID + "";
            }else
            {
                command.CommandText =
               "  SELECT PlayerNotes.[PlayerID], PlayerNotes.[PlayerNote],PlayerNotes.[GameTypeID] " +
               " FROM PlayerNotes " +
               " WHERE PlayerNotes.PlayerID = @playerID    ;";

                command.Parameters.Add("@playerID", SqlDbType.Int);
                command.Parameters[0].Value = playerID + "";
            }


            reader = command.ExecuteReader();

            List<PlayerNote> list = new List<PlayerNote>();

            while (reader.Read())
            {
                PlayerNote item = new PlayerNote();
                item.PlayerID = reader.GetInt32(0);
                // A NULL note leaves Note at its default. PlayerID and GameTypeID must be
                // non-NULL, or GetInt32 throws.
                if (!reader.IsDBNull(1)) item.Note = reader.GetString(1);
                item.GameTypeID = reader.GetInt32(2);
                list.Add(item);
            }

            connection.Close();

            return list;

        }

        public static void Insert(PlayerNote item)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_Playernotes_insert";
            command.Parameters.Add("@playerID", SqlDbType.Int);
            command.Parameters[0].Value = item.PlayerID;
            command.Parameters.Add("@note", SqlDbType.NVarChar, 1500);
            command.Parameters[1].Value = item.Note;
            command.Parameters.Add("@gameTtypeID", SqlDbType.Int);
            command.Parameters[2].Value = item.GameTypeID;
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
            command.CommandText = "pt_PlayerNotes_deleteAll";
            command.Parameters.Add("@playerID", SqlDbType.Int);
            command.Parameters[0].Value = id;
            command.ExecuteNonQuery();

            connection.Close();
        }

    }
}
