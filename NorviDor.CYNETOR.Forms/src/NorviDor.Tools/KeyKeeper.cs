using System;

namespace NorviDor.Tools
{
    public class KeyKeeper
    {
        /// <summary>
        /// Raises the key's counter by one and returns it; a key with no row yet starts at 1.
        /// </summary>
        public static int GetNextID(string key)
        {
            using (var cmd = Utils.GetConnection().CreateCommand())
            {
                cmd.CommandText = "insert into keykeeper (keyname, lastid) values (@key, 1) on duplicate key update lastid = lastid + 1; " +
                    "select lastid from keykeeper where keyname = @key";
                cmd.Parameters.AddWithValue("@key", key);

                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
    }
}
