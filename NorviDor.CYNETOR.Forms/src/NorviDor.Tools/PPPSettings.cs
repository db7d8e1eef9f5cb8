using NorviDor.Models;

namespace NorviDor.Tools
{
    public class PPPSettings
    {
        /// <summary>
        /// Filled by the host program from its settings.
        /// </summary>
        public static class UserSettings
        {
            public static bool ForDoseAid { get; set; }
            public static User CurrentUser { get; set; }
            public static DoseAidConfigurations DoseAidConfigurations { get; set; }
        }
    }
}
