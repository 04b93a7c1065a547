/*
 * Code-behind for a window whose three autocomplete combo boxes are each filled when they load:
 * the keys of a lookup dictionary become the items, and the shared ComboBox_Loaded helper gives
 * the box that dictionary as its reference, plus a hide level and an index flag. A button opens
 * the combo box stored in its Tag. A mouse-down on the window moves focus to a dummy element. When
 * built with a view model, the window sets its own Close as the model's CloseAction unless one is
 * already set.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Belmetia.Core;
using Dictionnaries = Belmetia.Core.Dictionnaries;
using Belmetia.Core.Base;
using Belmetia.UI.ViewModels;
using Belmetia.UI.UserControls;

namespace Belmetia.UI.Views
{
    /// <summary>
    /// Interaction logic for FileHeaderView.xaml
    /// </summary>
    public partial class FileHeaderView : BaseView
    {
        public FileHeaderView()
        {
            this.InitializeComponent();
            App.CreateClosedDelegate(this);
        }

        private void DropDownButton(object sender, EventArgs e)
        {
            // The Button's Tag must hold the target ComboBox. If the sender is not a Button, or
            // the Tag is not a ComboBox, this throws.
            Button senderButton = (sender as Button);
            (((ComboBox)senderButton.Tag).IsDropDownOpen) = true;
        }

        private void ComboBoxCensusTown_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> source = new List<string>();

            // Only the keys become items; the whole key-to-list dictionary is passed separately as
            // the combo box's reference.
            foreach (KeyValuePair<string, List<string>> city in Dictionnaries.City.INSEEActiveToTown)
            {
                source.Add(city.Key);
            }

            // The town and zip code boxes pass hide level 1 and the county box passes 0; all three
            // pass LookIndex as true.
            ComboBox_Loaded(sender, source, Dictionnaries.City.INSEEActiveToTown, 1, e, true);
        }

        private void ComboBoxCensusCounty_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> source = new List<string>();

            foreach (KeyValuePair<string, List<string>> county in Dictionnaries.County.IdToCounty)
            {
                source.Add(county.Key);
            }

            ComboBox_Loaded(sender, source, Dictionnaries.County.IdToCounty, 0, e, true);
        }

        private void ComboBoxZipCode_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> source = new List<string>();

            foreach (KeyValuePair<string, List<string>> zipcode in Dictionnaries.ZipCodes.ZipCodeToTown)
            {
                source.Add(zipcode.Key);
            }

            ComboBox_Loaded(sender, source, Dictionnaries.ZipCodes.ZipCodeToTown, 1, e, true);
        }

        private void ComboBox_Loaded(object sender, 
                                     List<string> data, 
                                     Dictionary<string, List<string>> dictionnary, 
                                     int HideLevel, RoutedEventArgs e, bool LookIndex)
        {
            AutoCompleteComboBox senderComboBox = (sender as AutoCompleteComboBox);
            senderComboBox.LookIndex = LookIndex;
            senderComboBox.reference = dictionnary;
            senderComboBox.ItemsSource = data;
            senderComboBox.AutoHide = HideLevel;

        }
        public FileHeaderView(FileHeaderViewModel dataContext)
            : this()
        {
            this.DataContext = dataContext;
            // An existing CloseAction is kept, so a model already tied to another window still
            // closes that one.
            if (dataContext.CloseAction == null)
                dataContext.CloseAction = () => this.Close();
        }

        private void window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking empty window space takes focus away from the input controls.
            this.dummy.Focus();
        }
    }


}
