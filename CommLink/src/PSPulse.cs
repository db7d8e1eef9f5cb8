/*
 * Plain property bag with no behaviour: a build version, body text, user and pharmacy identifiers,
 * several boolean flags, two counts and two timestamps.
 */
using System;

namespace CommLink
{
    public class PSPulse
    {

        public string BuildVersion { get; set; }
        public string Body { get; set; }
        public string UserName { get; set; }
        public string PharmacyName { get; set; }
        public string PharmacyGuid { get; set; }
        
        public bool PractiCount { get; set; }
        public bool ForDoseAid { get; set; }
        public bool ForBelveNix { get; set; }
        public bool ForPractiCareLogin { get; set; }
        public bool ForPractiCare { get; set; }
        public bool ForMadi { get; set; }
        public bool IsUsingFirebird { get; set; }
        public int FacilityCount { get; set; }
        public int PatientCount { get; set; }

        /// <summary>
        /// Unset DateTime properties hold DateTime.MinValue, unset flags are false and unset counts
        /// are zero.
        /// </summary>
        public DateTime DateLogged { get; set; }
        public bool TurnOnBlister { get; set; }
        public DateTime DateLastOrderSent { get; set; }

    }
}
