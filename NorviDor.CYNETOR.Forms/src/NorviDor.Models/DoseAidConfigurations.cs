namespace NorviDor.Models
{
    public class DoseAidConfigurations
    {
        /// <summary>
        /// Splits the code from the name on each line of the DoseAid medicine file.
        /// </summary>
        public string Delimiter { get; set; }
    }
}
