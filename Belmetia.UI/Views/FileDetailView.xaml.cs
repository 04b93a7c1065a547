/*
 * Fills a detail window's combo boxes and runs an edit-then-lock cycle for fields that stay
 * read-only until the button beside them is pressed. The view-model constructor fills the enum
 * boxes, sets DataContext and makes the view model's close action close this window unless one is
 * already set. Closing the window makes the view model cancel its current modifications. Each
 * unlock handler reads its control from the pressed button's Tag, opens it for input and sets a
 * shared flag. The matching lock handler restores the read-only look only while that flag is set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Belmetia.Core.Base;
using Belmetia.Core.Enums;
using Belmetia.Core.Dictionnaries;
using Belmetia.UI.UserControls;
using Belmetia.UI.ViewModels;
using System.Windows.Controls.Primitives;

namespace Belmetia.UI.Views
{
    /// <summary>
    /// Interaction logic for FileDetailView.xaml
    /// </summary>
    public partial class FileDetailView : BaseView
    {
        /// <summary>
        /// One flag shared by all unlock and lock handlers rather than one per control. Any unlock
        /// handler sets it, and the first lock handler whose conditions pass clears it, so focus
        /// loss locks a field only after a button press.
        /// </summary>
        private bool ButtonPressed = false;
        
        public FileDetailView()
        {
            InitializeComponent();

            // This also runs for the view-model constructor, which chains here through this().
            App.CreateClosedDelegate(this);
        }

        private void PopulateComboBoxes()
        {
            populateComboBox(censusOrganismComboBox, typeof(CensusOrganism));
            populateComboBox(censusModalityComboBox, typeof(CensusModality));
            populateComboBox(uxManagedSexComboBox, typeof(Sex));
            populateComboBox(managedInternationalConventionComboBox, typeof(YesNo));
            populateComboBox(maritalStatusComboBox, typeof(MaritalStatus));
            populateComboBox(wardComboBox, typeof(Ward));
            populateComboBox(exemptionComboBox, typeof(Exemption));
        }

        public FileDetailView(FileDetailViewModel dataContext)
            : this()
        {
            // This runs after InitializeComponent has completed through this(), so the named combo
            // boxes already exist when they are filled.
            PopulateComboBoxes();
            DataContext = dataContext;

            // A close action already set by the caller is kept; only a null action is replaced
            // with one that closes this window.
            if (dataContext.CloseAction == null)
            dataContext.CloseAction = () =>
                {
                    Close();
                };
        }

        private void SaveSelected(object sender, SelectionChangedEventArgs args)
        {
            ComboBox target = sender as ComboBox;
            target.SelectedItem = "Test";
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is never cancelled here, and on every close the pending modifications are
            // cancelled. The cast requires DataContext to be a FileDetailViewModel.
            e.Cancel = false;
            ((FileDetailViewModel)DataContext).CancelCurrentModifications();
        }

        public string FileType
        {
            // This is a static value on Header, so every instance returns the same string.
            get { return Belmetia.UI.UserControls.Header.FileType; }
        }

        /// <summary>
        /// The items are the enum's numeric values as strings, not its member names, in the order
        /// Enum.GetValues returns them. For example, an enum with members valued 0 and 2 yields the
        /// items "0" and "2".
        /// </summary>
        private void populateComboBox(ComboBox target, System.Type type)
        {
            List<string> list = new List<string>();
            foreach (var member in System.Enum.GetValues(type))
            {
                list.Add(((int)member).ToString());
            }
            target.ItemsSource = list;
        }

        private void SetEditTextBox(object sender, RoutedEventArgs e)
        {
            // The button's Tag must hold the TextBox it edits.
            var button = sender as Button;
            var textbox = button.Tag as TextBox;

            // A visible border marks the box as editable; FocusLostTextBox sets it back to zero.
            textbox.BorderThickness = new Thickness(1, 1, 1, 1);
            textbox.IsReadOnly = false;
            textbox.Focus();
            ButtonPressed = true;
        }

        private void FocusLostTextBox(object sender, RoutedEventArgs e)
        {
            TextBox target = sender as TextBox;

            if (ButtonPressed)
            {
                target.BorderThickness = new Thickness(0, 0, 0, 0);
                target.IsReadOnly = true;
                ButtonPressed = false;
            }
        }

        private void UnlockComboBox(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var combobox = button.Tag as ComboBox;

            // Opening the drop-down at once matters because LockComboBox does nothing while the
            // drop-down is open.
            combobox.BorderBrush = System.Windows.Media.Brushes.DarkBlue;
            combobox.IsHitTestVisible = true;
            combobox.IsDropDownOpen = true;
            ButtonPressed = true;
        }
        
        private void UnlockACComboBox(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var combobox = button.Tag as ComboBox;

            // A locked autocomplete box is collapsed, so it has to be shown again before it can
            // take focus.
            combobox.Visibility = Visibility.Visible;
            combobox.IsHitTestVisible = true;
            combobox.BorderThickness = new Thickness(1, 1, 1, 1);

            // A box that has never been shown has no template yet: it is applied before the lookup.
            combobox.ApplyTemplate();
            // Focus goes to the inner editable text box so typing starts at once.
            var textBox = combobox.Template.FindName("PART_EditableTextBox", combobox) as TextBox;
            textBox.Focus();
            ButtonPressed = true;
        }

        private void LockComboBox(object sender, RoutedEventArgs e)
        {
            var combobox = sender as ComboBox;
            // Waiting until the drop-down is closed stops the box from locking while the user is
            // still choosing from the list.
            if (!combobox.IsDropDownOpen && ButtonPressed)
            {
                combobox.BorderBrush = System.Windows.Media.Brushes.Black;
                combobox.IsHitTestVisible = false;
                ButtonPressed = false;
            }
        }

        private void LockACComboBox(object sender, RoutedEventArgs e)
        {
            var combobox = sender as ComboBox;
            // No ApplyTemplate call comes before these lookups, so this relies on the template
            // already being applied by an earlier unlock or render.
            var textBox = combobox.Template.FindName("PART_EditableTextBox", combobox) as TextBox;
            var popUp = combobox.Template.FindName("PART_Popup", combobox) as Popup;

            // The box locks only when neither the drop-down, the inner text box nor the box itself
            // holds focus, so moving focus between its own parts does not hide it.
            if (!combobox.IsDropDownOpen && !textBox.IsFocused && !combobox.IsKeyboardFocused && !combobox.IsKeyboardFocusWithin && ButtonPressed)
            {
                combobox.BorderThickness = new Thickness(0, 0, 0, 0);
                combobox.IsHitTestVisible = false;
                // The popup is closed explicitly before the box is collapsed.
                popUp.IsOpen = false;
                ButtonPressed = false;
                combobox.Visibility = Visibility.Collapsed;
            }
        }

        private void ComboBoxTown_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, List<string>> item in City.INSEEToTown)
            {
                list.Add(item.Key);
            }
            // The town codes become the items, and the whole table goes along as the reference,
            // with hide level 1 and index lookup on.
            ComboBox_Loaded(sender, list, City.INSEEToTown, 1, e, true);
        }

        private void ComboBoxCounty_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, List<string>> item in County.IdToCounty)
            {
                list.Add(item.Key);
            }
            ComboBox_Loaded(sender, list, County.IdToCounty, 0, e, true);
        }

        private void ComboBoxCountry_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, List<string>> item in Country.IdToCountry)
            {
                list.Add(item.Key);
            }
            // Unlike the other boxes, the country box uses hide level 0 and turns index lookup
            // off.
            ComboBox_Loaded(sender, list, Country.IdToCountry, 0, e, false);
        }

        private void ComboBoxZipCode_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, List<string>> item in ZipCodes.ZipCodeToTown)
            {
                list.Add(item.Key);
            }
            ComboBox_Loaded(sender, list, ZipCodes.ZipCodeToTown, 1, e, true);
        }

        private void ComboBox_Loaded(object sender, List<string> data, Dictionary<string, List<string>> dictionary, int HideLevel, RoutedEventArgs e, bool LookIndex)
        {
            // The sender must be an AutoCompleteComboBox. The four settings are handed over as
            // they are, and their meaning lies in that control.
            AutoCompleteComboBox comboBoxSender = sender as AutoCompleteComboBox;
            comboBoxSender.LookIndex = LookIndex;
            comboBoxSender.reference = dictionary;
            comboBoxSender.ItemsSource = data;
            comboBoxSender.AutoHide = HideLevel;
        }

        private void ComboBoxActiveTown_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, List<string>> item in City.INSEEActiveToTown)
            {
                list.Add(item.Key);
            }
            // This has the same setup as the town box, but draws on the table of active towns.
            ComboBox_Loaded(sender, list, City.INSEEActiveToTown, 1, e, true);
        }
    }
}
