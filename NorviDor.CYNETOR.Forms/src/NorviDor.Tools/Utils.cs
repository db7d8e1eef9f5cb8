using MySqlConnector;
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;

namespace NorviDor.Tools
{
    public class Utils
    {
        private static MySqlConnection connection;

        /// <summary>
        /// One shared connection, opened on first use from the connection string "NorviDor"; callers never
        /// close it.
        /// </summary>
        public static MySqlConnection GetConnection()
        {
            if (connection == null)
            {
                connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["NorviDor"].ConnectionString);
                connection.Open();
            }

            return connection;
        }

        /// <summary>
        /// Reads the monthly drug file, a DataSet written with its inline schema (so that "image" comes back as
        /// byte[]); false when the text can't be read so.
        /// </summary>
        public static bool ConvertToDataSet(string xml, ref DataSet set)
        {
            try
            {
                set = new DataSet();
                set.ReadXml(new StringReader(xml));

                return set.Tables.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The column's text; "" when the column is missing or null.
        /// </summary>
        public static string ToZ(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row.IsNull(column)) return "";

            return row[column].ToString();
        }

        public static int? ToI(DataRow row, string column)
        {
            var text = ToZ(row, column);

            return string.IsNullOrWhiteSpace(text) ? (int?)null : int.Parse(text);
        }

        public static short? ToSmallInt(DataRow row, string column)
        {
            var text = ToZ(row, column);

            return string.IsNullOrWhiteSpace(text) ? (short?)null : short.Parse(text);
        }

        /// <summary>
        /// The AUST R number, digits only: "AUST R 12345" gives "12345".
        /// </summary>
        public static string ToAustr(DataRow row, string column)
        {
            return new string(ToZ(row, column).Where(char.IsDigit).ToArray());
        }
    }
}
