/*
 * A WPF combo box with free-text entry that narrows its list as the user types. When the drop-down
 * opens, the item view is filtered by prefix against each item and against optional descriptor
 * lists. The template's text box and popup are wired so that typing reopens the list, and a mouse
 * pick copies the chosen item into the text. The public flags let these handlers suppress one
 * another while one of them is writing the text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Belmetia.Core.Dictionnaries;

namespace Belmetia.UI.UserControls
{
    public class AutoCompleteComboBox : ComboBox
    {
        /// <summary>
        /// The popup reopens on typing only once the text is longer than this many characters; with
        /// 0, any non-empty text qualifies.
        /// </summary>
        public int AutoHide;
        public Boolean LookIndex;
        /// <summary>
        /// Maps an item's text to extra strings that can also match the typed prefix.
        /// </summary>
        public Dictionary<String, List<String>> reference = null;
        public int Id;

        /// <summary>
        /// Set by whichever handler is writing the text, so the other handlers skip their work.
        /// </summary>
        public bool textLock = false;
        public bool closingPopup = false;
        public bool clickPopup = false;

        /// <summary>
        /// FilterCount is reset to 0 before each filter pass and counts matches, so at most 11
        /// items pass: matches 0 through 10 are accepted, and once the count reaches 11 every later
        /// item is rejected.
        /// </summary>
        private int FilterLimit = 10;
        private int FilterCount = 0;

        public AutoCompleteComboBox()
        {
            AutoHide = 0;
            IsEditable = true;
            IsTextSearchEnabled = false;
        }

        /// <summary>
        /// The match is a case-insensitive prefix test, first on the item itself if LookIndex is
        /// set, then on each of its reference descriptors.
        /// </summary>
        private bool Filtered(String value, String text)
        {
            if(FilterCount > FilterLimit)
            {
                return false;
            }

            if (LookIndex)
            {
                if (value.ToLower().StartsWith(text.ToLower()))
                {
                    FilterCount++;
                    return true;
                }
            }

            if (reference != null && reference.ContainsKey(value))
            {
                foreach (String descriptor in reference[value])
                {
                    if (descriptor.ToLower().StartsWith(text.ToLower()))
                    {
                        FilterCount++;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// New values are gathered first, because changing Items while enumerating it throws.
        /// </summary>
        public void ZipCodeTech()
        {
            var newValues = new List<string>();
            foreach (string value in Items)
            {
                foreach (string tech in ZipCodes.zipCodeToTech[value])
                {
                    newValues.Add(tech);
                }
            }

            Items.Clear();
            foreach (string value in newValues)
            {
                Items.Add(value);
            }
        }

        /// <summary>
        /// Throws if the template lacks either named part.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            System.Windows.Controls.TextBox textBox = Template.FindName("PART_EditableTextBox", this) as System.Windows.Controls.TextBox;
            System.Windows.Controls.Primitives.Popup popup = Template.FindName("PART_Popup", this) as System.Windows.Controls.Primitives.Popup;

            if (textBox != null && popup != null)
            {
                // The typed text is saved and written back so it survives the refilter, then the
                // caret is moved to the end.
                DropDownOpened += (a, b) =>
                {
                    if (!textLock)
                    {
                        textLock = true;
                        string swapText = textBox.Text;
                        FilterCount = 0;
                        Items.Filter = value => Filtered(value.ToString(), textBox.Text);
                        textBox.Text = swapText;
                        popup.IsOpen = true;

                        textBox.SelectionLength = 0;
                        textBox.SelectionStart = textBox.Text.Length;
                        textLock = false;
                    }
                };
                
                textBox.TextChanged += (a, b) =>
                {
                    if (closingPopup)
                        return;

                    popup.IsOpen = false;
                    popup.MaxHeight = 216;

                    if (textBox.Text.Length > AutoHide && textBox.IsFocused)
                    {
                        popup.IsOpen = true;
                        popup.Focus();
                    }
                };

                popup.PreviewMouseUp += (a, b) =>
                {
                    clickPopup = true;
                };

                // Only a close caused by a mouse click copies the selection, and closingPopup
                // stops TextChanged from reacting to that write.
                DropDownClosed += (a, b) =>
                {
                    if (clickPopup && SelectedItem != null)
                    {
                        clickPopup = false;
                        closingPopup = true;
                        textBox.Text = SelectedItem.ToString();
                        textBox.SelectionStart = textBox.Text.Length;
                        closingPopup = false;
                    }
                };
            }
            else
            {
                throw new NullReferenceException("textbox & popup should not be null !");
            }
        }
    }
}
