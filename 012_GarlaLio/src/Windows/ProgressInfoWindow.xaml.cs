using System;
using System.ComponentModel;
using log4net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Threading;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaction logic for ProgressInfoWindow.xaml
    /// </summary>
    public partial class ProgressInfoWindow : Window
    {
        /// <summary>
        /// This matches the signature of WriteMessage so it can be passed to Dispatcher.Invoke.
        /// </summary>
        private delegate void LogMessageHandler(string message, bool incrementValue, MessageType messageType);

        private bool mIsProgressbar = false;
        public ProgressInfoWindow()
        {
            InitializeComponent();
            Closing += ProgressInfoWindow_Closing;
            // Applies the default full view at construction. AllowsTransparency cannot be changed
            // once the window has been shown, so set IsProgressbar before Show.
            IsProgressbarUpdated();
            // Places the window in the top-left corner of the work area, which excludes the
            // taskbar.
            this.Left = System.Windows.SystemParameters.WorkArea.Left;
            this.Top = System.Windows.SystemParameters.WorkArea.Top;
        }
        public bool IsProgressbar
        {
            get { return mIsProgressbar; }
            set { mIsProgressbar = value; IsProgressbarUpdated(); }
        }

        /// <summary>
        /// methode det bepaalt of met kan sluiten.
        /// </summary>
        public bool CanClose
        {
            // Only the close button is enabled or disabled; the title bar close still works unless
            // IsProgressbar is set.
            get
            {
                return closeButton.IsEnabled;
            }
            set
            {
                closeButton.IsEnabled = value;
            }
        }
        /// <summary>
        /// Teknt de minimale waarde in de voortgang
        /// </summary>
        public double Minimum
        {
            get { return progressBar.Minimum;}
            set {progressBar.Minimum = value; }
        }
        /// <summary>
        /// Teknt de maximale waarde in de voortgang
        /// </summary>
        public double Maximum
        {
            get { return progressBar.Maximum; }
            set { progressBar.Maximum = value; }
        }
        /// <summary>
        /// Hier kun met de huidige voortgang afvragen of zetten
        /// </summary>
        public double ProgressValue
        {
            get { return progressBar.Value; }
            set { progressBar.Value = value; }
        }

        private void ProgressInfoWindow_Closing(object sender, CancelEventArgs e)
        {
            // While IsProgressbar is true every close is cancelled, including the close button,
            // Close(int) and CloseAfterDelay, so clear IsProgressbar before closing.
            e.Cancel = (IsProgressbar); //ALs het een voortgang is mag het scherm niet sluiten.
        }

        private void IsProgressbarUpdated()
        {
            if (mIsProgressbar)
            {
                messageBox.Visibility = System.Windows.Visibility.Hidden;
                closeButton.Visibility = System.Windows.Visibility.Hidden;
                // WindowStyle goes to None before AllowsTransparency becomes true, because a
                // transparent window must have no border.
                this.WindowStyle = System.Windows.WindowStyle.None;
                this.AllowsTransparency = true;
            }
            else
            {
                messageBox.Visibility = System.Windows.Visibility.Visible;
                closeButton.Visibility = System.Windows.Visibility.Visible;
                this.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
                this.AllowsTransparency = false;
            }
        }
        /// <summary>
        /// Zet de ProgressInfo op de beginstand.
        /// </summary>
        public void Reset(double minimum, double maximum)
        {
            // Verwijder alle berichten
            ClearMessage();
            this.Minimum = minimum; // zet de huidige minimale waarde
            this.ProgressValue = minimum; //Resette de progress bar
            this.Maximum = maximum; //Zet de maximale waarde
        }
        /// <summary>
        /// Zet de waardes voor fine tuning, Minimum staat vast op nul
        /// </summary>
        public void SetProgressValues(double maximum, double currentValue) 
        {
            this.Minimum = 0; // zet de huidige minimale waarde
            this.Maximum = maximum; //Zet de maximale waarde
            this.ProgressValue = currentValue; //Resette de progress bar
        }
        /// <summary>
        /// Schrijft een bericht in het vak voor de gebruiker.
        /// //Bij de gebruiker wordt een bericht vertoont.
        /// </summary>
        public void AddBoldMessage(string msg)
        {
            if (messageBox.Dispatcher != null)
            {
                // Invoke is synchronous, so the calling thread waits until the message is written
                // on the window's thread at Background priority.
                messageBox.Dispatcher.Invoke(DispatcherPriority.Background,
                new LogMessageHandler(WriteMessage), msg, true, MessageType.BLOD);
            }
            else
            {
                WriteMessage(msg, true, MessageType.BLOD);
            }
        }
        /// <summary>
        /// Schrijft een error bericht in het vak voor de gebruiker.
        /// </summary>
        public void AddErrorMessage(String msg)
        {
            if (messageBox.Dispatcher != null)
            {
                messageBox.Dispatcher.Invoke(DispatcherPriority.Background,
                new LogMessageHandler(WriteMessage), msg, true, MessageType.ERROR);
            }
            else
            {
                WriteMessage(msg, true, MessageType.ERROR);
            }
        }
        /// <summary>
        /// Schrijft een informatie bericht in het vak voor de gebruiker.
        /// </summary>
        public void AddMessage(string msg)
        {
            if (messageBox.Dispatcher != null)
            {
                messageBox.Dispatcher.Invoke(DispatcherPriority.Background,
                new LogMessageHandler(WriteMessage), msg, true, MessageType.INFO);
            }
            else
            {
                WriteMessage(msg, true, MessageType.INFO);
            }
        }

        public void AddMessage(string msg, bool incrementProgressValue)
        {
            if (messageBox.Dispatcher != null)
            {
                messageBox.Dispatcher.Invoke(DispatcherPriority.Background,
                    new LogMessageHandler(WriteMessage), msg, incrementProgressValue, MessageType.INFO);
            }
            else
            {
                WriteMessage(msg, incrementProgressValue, MessageType.INFO);
            }
        }

        /// <summary>
        /// Verwijdert alle berichten
        /// </summary>
        public void ClearMessage()
        {
            messageBox.Document.Blocks.Clear();
        }
        /// <summary>
        /// Schrijft een informatie bericht in het vak voor de gebruiker.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void WriteMessage(string msg, bool incrementValue, MessageType messageType)
        {
            Paragraph paragraph = new Paragraph();
            // WARNING looks the same as INFO, and any unlisted type falls through to plain text as
            // well.
            if (messageType.Equals(MessageType.INFO) || messageType.Equals(MessageType.WARNING))
            {
                paragraph.Inlines.Add(new Run(msg));
            }
            else if (messageType.Equals(MessageType.ERROR))
            {
                paragraph.Inlines.Add(new Bold(new Run(msg)));
            }
            else if (messageType.Equals(MessageType.BLOD))
            {
                // BLOD sets the weight on the whole paragraph, while ERROR wraps only the run in
                // Bold; both show as bold text.
                paragraph.FontWeight = FontWeights.Bold;
                paragraph.Inlines.Add(new Run(msg));
            }
            else
            {
                paragraph.Inlines.Add(new Run(msg));
            }

            messageBox.Document.Blocks.Add(paragraph);
            messageBox.ScrollToEnd();
            if (incrementValue)
            {
                // Each counted message adds one, so after Reset(0, 10) ten counted messages fill
                // the bar; the ProgressBar keeps the value within Maximum.
                ProgressValue = ProgressValue + 1;
            }
            // Pumps pending window messages so the new paragraph is painted even while the UI
            // thread stays busy with the job.
            System.Windows.Forms.Application.DoEvents();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            System.Windows.Forms.Application.DoEvents();
        }

        public void Close(int milisecondDelay)
        {
            // Thread.Sleep blocks the calling thread for the delay; on the UI thread the window
            // stays frozen that long.
            Thread.Sleep(milisecondDelay);
            this.Close();
        }

        public bool IsLabelWarning { get; set; }

        public bool DisplayDebugMessages { get; set; }

        /// <summary>
        /// A handler that writes log messages into this window; errors are shown bold.
        /// </summary>
        public GarlaLio.Helpers.Logging.LoggingEventHandler<GarlaLio.Helpers.Logging.LoggingEventArgs> CreateHandler()
        {
            return (message, e) =>
            {
                if (e.IsError)
                {
                    AddErrorMessage(message);
                }
                else
                {
                    AddMessage(message, e.IncrementProgress);
                }
            };
        }

        public void CloseAfterDelay()
        {
            // Waits 1000 ms, one second, before closing.
            Close(1000);
        }
    }
}
