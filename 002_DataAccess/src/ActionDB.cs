using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Library;
using BusinessEntity;

namespace DataAccess
{
    /// <summary>
    /// Reads the Actions lookup table; every method opens its own connection and closes it before
    /// returning.
    /// </summary>
    public class ActionDB
    {
        public static List<Actionn> List()
        {
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            connection.Open();

            SqlDataReader reader;

            SqlCommand command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;


            command.CommandText = "SELECT ActionID, ActionDescription " +
            "FROM Actions ";
            // ActionID is read with GetString, so the column must hold text; a numeric ID column
            // would throw here.
            reader = command.ExecuteReader();

            List<Actionn> list = new List<Actionn>();

            while (reader.Read())
            {
                Actionn item = new Actionn();
                item.ID = reader.GetString(0);
                item.Description = reader.GetString(1);
                list.Add(item);
            }

            connection.Close();

            return list;

        }

        /// <summary>
        /// The connection is closed on return; Fill opens and closes it again.
        /// </summary>
        public static SqlDataAdapter GetActionDataTable()
        {
            //declare connection variable
            SqlConnection connection = new SqlConnection(Database.GetConnectionString());
            //Open Connection
            connection.Open();
            //declare the command variable
            SqlCommand cmd = new SqlCommand("SELECT ActionID, ActionDescription " +
                "FROM Actions ", connection);

            // create a SqlDataAdapter objectand pass the command variable to it.
            SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
            connection.Close();
            //return the object
            return dataAdapter;

        }
    }
}
