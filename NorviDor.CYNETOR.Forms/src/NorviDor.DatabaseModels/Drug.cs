/*
 * Maps the drug table to Drug objects by reflection over their public properties. The cached
 * Columns array drives both writing and reading. Execute binds one @Name parameter per property
 * from this object, and CreateAndFlush and SmartSave build their SQL from the same names. Find
 * fills new objects by matching each result column to a property of the same name, ignoring case.
 * SmartSave tries an update first and falls back to an insert.
 */
using NorviDor.Models;
using NorviDor.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace NorviDor.DatabaseModels
{
    /// <summary>
    /// A row of the drug table; its columns are these properties in lower case.
    /// </summary>
    public class Drug
    {
        /// <summary>
        /// Every public property, read once. Inserts and updates always bind all of them, so a
        /// property added to Drug becomes a column the drug table must have. The same array feeds
        /// both the column list and the parameters, so their order always agrees.
        /// </summary>
        private static readonly PropertyInfo[] Columns = typeof(Drug).GetProperties();

        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Supplier { get; set; }
        public string Type { get; set; }
        public string Colour { get; set; }
        public string Shape { get; set; }
        public string Marking { get; set; }
        public string Description { get; set; }
        public string Genname { get; set; }
        public string Presentation { get; set; }
        public string Direction { get; set; }
        public string Mims_filename { get; set; }
        public int? Productcode { get; set; }
        public int? Mancode { get; set; }
        public int? Formcode { get; set; }
        public int? Packcode { get; set; }
        public int? Itemcode { get; set; }
        public int? Acsort { get; set; }
        public string AltBrands { get; set; }
        public string Austr { get; set; }
        public string DrugPhotoName { get; set; }
        public string Warning { get; set; }
        public short? DoNotCrush { get; set; }
        public string APNCode { get; set; }
        public string TradeName { get; set; }
        public string Formulation { get; set; }
        public string Strength { get; set; }
        public string GenericCode { get; set; }
        public string Schedule { get; set; }
        public short? Cytotoxic { get; set; }
        public string GenericSubstituteFlag { get; set; }
        public int? PackSize { get; set; }
        public byte[] Image { get; set; }
        public string Status { get; set; }
        public short? HasPMPImg { get; set; }
        public DateTime? AuthorisedDateTime { get; set; }

        /// <summary>
        /// Returns the first row with this code, or null when there is none.
        /// </summary>
        public static Drug FindByCode2(string code)
        {
            return Find<Drug>("select * from drug where code = @code", code).FirstOrDefault();
        }

        public static Drug FindLatestAuthorisedMedicine()
        {
            // Rows with no authorisation time are excluded, and limit 1 keeps only the newest; the
            // result is null when no drug has been authorised.
            return Find<Drug>("select * from drug where authoriseddatetime is not null order by authoriseddatetime desc limit 1", null).FirstOrDefault();
        }

        public static DrugData[] FindAllDrugs()
        {
            // Only these three columns are read, and each matches a DrugData property, so Find can
            // fill them.
            return Find<DrugData>("select code, name, austr from drug", null).ToArray();
        }

        public void CreateAndFlush()
        {
            var names = Columns.Select(p => p.Name).ToArray();

            // For names Id and Code this gives insert into drug (Id, Code) values (@Id, @Code). Id
            // is written too, so it must be set before inserting.
            Execute(string.Format("insert into drug ({0}) values (@{1})", string.Join(", ", names), string.Join(", @", names)));
        }

        /// <summary>
        /// Updates the row of this Id, or inserts it when there is none.
        /// </summary>
        public void SmartSave()
        {
            // Every property, Id included, is set from this object, so the whole row is
            // overwritten, nulls included.
            var sets = Columns.Select(p => string.Format("{0} = @{0}", p.Name));

            // Zero affected rows is taken to mean no row has this Id, and only then is a new row
            // inserted.
            if (Execute(string.Format("update drug set {0} where id = @Id", string.Join(", ", sets))) == 0)
                CreateAndFlush();
        }

        /// <summary>
        /// Binds a parameter for every property whether or not sql uses it, and returns the
        /// affected row count.
        /// </summary>
        private int Execute(string sql)
        {
            using (var cmd = Utils.GetConnection().CreateCommand())
            {
                cmd.CommandText = sql;

                foreach (var p in Columns)
                    cmd.Parameters.AddWithValue("@" + p.Name, p.GetValue(this) ?? DBNull.Value);

                return cmd.ExecuteNonQuery();
            }
        }

        private static List<T> Find<T>(string sql, string code) where T : new()
        {
            var result = new List<T>();

            using (var cmd = Utils.GetConnection().CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@code", code);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = new T();

                        for (var i = 0; i < reader.FieldCount; i++)
                        {
                            // NULL columns are skipped, leaving the property at its default, which
                            // is null for the nullable ones.
                            if (!reader.IsDBNull(i))
                                typeof(T).GetProperty(reader.GetName(i), BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance).SetValue(item, reader.GetValue(i));
                        }

                        result.Add(item);
                    }
                }
            }

            return result;
        }
    }
}
