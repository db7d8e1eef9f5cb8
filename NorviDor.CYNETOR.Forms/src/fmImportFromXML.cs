/*
 * Drives three manual imports into the local drug database from one dialog: a drug XML update, a
 * zip of drug photos, and a medicine text file. The XML path loads the file into the shared
 * DataSet, optionally writes the "drug" table through Import, then writes the "drugapn" table
 * through ImportDrugAPN, and finally closes the form and deletes the source files. The photo path
 * indexes the zip entries by Austr and stores each matching image on its drug record, previewing
 * it in the picture box. The medicine-file path hands the chosen file to ImportMedicineFile and
 * reports only success or an exception.
 */
using Common;
using Ionic.Zip;
using NLog;
using PermissionControl;
using NorviDor.DatabaseModels;
using NorviDor.Forms;
using NorviDor.Models;
using NorviDor.Objs;
using NorviDor.Services;
using NorviDor.Tools;
using Syncfusion.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NorviDor.CYNETOR.Forms
{
    public class fmImportFromXML : MetroForm
    {
        /// <summary>
        /// Clears both labels first so nothing designer-set shows, then fills lbInfo with the
        /// newest authorised drug date when one exists; permission rules are applied before the
        /// role ACL.
        /// </summary>
        public fmImportFromXML()
        {
            this.InitializeComponent();

            lbDrugName.Text = "";
            lbInfo.Text = "";

            Drug model = Drug.FindLatestAuthorisedMedicine();

            // A missing drug or a null AuthorisedDateTime leaves lbInfo empty; otherwise the date
            // is shown as day/month/four-digit year.
            if (model != null && model.AuthorisedDateTime != null)
            {
                lbInfo.Text = string.Format("Last update: {0}", model.AuthorisedDateTime.Value.ToString("dd/MM/yyyy"));
            }

            Permission permission = new Permission(this, PPPSettings.UserSettings.ForDoseAid);

            permission.ApplyPermissions(this);

            RoleACLService.ApplyACL(this, PPPSettings.UserSettings.CurrentUser.Role);
        }

        /// <summary>
        /// Shared across all instances and logs under the "MainProgram" name.
        /// </summary>
        private static NLog.Logger logger = NLog.LogManager.GetLogger("MainProgram");

        /// <summary>
        /// Filled by reference from the XML text in bnLoad_Click and read again by _Import, so it
        /// holds whatever the last successful parse produced.
        /// </summary>
        private System.Data.DataSet set = new DataSet();
        /// <summary>
        /// Only UpdateUI reads this field; the import methods create their own local popup under
        /// the same name, which shadows it.
        /// </summary>
        private NorviDor.Forms.fmPopup fmSplash;

        /// <summary>
        /// Matches UpdateUI's parameters.
        /// </summary>
        public delegate void UpdateUIDelegate(bool IsDataLoaded, bool IsImported);

        private void bnLoad_Click(object sender, EventArgs e)
        {
            // Builds a path such as "<LocalApplicationData>\<CompanyName>\download" from the
            // running application's company name.
            var downloadPath = string.Format("{0}\\{1}\\download", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.CompanyName);

            openFileDialog1.Filter = "XML files|*.xml";

            // The folder is created up front so the dialog opens in a directory that exists.
            if (!Directory.Exists(downloadPath))
            {
                Directory.CreateDirectory(downloadPath);
            }

            openFileDialog1.InitialDirectory = downloadPath;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = openFileDialog1.FileName;

                // The button and the close box stay off for the rest of the import, because every
                // path below ends by disposing the form.
                btnImportMonthlyDrugUpdate.Enabled = false;

                //-- disable close button
                this.ControlBox = false;

                // A null or empty result aborts before any parsing, with the form disposed and the
                // file left on disk.
                string data = IOObj.GetFileData(path);

                if (string.IsNullOrEmpty(data))
                {
                    MessageBox.Show("Can not read data from xml file", "Error");
                    this.Dispose();
                    return;
                }

                //-- check data
                if (!Utils.ConvertToDataSet(data, ref set))
                {
                    MessageBox.Show("Incorrect xml format for drug data", "Error");
                    this.Dispose();
                    return;
                }

                var now = DateTime.Now;

                // The event is logged before anything is written, so an import that later fails
                // still leaves a record of the attempted file.
                EventUtils.Add(string.Format("Importing drugs ({0})", openFileDialog1.FileName), Consts.CATEGORY_SYSTEM, Consts.ACT_IMPORT_DRUG, PPPSettings.UserSettings.CurrentUser);

                // With "Only update DRUG APN" ticked the drug table is skipped entirely and only
                // barcodes are imported; the APN step below runs unless the drug import failed,
                // which keeps the files and closes the form as the format checks above do.
                if (!pOnlyUpdateDrugAPN.Checked)
                {
                    // The "whole drug file" checkbox decides whether drugs already in the database
                    // are overwritten or only new codes are added.
                    if (!Import(set, pUpdateWholeDrugFiles.Checked))
                    {
                        this.Dispose();
                        return;
                    }
                }

                // Safe to call even when the XML has no "drugapn" table, since ImportDrugAPN
                // returns at once in that case.
                ImportDrugAPN(set);

                MessageBox.Show("Import complete!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // File deletion is reached only after the success message; every failure path
                // returns earlier, so the source stays available.
                this.Dispose();

                try
                {
                    // Any error deleting either file is swallowed, because the import itself has
                    // already been reported complete.
                    File.Delete(path);

                    // The matching zip is assumed to sit beside the xml under the same name, e.g.
                    // "update.xml" gives "update.zip".
                    path = Path.ChangeExtension(path, ".zip");

                    if (File.Exists(path))
                        File.Delete(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes code/APN pairs from the "drugapn" table, skipping codes that have no drug record.
        /// Unlike Import, a failing row is only logged and the loop moves to the next row.
        /// </summary>
        private void ImportDrugAPN(DataSet set)
        {
            if (!set.Tables.Contains("drugapn")) return;

            var fmSplash = new NorviDor.Forms.fmPopup("Import Drug APN", "Importing...");

            fmSplash.Show();

            try
            {
                var table = set.Tables["drugapn"];

                // The progress range is the row count, so a table of 250 rows ends with the bar at
                // 250.
                fmSplash.Max = table.Rows.Count;

                fmSplash.Min = 0;

                foreach (DataRow row in table.Rows)
                {
                    // The bar advances before the row is checked, so skipped and failing rows
                    // still move it.
                    fmSplash.Value += 1;

                    try
                    {
                        var code = Utils.ToZ(row, "DRUGCODE");
                        var apn = Utils.ToZ(row, "DRUGAPN");

                        var drug = Drug.FindByCode2(code);

                        // Runs after the drug import in bnLoad_Click, so codes added in the same
                        // file are already found here.
                        if (drug == null) continue;

                        fmSplash.Label = string.Format("Importing APN for {0}...", drug.Name);

                        // An existing pair is looked up first so the same code and APN are not
                        // stored twice; only a missing pair gets a new record.
                        var model = DrugAPN.FindByCodeAndAPN(code, apn);

                        if (model == null)
                        {
                            model = new DrugAPN()
                            {
                                APN = apn,
                                Code = code
                            };
                            model.SmartSave();
                        }
                        else
                        {
                            model.SmartSave();
                        }
                    }
                    catch (Exception x)
                    {
                        logger.Error(x);
                    }
                }
            }
            finally
            {
                // The popup is disposed even when reading the table throws.
                fmSplash.Dispose();
            }
        }

        /// <summary>
        /// Removes every row of drugapn with no filter, using the connection from
        /// Utils.GetConnection.
        /// </summary>
        private void deleteRecordsInDrugAPNTable()
        {
            var conn = Utils.GetConnection();

            var sqlCmd = conn.CreateCommand();

            sqlCmd.CommandText = "delete from drugapn";

            sqlCmd.ExecuteNonQuery();

            sqlCmd.Dispose();
        }

        /// <summary>
        /// Deletes only drugs whose productcode and formcode are both set; a row with either column
        /// null is kept.
        /// </summary>
        private void deleteMIMSDrugs()
        {
            var conn = Utils.GetConnection();

            var sqlCmd = conn.CreateCommand();

            sqlCmd.CommandText = "delete from drug where productcode is not null and formcode is not null";

            sqlCmd.ExecuteNonQuery();

            sqlCmd.Dispose();
        }

        /// <summary>
        /// Walks every row of the "drug" table. A code that is not yet in the database creates a
        /// new drug with a fresh id; an existing code is refreshed only when isUpdateExisting is
        /// true, otherwise it is left untouched. Any exception stops the whole loop, is shown to
        /// the user, and the return value is false.
        /// </summary>
        private bool Import(DataSet drugDataSet, bool isUpdateExisting)
        {
            // Stays true unless the catch below runs.
            var result = true;

            var fmSplash = new NorviDor.Forms.fmPopup("Import New Drugs", "Importing...");

            fmSplash.Show();

            try
            {
                // A dataset without a "drug" table makes this line throw a NullReferenceException,
                // which the catch turns into an error message and a false result.
                fmSplash.Max = drugDataSet.Tables["drug"].Rows.Count;
                fmSplash.Min = 0;
                fmSplash.Value = 0;

                var max = drugDataSet.Tables["drug"].Rows.Count;

                foreach (System.Data.DataRow row in drugDataSet.Tables["drug"].Rows)
                {
                    fmSplash.Value += 1;

                    // Value is incremented first, so the third of 120 rows reads "Checking 3/120 -
                    // <name>".
                    lbDrugName.Text = string.Format("Checking {0}/{1} - {2}", fmSplash.Value, max, row["dname"].ToString());

                    // Lookup is by the code text; a DBNull code becomes an empty string.
                    var drug = Drug.FindByCode2(row["code"].ToString());

                    if (drug == null)
                    {
                        logger.Trace("new drug {0}", row["dname"].ToString());

                        fmSplash.Label = string.Format("Importing drug {0}...", row["dname"].ToString());

                        drug = new Drug();

                        drug.Code = row["code"].ToString();

                        drug.Name = row["dname"].ToString();

                        drug.Supplier = row["supplier"].ToString();

                        drug.Type = row["dType"].ToString();
                        drug.Colour = row["colour"].ToString();
                        drug.Shape = row["shape"].ToString();
                        drug.Marking = row["marking"].ToString();
                        // Joins shape, colour and marking with single spaces and trims the ends:
                        // "round", "white", "" gives "round white", while an empty middle value
                        // leaves a double space inside.
                        drug.Description = string.Format("{0} {1} {2}", drug.Shape, drug.Colour, drug.Marking).Trim();

                        drug.Genname = row["genname"].ToString();
                        drug.Presentation = row["presentation"].ToString();
                        drug.Direction = row["direction"].ToString();
                        drug.Mims_filename = row["mims_filename"].ToString();
                        drug.Productcode = Utils.ToI(row, "productcode");
                        drug.Mancode = Utils.ToI(row, "mancode");
                        drug.Formcode = Utils.ToI(row, "formcode");
                        drug.Packcode = Utils.ToI(row, "packcode");
                        drug.Itemcode = Utils.ToI(row, "itemcode");
                        drug.Acsort = Utils.ToI(row, "acsort");

                        drug.AltBrands = Utils.ToZ(row, "altbrands");
                        drug.Austr = Utils.ToAustr(row, "austr");
                        drug.DrugPhotoName = Utils.ToZ(row, "drugphotoname");
                        drug.Warning = Utils.ToZ(row, "WARNING");
                        drug.Presentation = Utils.ToZ(row, "PRESENTATION");
                        drug.DoNotCrush = Utils.ToSmallInt(row, "DONOTCRUSH");

                        drug.APNCode = Utils.ToZ(row, "APNCODE");
                        drug.TradeName = Utils.ToZ(row, "TRADENAME");
                        drug.Formulation = Utils.ToZ(row, "FORMULATION");
                        drug.Strength = Utils.ToZ(row, "STRENGTH");
                        drug.GenericCode = Utils.ToZ(row, "GENERICCODE");
                        drug.Schedule = Utils.ToZ(row, "SCHEDULE");
                        drug.Cytotoxic = Utils.ToSmallInt(row, "CYTOTOXIC");
                        drug.GenericSubstituteFlag = Utils.ToZ(row, "GENSUBFLAG");
                        drug.PackSize = Utils.ToI(row, "pack_size");

                        // The image is copied only when the column holds a value, and the value
                        // must be a byte array or the cast throws and stops the whole import.
                        if (row["image"] != System.DBNull.Value)
                            drug.Image = (byte[])row["image"];

                        drug.Status = row["status"].ToString();

                        // The id is taken from KeyKeeper before CreateAndFlush so the new record
                        // is inserted with it.
                        drug.Id = KeyKeeper.GetNextID(Consts.KEY_DRUG);

                        drug.CreateAndFlush();

                        fmSplash.Label = drug.Name;

                        // Clearing the image and the reference after saving drops this loop's hold
                        // on the photo bytes before the next row.
                        drug.Image = null;
                        drug = null;
                    }
                    else if (isUpdateExisting)
                    {
                        logger.Trace("update drug {0}", row["dname"].ToString());

                        fmSplash.Label = string.Format("Update drug {0}...", row["dname"].ToString());

                        drug.Name = row["dname"].ToString();

                        drug.Supplier = row["supplier"].ToString();

                        drug.Type = row["dType"].ToString();

                        drug.Colour = row["colour"].ToString();

                        drug.Shape = row["shape"].ToString();

                        drug.Marking = row["marking"].ToString();

                        // An existing description is kept; only a blank one is rebuilt from the
                        // freshly copied shape, colour and marking.
                        if (string.IsNullOrWhiteSpace(drug.Description)) //-- not be overwirtten here since Nov 2012
                            drug.Description = string.Format("{0} {1} {2}", drug.Shape, drug.Colour, drug.Marking).Trim();

                        drug.Genname = row["genname"].ToString();

                        drug.AltBrands = Utils.ToZ(row, "altbrands");

                        drug.Presentation = Utils.ToZ(row, "PRESENTATION");
                        drug.Warning = Utils.ToZ(row, "WARNING");

                        drug.Direction = row["direction"].ToString();

                        drug.Mims_filename = row["mims_filename"].ToString();

                        drug.Austr = Utils.ToAustr(row, "austr");

                        drug.DrugPhotoName = Utils.ToZ(row, "drugphotoname");

                        drug.APNCode = Utils.ToZ(row, "APNCODE");
                        drug.TradeName = Utils.ToZ(row, "TRADENAME");
                        drug.Formulation = Utils.ToZ(row, "FORMULATION");
                        drug.Strength = Utils.ToZ(row, "STRENGTH");

                        // A generic code already on the drug wins over the file's value; the file
                        // fills it only when empty.
                        if (string.IsNullOrEmpty(drug.GenericCode))
                            drug.GenericCode = Utils.ToZ(row, "GENERICCODE");

                        drug.Schedule = Utils.ToZ(row, "SCHEDULE");
                        drug.Cytotoxic = Utils.ToSmallInt(row, "CYTOTOXIC");
                        drug.GenericSubstituteFlag = Utils.ToZ(row, "GENSUBFLAG");
                        drug.PackSize = Utils.ToI(row, "pack_size");

                        // A DBNull image in the file leaves the stored image unchanged rather than
                        // clearing it.
                        if (row["image"] != System.DBNull.Value)
                        {
                            drug.Image = (byte[])row["image"];
                        }

                        drug.Status = row["status"].ToString();

                        drug.SmartSave();

                        drug.Image = null;
                    }

                    // Lets the label and popup repaint between rows, and lets other queued window
                    // messages run during the loop.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including one from a single row, ends the loop here, so rows
                // after it are not processed.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }

            fmSplash.Dispose();

            return result;
        }

        /// <summary>
        /// Passes the shared dataset to DrugObj.Import with false and this popup, then disposes the
        /// popup and turns the monthly-update button back on.
        /// </summary>
        private void _Import()
        {
            var fmSplash = new NorviDor.Forms.fmPopup("Import New Drugs", "Importing...");

            DrugObj.Import(set, false, fmSplash);

            fmSplash.Dispose();

            btnImportMonthlyDrugUpdate.Enabled = true;
        }

        /// <summary>
        /// Callback for the UpdateUIDelegate signature. It does nothing until loading has finished,
        /// then closes the popup and the form with a success or failure message chosen by IsImported.
        /// </summary>
        private void UpdateUI(bool IsDataLoaded, bool IsImported)
        {
            if (IsDataLoaded == true)	//checks that the inital loading from the database has taken place
            {
                if (fmSplash != null)
                    fmSplash.Close();

                if (IsImported)
                {
                    MessageBox.Show("Succeed to import drug data", "Info");
                    this.Close();
                }
                else
                {
                    MessageBox.Show("Failed to import drug data to database", "Error");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Each handler sets its own filter before showing the shared dialog, so a filter left by
        /// another button does not carry over.
        /// </summary>
        private void bImportPhoto_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Filter = "ZIP files|*.zip";

            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.loadDrugPhotos(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Builds an Austr-to-file index from the zip entries, then walks every drug and stores the
        /// image whose Austr matches. Errors on one drug are logged and the next drug is tried.
        /// </summary>
        private void loadDrugPhotos(string zipfilename)
        {
            var mystream = new MemoryStream();

            Image img = null;

            var drugs = Drug.FindAllDrugs();

            logger.Trace("{0} drugs found", drugs.Length);

            var imagesByAustr = new Dictionary<string, DrugImageFile>();

            using (ZipFile zip1 = ZipFile.Read(zipfilename))
            {
                foreach (ZipEntry entry in zip1.Entries)
                {
                    var imageFile = new DrugImageFile(entry.FileName);

                    // When two entries yield the same Austr, the first one in zip order is kept
                    // and later ones are ignored.
                    if (!imagesByAustr.ContainsKey(imageFile.Austr))
                        imagesByAustr.Add(imageFile.Austr, imageFile);
                }

                foreach (DrugData drug in drugs)
                {
                    try
                    {
                        // Drugs with no matching entry are skipped; a null Austr makes ContainsKey
                        // throw, which the catch logs before moving on.
                        if (!imagesByAustr.ContainsKey(drug.Austr)) continue;

                        var imageFile = imagesByAustr[drug.Austr];

                        // The entry is fetched from the zip by the file name stored in the index.
                        var entry = zip1[imageFile.Filename];

                        // One stream is reused for every photo; it is emptied before each
                        // extraction, so a row that failed leaves no bytes behind.
                        mystream.SetLength(0);
                        entry.Extract(mystream);

                        img = Image.FromStream(mystream);

                        // The new image is shown before the old one is disposed, so the picture
                        // box never holds a disposed image.
                        var previous = pictureBox1.Image;
                        pictureBox1.Image = img;
                        if (previous != null)
                            previous.Dispose();
                        pictureBox1.Refresh();
                        lbDrugName.Text = drug.Name;

                        // FindAllDrugs yields DrugData items, so the savable record is looked up
                        // again by code; a code with no record is previewed but not saved.
                        var storedDrug = Drug.FindByCode2(drug.Code);

                        if (storedDrug == null) continue;

                        storedDrug.DrugPhotoName = imageFile.Filename;
                        // ToArray copies the whole stream, which holds only this entry because it
                        // was emptied before extraction.
                        storedDrug.Image = mystream.ToArray();
                        storedDrug.HasPMPImg = 1;
                        storedDrug.SmartSave();

                        // Repaints the preview and name label after each saved photo.
                        Application.DoEvents();
                    }
                    catch (Exception x)
                    {
                        logger.Error(x);
                    }
                }
            }

            // Each earlier image was disposed when the next replaced it in the picture box; the
            // last one is disposed here.
            if (img != null)
                img.Dispose();

            mystream.Dispose();

            // The preview and label are reset so no photo stays on screen after the run.
            drugs = null;
            pictureBox1.Image = null;
            pictureBox1.Refresh();
            lbDrugName.Text = "";

            // Logged once after the loop, whether or not any photo was saved.
            EventUtils.Add(string.Format("Importing drug photos ({0})", zipfilename), Consts.CATEGORY_SYSTEM, Consts.ACT_IMPORT_DRUG, PPPSettings.UserSettings.CurrentUser);

            MessageBox.Show("Drug photos uploaded!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Imports a text or CSV medicine file with the DoseAid configuration and connection; a
        /// false result shows no message, and an exception shows its text.
        /// </summary>
        private void btnImportMedicineFile_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "TXT|*.txt|CSV|*.csv|All files|*.*";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                var path = openFileDialog1.FileName;

                try
                {
                    Cursor = Cursors.WaitCursor;

                    Application.DoEvents();

                    var importer = new ImportMedicineFile(PPPSettings.UserSettings.DoseAidConfigurations, path);

                    var result = importer.ImportDirect(Utils.GetConnection(), path, lbInfo, PPPSettings.UserSettings.ForDoseAid);
                    // Clears lbInfo after the import, which also removes the last-update text set
                    // in the constructor.
                    lbInfo.Text = "";

                    if (result)
                    {
                        MessageBox.Show("Medicine file has been imported successfully!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception x)
                {
                    Cursor = Cursors.Default;
                    MessageBox.Show(x.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The wait cursor is restored on every path, successful or not.
                    Cursor = Cursors.Default;
                }
            }
        }

        #region - UI -

        /// <summary>
        /// The designer component container is disposed only on an explicit dispose, before the
        /// base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three group boxes and wires the monthly update, photo and medicine buttons to
        /// bnLoad_Click, bImportPhoto_Click and btnImportMedicineFile_Click. The whole-file
        /// checkbox starts ticked, so existing drugs are updated by default.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmImportFromXML));
            this.pOnlyUpdateDrugAPN = new System.Windows.Forms.CheckBox();
            this.pUpdateWholeDrugFiles = new System.Windows.Forms.CheckBox();
            this.lbDrugName = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnImportMonthlyDrugUpdate = new Syncfusion.Windows.Forms.ButtonAdv();
            this.buttonAdv1 = new Syncfusion.Windows.Forms.ButtonAdv();
            this.btnImportMedicineFile = new Syncfusion.Windows.Forms.ButtonAdv();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gDoseAidMedicineFile = new System.Windows.Forms.GroupBox();
            this.lbInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gDoseAidMedicineFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // pOnlyUpdateDrugAPN
            // 
            this.pOnlyUpdateDrugAPN.AutoSize = true;
            this.pOnlyUpdateDrugAPN.BackColor = System.Drawing.Color.Transparent;
            this.pOnlyUpdateDrugAPN.Location = new System.Drawing.Point(17, 91);
            this.pOnlyUpdateDrugAPN.Name = "pOnlyUpdateDrugAPN";
            this.pOnlyUpdateDrugAPN.Size = new System.Drawing.Size(156, 19);
            this.pOnlyUpdateDrugAPN.TabIndex = 10;
            this.pOnlyUpdateDrugAPN.Text = "Only update DRUG APN";
            this.pOnlyUpdateDrugAPN.UseVisualStyleBackColor = false;
            // 
            // pUpdateWholeDrugFiles
            // 
            this.pUpdateWholeDrugFiles.BackColor = System.Drawing.Color.Transparent;
            this.pUpdateWholeDrugFiles.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.pUpdateWholeDrugFiles.Checked = true;
            this.pUpdateWholeDrugFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.pUpdateWholeDrugFiles.Location = new System.Drawing.Point(9, 152);
            this.pUpdateWholeDrugFiles.Name = "pUpdateWholeDrugFiles";
            this.pUpdateWholeDrugFiles.Size = new System.Drawing.Size(250, 67);
            this.pUpdateWholeDrugFiles.TabIndex = 9;
            this.pUpdateWholeDrugFiles.Text = "Tick here if you want the whole drug file updated.  If you just want the new drug" +
    "s, leave it unticked.  In both cases, the program will still scan through all d" +
    "rugs.";
            this.pUpdateWholeDrugFiles.UseVisualStyleBackColor = false;
            // 
            // lbDrugName
            // 
            this.lbDrugName.AutoSize = true;
            this.lbDrugName.BackColor = System.Drawing.Color.Transparent;
            this.lbDrugName.Location = new System.Drawing.Point(6, 134);
            this.lbDrugName.Name = "lbDrugName";
            this.lbDrugName.Size = new System.Drawing.Size(14, 15);
            this.lbDrugName.TabIndex = 8;
            this.lbDrugName.Text = "?";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(168, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(85, 65);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(6, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(253, 62);
            this.label1.TabIndex = 4;
            this.label1.Text = "Import the drug file received from BelbeVex to update your drug database. This " +
    "process is usually automatically handled by Updater.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "XML|*.xml";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "XML|*.xml";
            // 
            // btnImportMonthlyDrugUpdate
            // 
            this.btnImportMonthlyDrugUpdate.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Metro;
            this.btnImportMonthlyDrugUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.btnImportMonthlyDrugUpdate.BeforeTouchSize = new System.Drawing.Size(145, 52);
            this.btnImportMonthlyDrugUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportMonthlyDrugUpdate.ForeColor = System.Drawing.Color.White;
            this.btnImportMonthlyDrugUpdate.IsBackStageButton = false;
            this.btnImportMonthlyDrugUpdate.Location = new System.Drawing.Point(9, 79);
            this.btnImportMonthlyDrugUpdate.Name = "btnImportMonthlyDrugUpdate";
            this.btnImportMonthlyDrugUpdate.Size = new System.Drawing.Size(145, 52);
            this.btnImportMonthlyDrugUpdate.TabIndex = 11;
            this.btnImportMonthlyDrugUpdate.Text = "Import Monthly Drug Update";
            this.btnImportMonthlyDrugUpdate.Click += new System.EventHandler(this.bnLoad_Click);
            // 
            // buttonAdv1
            // 
            this.buttonAdv1.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Metro;
            this.buttonAdv1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.buttonAdv1.BeforeTouchSize = new System.Drawing.Size(145, 52);
            this.buttonAdv1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdv1.ForeColor = System.Drawing.Color.White;
            this.buttonAdv1.IsBackStageButton = false;
            this.buttonAdv1.Location = new System.Drawing.Point(17, 27);
            this.buttonAdv1.Name = "buttonAdv1";
            this.buttonAdv1.Size = new System.Drawing.Size(145, 52);
            this.buttonAdv1.TabIndex = 12;
            this.buttonAdv1.Text = "Import drug photos";
            this.buttonAdv1.Click += new System.EventHandler(this.bImportPhoto_Click);
            // 
            // btnImportMedicineFile
            // 
            this.btnImportMedicineFile.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Metro;
            this.btnImportMedicineFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.btnImportMedicineFile.BeforeTouchSize = new System.Drawing.Size(145, 52);
            this.btnImportMedicineFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportMedicineFile.ForeColor = System.Drawing.Color.White;
            this.btnImportMedicineFile.IsBackStageButton = false;
            this.btnImportMedicineFile.Location = new System.Drawing.Point(62, 20);
            this.btnImportMedicineFile.Name = "btnImportMedicineFile";
            this.btnImportMedicineFile.Size = new System.Drawing.Size(145, 52);
            this.btnImportMedicineFile.TabIndex = 13;
            this.btnImportMedicineFile.Text = "Import Medicine File";
            this.btnImportMedicineFile.Click += new System.EventHandler(this.btnImportMedicineFile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lbDrugName);
            this.groupBox1.Controls.Add(this.btnImportMonthlyDrugUpdate);
            this.groupBox1.Controls.Add(this.pUpdateWholeDrugFiles);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(329, 237);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Monthly Drug Update";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Controls.Add(this.buttonAdv1);
            this.groupBox2.Controls.Add(this.pOnlyUpdateDrugAPN);
            this.groupBox2.Location = new System.Drawing.Point(347, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(273, 133);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Drug Photos Update";
            // 
            // gDoseAidMedicineFile
            // 
            this.gDoseAidMedicineFile.Controls.Add(this.lbInfo);
            this.gDoseAidMedicineFile.Controls.Add(this.btnImportMedicineFile);
            this.gDoseAidMedicineFile.Location = new System.Drawing.Point(347, 151);
            this.gDoseAidMedicineFile.Name = "gDoseAidMedicineFile";
            this.gDoseAidMedicineFile.Size = new System.Drawing.Size(273, 100);
            this.gDoseAidMedicineFile.TabIndex = 16;
            this.gDoseAidMedicineFile.TabStop = false;
            this.gDoseAidMedicineFile.Text = "DoseAid Medicine File";
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.Location = new System.Drawing.Point(8, 79);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(37, 15);
            this.lbInfo.TabIndex = 14;
            this.lbInfo.Text = "lbInfo";
            // 
            // fmImportFromXML
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderColor = System.Drawing.Color.Salmon;
            this.BorderThickness = 4;
            this.CaptionBarColor = System.Drawing.Color.Salmon;
            this.CaptionButtonColor = System.Drawing.Color.White;
            this.CaptionFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.CaptionForeColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(629, 263);
            this.Controls.Add(this.gDoseAidMedicineFile);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.DropShadow = true;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmImportFromXML";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import drug data & photos";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gDoseAidMedicineFile.ResumeLayout(false);
            this.gDoseAidMedicineFile.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbDrugName;
        /// <summary>
        /// Read by bnLoad_Click as the isUpdateExisting argument to Import.
        /// </summary>
        private System.Windows.Forms.CheckBox pUpdateWholeDrugFiles;
        /// <summary>
        /// Sits in the photo group box but is read only by bnLoad_Click, where ticking it skips the
        /// drug table.
        /// </summary>
        private System.Windows.Forms.CheckBox pOnlyUpdateDrugAPN;
        private ButtonAdv btnImportMonthlyDrugUpdate;
        private ButtonAdv buttonAdv1;
        private ButtonAdv btnImportMedicineFile;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox gDoseAidMedicineFile;
        private System.Windows.Forms.Label lbInfo;

        #endregion
    }
}
