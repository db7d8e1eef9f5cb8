using NorviDor.Models;
using NorviDor.Tools;
using System;

namespace Common
{
    public class EventUtils
    {
        /// <summary>
        /// Writes one row to the event log: when, what, its category and action, and who did it.
        /// </summary>
        public static void Add(string text, string category, string action, User user)
        {
            using (var cmd = Utils.GetConnection().CreateCommand())
            {
                cmd.CommandText = "insert into eventlog (eventtime, description, category, action, username) values (@time, @text, @category, @action, @user)";
                cmd.Parameters.AddWithValue("@time", DateTime.Now);
                cmd.Parameters.AddWithValue("@text", text);
                cmd.Parameters.AddWithValue("@category", category);
                cmd.Parameters.AddWithValue("@action", action);
                cmd.Parameters.AddWithValue("@user", user.UserName);

                cmd.ExecuteNonQuery();
            }
        }
    }
}
