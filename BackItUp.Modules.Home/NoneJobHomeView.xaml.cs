using System.ComponentModel.Composition;
using System.Windows.Controls;
using Utilities.Common;

namespace BackItUp.Modules.Home
{
    /// <summary>
    /// The home screen while there are no jobs yet.
    /// </summary>
    [Export]
    public partial class NoneJobHomeView : UserControl
    {
        public NoneJobHomeView()
        {
            InitializeComponent();
            noJobsText.Text = ResourceProvider.LoadString("IDS_NO_JOBS_YET");
        }
    }
}
