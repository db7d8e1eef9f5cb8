/*
 * Shared string constants; KEY_DRUG is the key DrugObj.Import passes to KeyKeeper.GetNextID.
 */
namespace Common
{
    public class Consts
    {
        public const string CATEGORY_SYSTEM = "System";
        public const string ACT_IMPORT_DRUG = "Import Drug";
        public const string KEY_DRUG = "drug";
    }
}
