using System.Windows.Controls;

namespace CyvaTec
{
    /// <summary>
    /// Interaction logic for LoadingAnimation.xaml
    /// </summary>
    public partial class LoadingAnimation : UserControl
    {
        /// <summary>
        /// The storyboard starts from the Loaded trigger in XAML and repeats forever.
        /// </summary>
        public LoadingAnimation()
        {
            InitializeComponent();
        }
    }
}
