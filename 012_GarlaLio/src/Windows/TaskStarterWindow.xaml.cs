/*
 * Shows a modal window through static calls: ShowDialog builds a fresh instance each time and
 * blocks until it closes, while CloseDialog closes the instance last built, if any.
 */
using System.Windows;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für TaskStarterWindow.xaml
    /// </summary>
    public partial class TaskStarterWindow : Window
    {
        private static TaskStarterWindow taskStarterWindow;

        private TaskStarterWindow()
        {
        }

        private static void CreateTaskStarterWindow()
        {
            taskStarterWindow = new TaskStarterWindow();
            taskStarterWindow.InitializeComponent();
        }

        /// <summary>
        /// Calls Window's instance ShowDialog through a cast, since this static method hides it by
        /// name.
        /// </summary>
        public static void ShowDialog()
        {
            CreateTaskStarterWindow();
            taskStarterWindow.Activate();
            ((Window)taskStarterWindow).ShowDialog();
        }

        public static void CloseDialog()
        {
            if (taskStarterWindow != null)
            {
                taskStarterWindow.Close();
            }
        }
    }
}
