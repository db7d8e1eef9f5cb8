/*
 * Drives the import dialog fmImportFromXML end to end against the MySQL database named by the
 * "NorviDor" connection string. Before each test the drug, drugapn, keykeeper, eventlog and
 * roleacl tables are emptied, a new temp folder is made, and the static user settings are filled
 * as the host program fills them. Each test opens the form and presses buttons through Click,
 * which answers the open-file dialog and collects the texts of the message boxes. Results are read
 * back with Sql and Scalar over the single shared connection. The connection, the static settings
 * and the tables are shared, so the assembly attribute turns off parallel test runs.
 */
using Ionic.Zip;
using NorviDor.CYNETOR.Forms;
using NorviDor.Models;
using NorviDor.Services;
using NorviDor.Tools;
using Syncfusion.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so the constructor and Dispose wrap every test.
    /// </summary>
    public class ImportDialogTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ImportDialogTests()
        {
            Directory.CreateDirectory(folder);
            // Emptying keykeeper makes the first GetNextID for a key return 1, which is the id the
            // monthly-update test expects for B2.
            Sql("delete from drug; delete from drugapn; delete from keykeeper; delete from eventlog; delete from roleacl");

            // The user name is what the eventlog check expects, and Clerk is the role that the
            // roleacl rows are keyed on.
            PPPSettings.UserSettings.CurrentUser = new User() { UserName = "anna", Role = "Clerk" };
            PPPSettings.UserSettings.ForDoseAid = true;
            // A comma delimiter matches the medicine files written below.
            PPPSettings.UserSettings.DoseAidConfigurations = new DoseAidConfigurations() { Delimiter = "," };
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void The_dialog_opens_with_last_update_DoseAid_group_and_role_ACL()
        {
            // The label assertion expects the later of the two authorisation dates, written day
            // first.
            Sql("insert into drug (id, code, name, authoriseddatetime) values (1, 'A1', 'Old', '2026-01-02'), (2, 'B2', 'New', '2026-11-05')");
            // Values go in column order: role, form, control. Clerk's buttonAdv1 is disabled,
            // noSuchButton is not on the form and is passed over, and the Boss row does not touch
            // Clerk.
            Sql("insert into roleacl values ('Clerk', 'fmImportFromXML', 'buttonAdv1'), ('Clerk', 'fmImportFromXML', 'noSuchButton'), ('Boss', 'fmImportFromXML', 'btnImportMonthlyDrugUpdate')");

            using (var form = Open())
            {
                Assert.Equal("Last update: 05/11/2026", Find(form, "lbInfo").Text);
                Assert.True(Find(form, "gDoseAidMedicineFile").Visible);
                Assert.False(Find(form, "buttonAdv1").Enabled);
                Assert.True(Find(form, "btnImportMonthlyDrugUpdate").Enabled);
            }

            // The second opening has no drugs, so the label is empty. With ForDoseAid false, the
            // group whose name holds "DoseAid" is hidden.
            Sql("delete from drug");
            PPPSettings.UserSettings.ForDoseAid = false;

            using (var form = Open())
            {
                Assert.Equal("", Find(form, "lbInfo").Text);
                Assert.False(Find(form, "gDoseAidMedicineFile").Visible);
            }
        }

        [Fact]
        public void Monthly_update_adds_new_drugs_and_APNs_of_known_codes_then_deletes_its_files()
        {
            Sql("insert into drug (id, code, name, description) values (7, 'A1', 'Old name', 'kept')");
            var xml = WriteDrugFile(Path.Combine(folder, "update.xml"));
            // An empty zip with the same name beside the xml, expected to be deleted along with
            // the xml.
            File.WriteAllText(Path.Combine(folder, "update.zip"), "");

            // Unticking this box keeps the known A1 as it is, while the unknown B2 is still added.
            var messages = Click(Open(), "btnImportMonthlyDrugUpdate", xml, form => ((CheckBox)Find(form, "pUpdateWholeDrugFiles")).Checked = false);

            Assert.Equal(new[] { "Import complete!" }, messages);
            Assert.Equal("Old name", Scalar("select name from drug where code = 'A1'"));
            // The expected text is the id 1 from the fresh keykeeper, then the name, then a
            // description built from the shape, colour and marking values in the file, then the
            // AUST R digits: "AUST R 1234" gives 1234.
            Assert.Equal("1 Panadol round white AB 1234", Scalar("select concat(id, ' ', name, ' ', description, ' ', austr) from drug where code = 'B2'"));
            // The file's APN row for ZZ has no matching drug and is not stored.
            Assert.Equal("A1 B2", Scalar("select group_concat(code order by code separator ' ') from drugapn"));
            // The event row carries the CurrentUser set in the constructor.
            Assert.Equal("anna", Scalar("select username from eventlog"));
            Assert.False(File.Exists(xml));
            Assert.False(File.Exists(Path.Combine(folder, "update.zip")));
        }

        [Fact]
        public void Monthly_update_refreshes_known_drugs_only_when_ticked_and_skips_drugs_for_APN_only()
        {
            Sql("insert into drug (id, code, name, description) values (7, 'A1', 'Old name', 'kept')");

            // With the default tick state, A1 takes the file's name, while its description stays
            // "kept".
            Click(Open(), "btnImportMonthlyDrugUpdate", WriteDrugFile(Path.Combine(folder, "a.xml")));

            Assert.Equal("Aspirin kept", Scalar("select concat(name, ' ', description) from drug where code = 'A1'"));

            Sql("delete from drug where code = 'B2'; delete from drugapn");

            // With APN-only ticked, the deleted B2 is not added back. Only the APN of the existing
            // A1 is stored.
            Click(Open(), "btnImportMonthlyDrugUpdate", WriteDrugFile(Path.Combine(folder, "b.xml")), form => ((CheckBox)Find(form, "pOnlyUpdateDrugAPN")).Checked = true);

            Assert.Equal("A1", Scalar("select group_concat(code) from drug"));
            Assert.Equal("A1", Scalar("select group_concat(code) from drugapn"));
        }

        [Fact]
        public void Monthly_update_rejects_an_empty_or_foreign_file_and_keeps_a_file_that_fails()
        {
            var empty = Path.Combine(folder, "empty.xml");
            var foreign = Path.Combine(folder, "foreign.xml");
            // Empty text and text that is not XML are expected to give two different messages.
            File.WriteAllText(empty, "");
            File.WriteAllText(foreign, "drug,name");

            Assert.Equal(new[] { "Can not read data from xml file" }, Click(Open(), "btnImportMonthlyDrugUpdate", empty));
            Assert.Equal(new[] { "Incorrect xml format for drug data" }, Click(Open(), "btnImportMonthlyDrugUpdate", foreign));

            // This is readable XML with a schema, but its drug table has only a code column.
            // Writing it over the empty file gives an import that fails without deleting its file.
            var set = new DataSet();
            set.Tables.Add("drug").Columns.Add("code");
            set.Tables["drug"].Rows.Add("C3");
            set.WriteXml(empty, XmlWriteMode.WriteSchema);

            Assert.DoesNotContain("Import complete!", Click(Open(), "btnImportMonthlyDrugUpdate", empty));
            Assert.True(File.Exists(empty));
        }

        [Fact]
        public void Drug_photos_are_stored_for_drugs_with_their_AUST_R()
        {
            // Only A1's AUST R matches the photo name 12345, so B2 must keep a null image.
            Sql("insert into drug (id, code, name, austr) values (1, 'A1', 'Aspirin', '12345'), (2, 'B2', 'Other', '999')");
            var png = Picture();
            // The entry sits in a folder, yet DrugImageFile still takes 12345 from it. The full
            // entry name is what ends up in drugphotoname.
            var zip = WriteZip(Path.Combine(folder, "photos.zip"), "photos/12345.png", png);

            Assert.Equal(new[] { "Drug photos uploaded!" }, Click(Open(), "buttonAdv1", zip));

            Assert.Equal("photos/12345.png 1", Scalar("select concat(drugphotoname, ' ', haspmpimg) from drug where code = 'A1'"));
            Assert.Equal(png, (byte[])Scalar("select image from drug where code = 'A1'"));
            Assert.Equal(DBNull.Value, Scalar("select image from drug where code = 'B2'"));
            // One event row for the whole upload.
            Assert.Equal(1L, Scalar("select count(*) from eventlog"));
        }

        [Fact]
        public void A_zip_entry_that_is_not_a_picture_leaves_the_next_photos_whole()
        {
            Sql("insert into drug (id, code, name, austr) values (1, 'A1', 'One', '111'), (2, 'B2', 'Two', '222'), (3, 'C3', 'Three', '333')");
            var zip = Path.Combine(folder, "photos.zip");

            using (var file = new ZipFile())
            {
                // The first entry is not an image. The two after it must still be stored and
                // flagged.
                file.AddEntry("111.jpg", "not a picture");
                file.AddEntry("222.png", Picture());
                file.AddEntry("333.png", Picture());
                file.Save(zip);
            }

            Click(Open(), "buttonAdv1", zip);

            Assert.Equal("B2,C3", Scalar("select group_concat(code order by code) from drug where haspmpimg = 1"));
        }

        [Fact]
        public void Monthly_update_deletes_the_zip_beside_the_xml_only()
        {
            // The folder names are chosen so that swapping ".xml" for ".zip" across the whole path
            // would give feed.zip.d/update.zip, which is otherZip. Path.ChangeExtension changes
            // only the file's own extension.
            var xml = WriteDrugFile(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "feed.xml.d")).FullName, "update.xml"));
            var besideZip = Path.ChangeExtension(xml, ".zip");
            var otherZip = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "feed.zip.d")).FullName, "update.zip");
            File.WriteAllText(besideZip, "");
            File.WriteAllText(otherZip, "");

            Click(Open(), "btnImportMonthlyDrugUpdate", xml);

            Assert.False(File.Exists(besideZip));
            Assert.True(File.Exists(otherZip));
        }

        [Fact]
        public void Medicine_file_adds_unknown_codes_and_renames_known_ones()
        {
            Sql("insert into drug (id, code, name) values (7, 'A1', 'Old name')");
            var path = Path.Combine(folder, "medicines.txt");
            // The blank line is skipped and " Aspirin 100mg" is trimmed. M1 is new and inserted,
            // while A1 is known and renamed.
            File.WriteAllText(path, "M1,Metformin 500mg\n\nA1, Aspirin 100mg\n");

            Assert.Equal(new[] { "Medicine file has been imported successfully!" }, Click(Open(), "btnImportMedicineFile", path));

            Assert.Equal("A1 Aspirin 100mg,M1 Metformin 500mg", Scalar("select group_concat(code, ' ', name order by code) from drug"));
        }

        [Fact]
        public void Medicine_file_with_a_line_without_name_imports_nothing()
        {
            var path = Path.Combine(folder, "medicines.csv");
            File.WriteAllText(path, "M1,Metformin\n\nM2,\n");

            Assert.Equal(new[] { "Line 3 of the medicine file has no code or name" }, Click(Open(), "btnImportMedicineFile", path));
            Assert.Equal(0L, Scalar("select count(*) from drug"));
            // With forDoseAid false, ImportDirect returns false before reading the file.
            Assert.False(new ImportMedicineFile(PPPSettings.UserSettings.DoseAidConfigurations, path).ImportDirect(Utils.GetConnection(), path, new Label(), false));
        }

        [Fact]
        public void AddDrug_and_Patient_open_as_Metro_windows()
        {
            // MetroForm here is the plain Form subclass of the Syncfusion stub.
            foreach (var form in new MetroForm[] { new fmAddDrug(), new fmPatient() })
            {
                form.Show();
                Assert.True(form.Visible);
                form.Dispose();
            }
        }

        [Fact]
        public void Conversions_give_blank_or_null_for_missing_null_and_blank_columns()
        {
            var table = new DataTable();
            table.Columns.Add("austr");
            table.Columns.Add("productcode");
            table.Columns.Add("packcode");
            // Row values: austr with text around its digits, productcode a single space, packcode
            // null.
            var row = table.Rows.Add("AUST R 12345", " ", DBNull.Value);

            Assert.Equal("12345", Utils.ToAustr(row, "austr"));
            Assert.Equal("", Utils.ToZ(row, "missing"));
            Assert.Equal("", Utils.ToZ(row, "packcode"));
            // The whitespace-only text and the null both come back as null rather than failing
            // int.Parse.
            Assert.Null(Utils.ToI(row, "productcode"));
            Assert.Null(Utils.ToI(row, "packcode"));
            Assert.Null(Utils.ToSmallInt(row, "missing"));

            row["productcode"] = "42";
            Assert.Equal(42, Utils.ToI(row, "productcode"));
            Assert.Equal((short)42, Utils.ToSmallInt(row, "productcode"));
        }

        private static fmImportFromXML Open()
        {
            var form = new fmImportFromXML();

            // Showing the form makes the Visible of its children meaningful, because a child of a
            // hidden form reports false.
            form.Show();

            return form;
        }

        private static Control Find(Form form, string name)
        {
            // Searches at any depth and takes the first match. A name that is not found throws.
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Clicks the button and answers the modal windows that follow: the open-file dialog gets the file, and
        /// each message box is closed and its text returned.
        /// </summary>
        private static List<string> Click(fmImportFromXML form, string button, string file, Action<Form> prepare = null)
        {
            var messages = new List<string>();
            // A Windows Forms timer ticks on the UI thread. It keeps ticking while PerformClick is
            // blocked inside a modal dialog's message loop, which lets it answer that dialog.
            var timer = new Timer() { Interval = 50 };

            timer.Tick += (sender, e) =>
            {
                foreach (var window in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // The message box is found by its type name, and its text is read from a
                    // private field through reflection.
                    if (window.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)window.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window));
                        window.Close();
                    }
                    else if (window.Text == "Open")
                    {
                        // Of the dialog's combo boxes, only an editable one of exactly type
                        // ComboBox takes the file path.
                        window.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        window.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    }
                }
            };

            // Mono's file dialog opens in the folder it remembers from an earlier run, which may be gone.
            var dialog = (FileDialog)typeof(fmImportFromXML).GetField("openFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // Opening the dialog in the file's own folder avoids a remembered folder that no
            // longer exists.
            dialog.InitialDirectory = Path.GetDirectoryName(file);

            // Runs before the click so that checkbox choices are in place when the handler reads
            // them.
            prepare?.Invoke(form);
            timer.Start();
            ((Button)Find(form, button)).PerformClick();
            // PerformClick returns only after the handler and all its dialogs are done, so
            // messages is complete by this point.
            timer.Dispose();
            form.Dispose();

            return messages;
        }

        /// <summary>
        /// Most columns are text. productcode is int and image is byte[], and WriteSchema keeps
        /// those types for the reader.
        /// </summary>
        private static string WriteDrugFile(string path)
        {
            var set = new DataSet();
            var drug = set.Tables.Add("drug");

            foreach (var column in new[] { "code", "dname", "supplier", "dType", "colour", "shape", "marking", "genname", "presentation", "direction", "mims_filename", "status", "austr" })
                drug.Columns.Add(column);

            drug.Columns.Add("productcode", typeof(int));
            drug.Columns.Add("image", typeof(byte[]));
            drug.Rows.Add("A1", "Aspirin", "Bayer", "T", "white", "round", "", "aspirin", "", "", "", "A", "AUST R 1", 10, null);
            // B2 has no productcode but does have image bytes. A1 has a productcode and no image.
            drug.Rows.Add("B2", "Panadol", "GSK", "T", "white", "round", "AB", "paracetamol", "", "", "", "A", "AUST R 1234", null, new byte[] { 1, 2 });

            var apn = set.Tables.Add("drugapn");
            apn.Columns.Add("DRUGCODE");
            apn.Columns.Add("DRUGAPN");
            apn.Rows.Add("A1", "9300001");
            apn.Rows.Add("B2", "9300002");
            // ZZ has no drug row.
            apn.Rows.Add("ZZ", "9300003");

            set.WriteXml(path, XmlWriteMode.WriteSchema);

            return path;
        }

        private static string WriteZip(string path, string entry, byte[] data)
        {
            using (var zip = new ZipFile())
            {
                zip.AddEntry(entry, data);
                zip.Save(path);
            }

            return path;
        }

        private static byte[] Picture()
        {
            // A real 4 by 4 PNG, so the import can decode it as a picture.
            using (var bitmap = new Bitmap(4, 4))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);

                return stream.ToArray();
            }
        }

        private static void Sql(string sql)
        {
            // The command can hold several statements separated by semicolons, as the
            // constructor's delete does.
            using (var cmd = Utils.GetConnection().CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        private static object Scalar(string sql)
        {
            using (var cmd = Utils.GetConnection().CreateCommand())
            {
                cmd.CommandText = sql;

                // Gives the first column of the first row. SQL null comes back as DBNull.Value and
                // count(*) as a long, as the assertions expect.
                return cmd.ExecuteScalar();
            }
        }
    }
}
