/*
 * Code, name and Austr of a drug, as filled by Drug.FindAllDrugs.
 */
namespace NorviDor.Models
{
    public class DrugData
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Austr { get; set; }
    }
}
