using NorviDor.Models;
using NorviDor.Tools;
using System;
using System.Configuration;
using System.Windows.Forms;

namespace NorviDor.CYNETOR.Forms.Example
{
    /// <summary>
    /// Plays the host program's part: fills the user's settings from App.config and opens the import dialog.
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            var settings = ConfigurationManager.AppSettings;

            PPPSettings.UserSettings.CurrentUser = new User() { UserName = settings["UserName"], Role = settings["Role"] };
            PPPSettings.UserSettings.ForDoseAid = bool.Parse(settings["ForDoseAid"]);
            PPPSettings.UserSettings.DoseAidConfigurations = new DoseAidConfigurations() { Delimiter = settings["DoseAidDelimiter"] };

            Application.Run(new fmImportFromXML());
        }
    }
}
