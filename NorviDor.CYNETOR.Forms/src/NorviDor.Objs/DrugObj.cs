/*
 * Imports drug rows from a DataSet into the drug table one row at a time. Each row's code is
 * looked up with Drug.FindByCode2. A missing code creates a Drug with a new id; an existing one is
 * either skipped or refreshed. Drug.SmartSave then writes the result. The fmPopup passed in is
 * updated along the way.
 */
using Common;
using NorviDor.DatabaseModels;
using NorviDor.Forms;
using NorviDor.Tools;
using System.Data;

namespace NorviDor.Objs
{
    public class DrugObj
    {
        /// <summary>
        /// Imports the "drug" table as the import dialog does: a new code becomes a drug with a KeyKeeper id, a
        /// known one is refreshed only when isUpdateExisting is true, keeping its description and generic code
        /// when they are set. The popup moves along a row at a time.
        /// </summary>
        public static bool Import(DataSet set, bool isUpdateExisting, fmPopup popup)
        {
            // The set must hold a table named drug; otherwise table is null and the next line
            // throws.
            var table = set.Tables["drug"];

            // The range covers every row, and Value starts at zero; after the loop Value equals
            // the row count.
            popup.Max = table.Rows.Count;
            popup.Min = 0;
            popup.Value = 0;

            foreach (DataRow row in table.Rows)
            {
                // The count rises before the skip below, so skipped rows advance the bar too.
                popup.Value += 1;

                var drug = Drug.FindByCode2(Utils.ToZ(row, "code"));
                var isNew = drug == null;

                // An existing drug is left untouched when updates are off.
                if (!isNew && !isUpdateExisting) continue;

                if (isNew)
                {
                    // Id, the numeric codes and DoNotCrush are set only for new drugs, so an
                    // update keeps the stored values.
                    drug = new Drug()
                    {
                        Id = KeyKeeper.GetNextID(Consts.KEY_DRUG),
                        Code = Utils.ToZ(row, "code"),
                        Productcode = Utils.ToI(row, "productcode"),
                        Mancode = Utils.ToI(row, "mancode"),
                        Formcode = Utils.ToI(row, "formcode"),
                        Packcode = Utils.ToI(row, "packcode"),
                        Itemcode = Utils.ToI(row, "itemcode"),
                        Acsort = Utils.ToI(row, "acsort"),
                        DoNotCrush = Utils.ToSmallInt(row, "DONOTCRUSH")
                    };
                }

                drug.Name = Utils.ToZ(row, "dname");
                drug.Supplier = Utils.ToZ(row, "supplier");
                drug.Type = Utils.ToZ(row, "dType");
                drug.Colour = Utils.ToZ(row, "colour");
                drug.Shape = Utils.ToZ(row, "shape");
                drug.Marking = Utils.ToZ(row, "marking");

                // The description is built only when missing, so a description edited later
                // survives updates. For Shape round, an empty Colour and Marking A it gives "round
                // A", with two spaces, since Trim removes only the ends.
                if (isNew || string.IsNullOrWhiteSpace(drug.Description))
                    drug.Description = string.Format("{0} {1} {2}", drug.Shape, drug.Colour, drug.Marking).Trim();

                // IsNullOrEmpty, unlike the whitespace check above, keeps a generic code that is
                // only spaces.
                if (isNew || string.IsNullOrEmpty(drug.GenericCode))
                    drug.GenericCode = Utils.ToZ(row, "GENERICCODE");

                drug.Genname = Utils.ToZ(row, "genname");
                drug.Presentation = Utils.ToZ(row, "PRESENTATION");
                drug.Direction = Utils.ToZ(row, "direction");
                drug.Mims_filename = Utils.ToZ(row, "mims_filename");
                drug.AltBrands = Utils.ToZ(row, "altbrands");
                drug.Austr = Utils.ToAustr(row, "austr");
                drug.DrugPhotoName = Utils.ToZ(row, "drugphotoname");
                drug.Warning = Utils.ToZ(row, "WARNING");
                drug.APNCode = Utils.ToZ(row, "APNCODE");
                drug.TradeName = Utils.ToZ(row, "TRADENAME");
                drug.Formulation = Utils.ToZ(row, "FORMULATION");
                drug.Strength = Utils.ToZ(row, "STRENGTH");
                drug.Schedule = Utils.ToZ(row, "SCHEDULE");
                drug.Cytotoxic = Utils.ToSmallInt(row, "CYTOTOXIC");
                drug.GenericSubstituteFlag = Utils.ToZ(row, "GENSUBFLAG");
                drug.PackSize = Utils.ToI(row, "pack_size");
                drug.Status = Utils.ToZ(row, "status");

                // A null image leaves the stored image in place instead of clearing it.
                if (!row.IsNull("image"))
                    drug.Image = (byte[])row["image"];

                popup.Label = drug.Name;

                drug.SmartSave();
            }

            // The result is always true; failures surface only as exceptions.
            return true;
        }
    }
}
