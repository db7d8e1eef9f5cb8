/*
 * Gives this Metro-styled partial form a static NLog logger.
 */
using NLog;
using Syncfusion.Windows.Forms;

namespace NorviDor.CYNETOR.Forms
{
    public partial class fmAddDrug : MetroForm
    {
		/// <summary>
		/// Every instance shares the logger named "MainProgram".
		/// </summary>
		private static Logger log = LogManager.GetLogger("MainProgram");
    }
}
