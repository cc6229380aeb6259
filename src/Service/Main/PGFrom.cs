/*
 * Borderless progress popup: SetNotifyInfo puts the message in the label and the percent in the
 * progress bar.
 */
using System.Windows.Forms;

namespace PTLSystems.Service.Main
{
    public partial class PGFrom : Form
    {
        public PGFrom()
        {
            InitializeComponent();
        }
        public void SetNotifyInfo(int percent, string message)
        {
            pgshow.Text = message;
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum–Maximum, which
            // the designer leaves at the default 0–100, so a percent of 120 fails.
            pgb.Value = percent;
        }
    }
}
