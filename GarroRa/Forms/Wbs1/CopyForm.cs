using System.Windows.Forms;

namespace GarroRa.Forms.Wbs1
{
    public partial class CopyForm : Form
    {
    }
}
