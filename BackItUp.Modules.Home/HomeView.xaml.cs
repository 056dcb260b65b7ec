using System.ComponentModel.Composition;
using System.Windows.Controls;
using BackItUp.Infrastructure.Models;

namespace BackItUp.Modules.Home
{
    /// <summary>
    /// The rows of all jobs.
    /// </summary>
    [Export]
    public partial class HomeView : UserControl
    {
        public HomeView()
        {
            InitializeComponent();
            // Binds to the shared controller instance, not to one made for this view.
            DataContext = UIJobController.Instance;
        }
    }
}
