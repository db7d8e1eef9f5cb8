using Common;
using MySqlConnector;
using NorviDor.Models;
using NorviDor.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace NorviDor.Services
{
    /// <summary>
    /// Imports the DoseAid medicine file: one medicine a line, its code and name split by the configured
    /// delimiter; blank lines are skipped.
    /// </summary>
    public class ImportMedicineFile
    {
        private DoseAidConfigurations config;

        public ImportMedicineFile(DoseAidConfigurations config, string path)
        {
            this.config = config;
        }

        /// <summary>
        /// Inserts an unknown code as a new drug and renames a known one. Every line is checked before any is
        /// imported; one without a code or name throws with its line number. Nothing is imported, and false is
        /// returned, when the installation is not a DoseAid one.
        /// </summary>
        public bool ImportDirect(MySqlConnection connection, string path, Label label, bool forDoseAid)
        {
            if (!forDoseAid) return false;

            var lines = File.ReadAllLines(path);
            var medicines = new List<string[]>();

            for (var i = 0; i < lines.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(lines[i])) continue;

                var fields = lines[i].Split(new[] { config.Delimiter }, StringSplitOptions.None);

                if (fields.Length < 2 || string.IsNullOrWhiteSpace(fields[0]) || string.IsNullOrWhiteSpace(fields[1]))
                    throw new Exception(string.Format("Line {0} of the medicine file has no code or name", i + 1));

                medicines.Add(new[] { fields[0].Trim(), fields[1].Trim() });
            }

            for (var n = 0; n < medicines.Count; n++)
            {
                label.Text = string.Format("{0}/{1} {2}", n + 1, medicines.Count, medicines[n][1]);
                label.Refresh();

                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "update drug set name = @name where code = @code";
                    cmd.Parameters.AddWithValue("@code", medicines[n][0]);
                    cmd.Parameters.AddWithValue("@name", medicines[n][1]);

                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        cmd.CommandText = "insert into drug (id, code, name) values (@id, @code, @name)";
                        cmd.Parameters.AddWithValue("@id", KeyKeeper.GetNextID(Consts.KEY_DRUG));
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            return true;
        }
    }
}
