/*
 * Adds one static NLog logger shared by every instance of this form.
 */
using NLog;

namespace NorviDor.CYNETOR.Forms
{
    public partial class fmPatient : Syncfusion.Windows.Forms.MetroForm
    {
        /// <summary>
        /// Uses the fixed name MainProgram rather than this class's name.
        /// </summary>
        private static Logger logger = LogManager.GetLogger("MainProgram");
    }
}
