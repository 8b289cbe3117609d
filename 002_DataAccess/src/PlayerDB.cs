/*
 * Reads and writes player rows in SQL Server. Most methods call stored procedures, and two use
 * plain SQL: the name search and the single-player lookup. Each method opens its own connection
 * from Database.GetConnectionString(), runs one command and closes the connection before
 * returning, so calls share no state. When no row matches, the single-row reads return a new
 * Player with default fields rather than null. Result columns are read by position, so the column
 * order of each query or procedure must stay as read here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Library;
using BusinessEntity;

namespace DataAccess
{
    public class PlayerDB
    {
        /// <summary>
        /// Reads the first row of pt_player_ListByID by position: 0 ID, 1 Name, 2 Description, 3
        /// TypeID, 4 PokerSiteID, 5 PlayerColor. Only Description and PlayerColor are checked for
        /// NULL; a NULL in any other of these columns makes the typed getter throw.
        /// </summary>
        public static Player ListByID(int id)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlDataReader reader;

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_player_ListByID";
            command.Parameters.Add("@id", SqlDbType.Int);
            command.Parameters[0].Value = id;

            reader = command.ExecuteReader();

            Player options = new Player();

            // If no player matches, the empty Player built above is returned, so callers get ID 0
            // rather than null. Any rows after the first are ignored.
            if (reader.Read())
            {
                options.ID = reader.GetInt32(0);
                options.Name = reader.GetString(1);
                if (!reader.IsDBNull(2)) options.Description = reader.GetString(2);
                options.TypeID = reader.GetInt32(3);
                options.PokerSiteID = reader.GetInt32(4);
                if (!reader.IsDBNull(5)) options.PlayerColor = reader.GetString(5);
            }

            // Closing the connection also closes the reader that is still open on it.
            connection.Close();

            return options;
        }
        /// <summary>
        /// Uses the same column mapping as ListByID, but passes the name together with pokerSiteID
        /// to pt_player_ListByName. The name parameter is declared for up to 256 characters.
        /// </summary>
        public static Player ListByName(string name, int pokerSiteID)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlDataReader reader;

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_player_ListByName";
            command.Parameters.Add("@name", SqlDbType.NVarChar, 256);
            command.Parameters[0].Value = name;
            command.Parameters.Add("@pokerSiteID", SqlDbType.Int);
            command.Parameters[1].Value = pokerSiteID;

            reader = command.ExecuteReader();

            Player options = new Player();

            if (reader.Read())
            {
                options.ID = reader.GetInt32(0);
                options.Name = reader.GetString(1);
                if (!reader.IsDBNull(2)) options.Description = reader.GetString(2);
                options.TypeID = reader.GetInt32(3);
                options.PokerSiteID = reader.GetInt32(4);
                if (!reader.IsDBNull(5)) options.PlayerColor = reader.GetString(5);
            }

            connection.Close();

            return options;
        }


        public static int Insert(Player item)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_player_insert";
            // @id is declared BigInt, but its value is converted to int on return, which throws
            // OverflowException for an id above 2,147,483,647.
            SqlParameter outputIdParam = new SqlParameter("@id", SqlDbType.BigInt);
            outputIdParam.Direction = ParameterDirection.Output;
            command.Parameters.Add(outputIdParam);
            command.Parameters.Add("@name", SqlDbType.NVarChar, 256);
            command.Parameters[1].Value = item.Name;
            command.Parameters.Add("@description", SqlDbType.NVarChar, 256);
            command.Parameters[2].Value = item.Description;
            command.Parameters.Add("@typeID", SqlDbType.Int);
            command.Parameters[3].Value = item.TypeID;
            command.Parameters.Add("@pokerSiteID", SqlDbType.Int);
            command.Parameters[4].Value = item.PokerSiteID;
           

            command.ExecuteNonQuery();

            connection.Close();
            // The output parameter holds its value only after ExecuteNonQuery has finished.
            return Convert.ToInt32(outputIdParam.Value);
        }

        /// <summary>
        /// Overwrites the name, description, type and site of the player with item.ID through
        /// pt_player_update. PlayerColor is not passed; updateColor is the method here that changes
        /// it.
        /// </summary>
        public static void Update(Player item)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_player_update";
            command.Parameters.Add("@id", SqlDbType.Int);
            command.Parameters[0].Value = item.ID;
            command.Parameters.Add("@name", SqlDbType.NVarChar, 256);
            command.Parameters[1].Value = item.Name;
            command.Parameters.Add("@description", SqlDbType.NVarChar, 256);
            command.Parameters[2].Value = item.Description;
            command.Parameters.Add("@typeID", SqlDbType.Int);
            command.Parameters[3].Value = item.TypeID;
            command.Parameters.Add("@pokerSiteID", SqlDbType.Int);
            command.Parameters[4].Value = item.PokerSiteID;
           
            command.ExecuteNonQuery();

            connection.Close();
        }

        /// <summary>
        /// Removes the player with this id through pt_player_delete.
        /// </summary>
        public static void Delete(int id)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_player_delete";
            command.Parameters.Add("@id", SqlDbType.Int);
            command.Parameters[0].Value = id;
            command.ExecuteNonQuery();

            connection.Close();
        }
        /// <summary>
        /// Searches one site's players for a name substring and returns them sorted by name
        /// ascending, each with the type name taken from the PlayerTypes join. PokerSiteID and
        /// PlayerColor are left unset on each result.
        /// </summary>
        public static List<Player> List(string txtSearch, int pokerSiteID)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlDataReader reader;

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

            // The INNER JOIN drops any player whose PlayerTypeID has no row in PlayerTypes.
            // Columns are read by position, and here TypeID comes before Description, unlike in
            // the procedure reads above.
            command.CommandText =
                "SELECT Players.PlayerID, Players.PlayerName,  Players.PlayerTypeID, Players.PlayerDescription, PlayerTypes.PlayerTypeName " +
            "FROM PlayerTypes INNER JOIN Players ON PlayerTypes.PlayerTypeID = Players.PlayerTypeID " +
            "WHERE Players.PlayerName LIKE @txtSearch " +
            "AND Players.PokerSiteID = @pokerSiteID " +
            "ORDER BY Players.PlayerName ASC ";

            command.Parameters.Add("@txtSearch", SqlDbType.NVarChar, 150);
            // The search text is wrapped in % wildcards, so "ann" becomes "%ann%" and matches
            // "Joanne". An empty or null txtSearch gives "%%", which matches every name on the
            // site. Any % or _ in the text also acts as a LIKE wildcard.
            command.Parameters[0].Value = "%" + txtSearch + "%";
            command.Parameters.Add("@pokerSiteID", SqlDbType.Int);
            command.Parameters[1].Value = pokerSiteID;
            reader = command.ExecuteReader();

            List<Player> list = new List<Player>();

            while (reader.Read())
            {
                Player options = new Player();
                options.ID = reader.GetInt32(0);
                options.Name = reader.GetString(1);
                options.TypeID = reader.GetInt32(2);
                if (!reader.IsDBNull(3)) options.Description = reader.GetString(3);
                options.PlayerTypeName = reader.GetString(4);
                list.Add(options);
            }

            connection.Close();

            return list;

        }




        /// <summary>
        /// Loads one player with a plain query rather than a procedure. PokerSiteID is not
        /// selected, so it keeps its default, and the column order differs from ListByID.
        /// </summary>
        public static Player get(int playerID)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlDataReader reader;

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

            command.CommandText =
                "SELECT Players.PlayerID, Players.PlayerName,  Players.PlayerTypeID, Players.PlayerDescription,Players.PlayerColor "+
            " FROM  Players "+
            " WHERE Players.PlayerID = @playerID ";

            // The id is passed as text under a VarChar parameter, so 42 is sent as "42" and the
            // server compares it with Players.PlayerID.
            command.Parameters.Add("@playerID", SqlDbType.VarChar, 150);
            command.Parameters[0].Value = playerID + "";
            reader = command.ExecuteReader();

            Player options = new Player();

            // As in ListByID, a missing player yields the default Player, not null.
            if (reader.Read())
            {
                options.ID = reader.GetInt32(0);
                options.Name = reader.GetString(1);
                options.TypeID = reader.GetInt32(2);
                if (!reader.IsDBNull(3)) options.Description = reader.GetString(3);
                if (!reader.IsDBNull(4)) options.PlayerColor = reader.GetString(4);
            }
            connection.Close();

            return options;

        }


        /// <summary>
        /// Sets only the color of one player through pt_player_updateColor. The color parameter is
        /// declared for up to 500 characters.
        /// </summary>
        public static void updateColor(int playerID, string playerColor)
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = "pt_player_updateColor";
            command.Parameters.Add("@id", SqlDbType.Int);
            command.Parameters[0].Value = playerID;
            command.Parameters.Add("@playerColor", SqlDbType.NVarChar,500);
            command.Parameters[1].Value = playerColor;
            command.ExecuteNonQuery();

            connection.Close();
        }


    }
}
