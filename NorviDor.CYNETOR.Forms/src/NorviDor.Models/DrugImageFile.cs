using System.IO;
using System.Linq;

namespace NorviDor.Models
{
    /// <summary>
    /// A photo in the drug photos zip; its name without folder and extension is the drug's AUST R number,
    /// e.g. "photos/12345.jpg" gives "12345".
    /// </summary>
    public class DrugImageFile
    {
        public DrugImageFile(string fileName)
        {
            Filename = fileName;
            Austr = new string(Path.GetFileNameWithoutExtension(fileName).Where(char.IsDigit).ToArray());
        }

        public string Filename { get; set; }
        public string Austr { get; set; }
    }
}
