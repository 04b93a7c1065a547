using System.Windows;
using System.Windows.Controls;

using System;
using System.Reflection;
using System.ComponentModel;

namespace Belmetia.UI.UserControls
{
    public partial class Header : UserControl
    {
        #region Statics attributes

        /// <summary>
        /// These fields are static, so every Header instance shows and shares the same values.
        /// </summary>
        private static string version;
        private static string fileType;
        private static string status;
        private static string date;

        #endregion Statics attributes

        #region Statics accessors

        /// <summary>
        /// Get the title of the application
        /// </summary>
        public static string Title
        {
            get
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                return "BELMETIA Helper v" + version.Major + "." + version.Minor + "." + version.Build;
            }
        }

        /// <summary>
        /// Get or set the version string.
        /// </summary>
        public static string Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Get or set the type of the file that is currently loaded.
        /// </summary>
        public static string FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }

        /// <summary>
        /// Get or set the status of the application.
        /// </summary>
        public static string Status
        {
            get { return status; }
            set
            {
                status = value;
                // The sender is null because the property is static. Only Status raises this
                // notification among the static setters.
                if (StaticPropertyChanged != null)
                    StaticPropertyChanged(null, new PropertyChangedEventArgs("Status"));
            }
        }

        /// <summary>
        /// Get or set the date
        /// </summary>
        public static string Date
        {
            get { return date; }
            set { date = value; }
        }
        #endregion Statics accessors

        #region Constructor
        /// <summary>
        /// Create a new header.
        /// </summary>
        public Header()
        {
            InitializeComponent();
            // The XAML bindings to Version and Status resolve through this DataContext.
            DataContext = this;
            // The home link is visible by default. Callers hide it through this setter.
            DisplayHomeCommand = true;
        }
        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Set if the go home command should be displayed or not.
        /// </summary>
        internal bool DisplayHomeCommand
        {
            set { uxHomeButton.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Set if the version and status panel should be displayed or not.
        /// </summary>
        internal bool DisplayVersionAndStatusPanel
        {
            set { uxVersionAndStatusPanel.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }
        #endregion Public methods

        #region Events methods

        /// <summary>
        /// The view static property has changed.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        /// <summary>
        /// The user clicked on the return to home page command.
        /// </summary>
        private void uxGoHomeCommand_Click(object sender, RoutedEventArgs e)
        {
            // Fermer toutes les fenêtres de l'application du namespace de Belmetia.UI sauf MainWindow
            foreach (Window window in Application.Current.Windows)
            {
                // Only windows whose type namespace starts with the application class's namespace
                // are touched. Other windows stay open.
                if (window.GetType().Namespace.StartsWith(Application.Current.GetType().Namespace))
                {
                    if (window.GetType() != typeof(MainWindow))
                    {
                        window.Close();
                    }
                    else
                    {
                        // MainWindow is shown again in case it was hidden while another window was
                        // in front.
                        window.Show();
                    }
                }
            }
        }
        #endregion Events methods
    }
}
