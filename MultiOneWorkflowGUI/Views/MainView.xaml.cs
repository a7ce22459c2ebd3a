/*
 * Main window code-behind: it titles the window from assembly information and hooks its closing
 * event so that an assigned view model gets its Exit call.
 */
using System.ComponentModel;
using System.Windows;

namespace MultiOneWorkflowGUI.Views
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : BaseView
    {
        private MainViewModel m_ViewModel;

        public MainView()
        {
            InitializeComponent();
            Title = Utility.AssemblyInfo.GetApplicationTitle();
            Closing += MainView_Closing;
        }

        internal MainViewModel ViewModel
        {
            get { return m_ViewModel; }
            set { m_ViewModel = value; }
        }

        private void MainView_Closing(object sender, CancelEventArgs cancelEventArgs)
        {
            // The constructor never sets the view model, so a window closed before one is assigned
            // simply skips Exit.
            if (ViewModel == null)
                return;

            ViewModel.Exit();
        }
    }
}
