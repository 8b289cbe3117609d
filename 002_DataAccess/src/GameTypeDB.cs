using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Library;
using BusinessEntity;

namespace DataAccess
{
    /// <summary>
    /// Reads the GameTypes lookup table for filtering player actions and notes by game type.
    /// </summary>
    public class GameTypeDB
    {
        public static List<GameType> List()
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlDataReader reader;

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

            command.CommandText =
                "SELECT GameTypeID, GameTypeName " +
                "FROM GameTypes  ";
            reader = command.ExecuteReader();

            List<GameType> list = new List<GameType>();

            while (reader.Read())
            {
                GameType options = new GameType();
                options.ID = reader.GetInt32(0);
                // A null GameTypeName becomes an empty string so callers never see null names.
                if (!reader.IsDBNull(1)) options.Name = reader.GetString(1); else options.Name = "";

                list.Add(options);
            }

            connection.Close();

            return list;

        }

        /// <summary>
        /// The connection is closed on return; Fill opens and closes it again.
        /// </summary>
        public static SqlDataAdapter GetGameTypeDataTable()
        {
            //declare connection variable
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            //Open Connection
            connection.Open();
            //declare the command variable
            SqlCommand cmd = new SqlCommand("SELECT GameTypeID, GameTypeName" +
                                            " FROM GameTypes ", connection);

            // create a SqlDataAdapter objectand pass the command variable to it.
            SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
            connection.Close();
            //return the object
            return dataAdapter;

        }
    }
}
