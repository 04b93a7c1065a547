using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Win32;

namespace Belmetia.UI.UserControls
{
    /// <summary>
    /// Interaction logic for FileInputBox.xaml
    /// </summary>
    [ContentProperty("FileName")]
    public partial class FileInputBox : UserControl
    {
        #region Des propriétés de dépendances
        // Using a DependencyProperty as the backing store for FileName. This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FileNameProperty = DependencyProperty.Register("FileName", typeof(string), typeof(FileInputBox));

        // Using a DependencyProperty as the backing store for Filter. This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(string), typeof(FileInputBox));

        // The routed event raised when the file name changes.
        public static readonly RoutedEvent FileNameChangedEvent = EventManager.RegisterRoutedEvent("FileNameChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FileInputBox));

        // Using a DependencyProperty as the backing store for TextPadding. This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TextPaddingProperty = DependencyProperty.Register("TextPadding", typeof(Thickness), typeof(FileInputBox));
        #endregion

        #region Les accesseurs
        /// <summary>
        /// L'évènement opérateur .NET pour l'évènement "FileNameChangedEvent"
        /// </summary>
        public event RoutedEventHandler FileNameChanged
        {
            add { AddHandler(FileNameChangedEvent, value); }
            remove { RemoveHandler(FileNameChangedEvent, value); }
        }

        /// <summary>
        /// Le nom du fichier sélectionné
        /// </summary>
        public string FileName
        {
            get { return (string)GetValue(FileNameProperty); }
            set { SetValue(FileNameProperty, value); }
        }

        /// <summary>
        /// Le filtre des fichiers du sélecteur de fichiers
        /// </summary>
        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        /// <summary>
        /// Le padding de la zone de texte du sélecteur de fichiers
        /// </summary>
        public Thickness TextPadding
        {
            get { return (Thickness)GetValue(TextPaddingProperty); }
            set { SetValue(TextPaddingProperty, value); }
        }
        #endregion

        /// <summary>
        /// Le constructeur par défaut
        /// </summary>
        public FileInputBox()
        {
            InitializeComponent();

            // Each change to the text box, whether typed or pushed by the FileName binding after
            // browsing, is relayed as FileNameChanged.
            textBox.TextChanged += OnTextChanged;

            // Centrer le texte verticalement par rapport au bouton pour faire joli
            button.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Measuring with unbounded space gives each element its natural height before any
            // layout pass has run.
            textBox.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            double height = textBox.DesiredSize.Height;
            // This centres the text against the 23-unit button. For example, a text height of 17
            // gives (23 - 17) / 2 = 3. A text box taller than the button gives a negative margin.
            double topMargin = (button.Height - height) / 2;

            TextPadding = new Thickness(0, topMargin, 0, 0);
        }

        /// <summary>
        /// Empêche de redéfinir le contenu du contrôle
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // InitializeComponent sets the DockPanel as content while the old content is null. Any
            // later replacement throws, so the text box and button stay in place. XAML child
            // content goes to FileName through ContentProperty instead.
            if (oldContent != null)
                throw new InvalidOperationException("Vous ne pouvez pas définir explicitement l'emplacement d'un fichier.");
        }

        /// <summary>
        /// Signale que le chemin d'accès au fichier a changé.
        /// </summary>
        public void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged bubbles. Marking it handled keeps it from ordinary ancestor handlers, so
            // they only see FileNameChanged.
            e.Handled = true;
            var newEventArgs = new RoutedEventArgs(FileNameChangedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Quand on clique sur le bouton
        /// </summary>
        private void button_click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = Filter;
            // This puts the process current directory back after the dialog closes.
            openFileDialog.RestoreDirectory = true;

            // ShowDialog returns a nullable bool. Cancel or null leaves FileName unchanged.
            if (openFileDialog.ShowDialog() == true)
                FileName = openFileDialog.FileName;
        }
    }
}
