/*
 * Checks for and stores pairs of drug code and APN in the drugapn table. Both operations build
 * their command through Command, which binds the two values as @code and @apn, and both dispose
 * the command when done.
 */
using MySqlConnector;
using NorviDor.Tools;
using System;

namespace NorviDor.DatabaseModels
{
    /// <summary>
    /// A barcode (APN) of a drug code; each code/APN pair is stored once.
    /// </summary>
    public class DrugAPN
    {
        public string Code { get; set; }
        public string APN { get; set; }

        public static DrugAPN FindByCodeAndAPN(string code, string apn)
        {
            using (var cmd = Command("select count(*) from drugapn where code = @code and apn = @apn", code, apn))
            {
                // The result is rebuilt from the arguments rather than read from the row; a count
                // of zero gives null.
                return Convert.ToInt32(cmd.ExecuteScalar()) == 0 ? null : new DrugAPN() { Code = code, APN = apn };
            }
        }

        public void SmartSave()
        {
            // replace into writes the pair, replacing any row that clashes with it on a unique key
            // instead of failing.
            using (var cmd = Command("replace into drugapn (code, apn) values (@code, @apn)", Code, APN))
            {
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The caller owns the returned command and must dispose it.
        /// </summary>
        private static MySqlCommand Command(string sql, string code, string apn)
        {
            var cmd = Utils.GetConnection().CreateCommand();

            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("@code", code);
            cmd.Parameters.AddWithValue("@apn", apn);

            return cmd;
        }
    }
}
