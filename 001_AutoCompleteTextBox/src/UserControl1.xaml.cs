/*
 * A WPF user control pairs a text box with a popup list of suggestions that the host supplies: the
 * host sets the full list of valid entries and the current suggestion list, and listens to
 * TextBoxTextChanged, which fires on every edit. On each edit, text matching a full entry counts
 * as picked, a single suggestion is filled in at once, and several suggestions open the popup
 * while the box has keyboard focus. Arrow keys move the list highlight, and Enter, or a selection
 * made after the list gained focus, commits it. LastSelectedEntry holds the last committed text
 * and is restored when the box loses focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace AutoCompleteTextBox
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        public UserControl1()
        {
            InitializeComponent();
        }

        public delegate void EntryPickedHandler(string EntryPicked);

        public delegate void TextBoxTextChangedHandler(string TextBoxText);

        public event TextBoxTextChangedHandler TextBoxTextChanged;

        public event EntryPickedHandler EntryPicked;

        List<string> AllEntries;
        List<string> AutoCompleteEntries;

        bool hadFocus = false;

        string LastSelectedEntry;

        public double DropDownWidth
        {
            get { return AutoCompletePopup.Width; }
            set { AutoCompletePopup.Width = value; }
        }

        public void SetValue(string NewValue)
        {
            // AllEntries is read without a null check, so SetAllEntries must come first; setting
            // Text also runs the TextChanged handler, which raises EntryPicked for this value.
            if (AllEntries.Contains(NewValue))
            {
                AutoCompleteTextBox.Text = NewValue;
                LastSelectedEntry = AutoCompleteTextBox.Text;
            }
        }

        public bool AllEntriesContains(string Value)
        {
            return AllEntries.Contains(Value);
        }

        public void SetAllEntries(List<string> Entries)
        {
            // Keeps the caller's list itself, so later changes the caller makes to it are seen by
            // every lookup here.
            AllEntries = Entries;
        }

        public void SetAutoCompleteEntries(List<string> Entries)
        {
            AutoCompleteEntries = Entries;
        }

        private void AutoCompleteList_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // hadFocus lets SelectionChanged tell a pick made in the list from highlight moves
            // driven by arrow keys in the text box, which must not commit.
            hadFocus = true;
        }

        private void AutoCompleteList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (hadFocus)
            {
                AutoCompleteTextBox.Text = (string)AutoCompleteList.SelectedItem;
                LastSelectedEntry = AutoCompleteTextBox.Text;
                AutoCompletePopup.IsOpen = false;
                hadFocus = false;
                if (EntryPicked != null)
                {
                    EntryPicked(AutoCompleteTextBox.Text);
                }
            }
        }

        private void AutoCompleteTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Raised first, so a handler can call SetAutoCompleteEntries for the new text before
            // the branches below read AutoCompleteEntries.
            if (TextBoxTextChanged != null)
            {
                TextBoxTextChanged(AutoCompleteTextBox.Text);
            }
            if (AllEntries != null && AllEntries.Contains(AutoCompleteTextBox.Text))
            {
                AutoCompletePopup.IsOpen = false;
                LastSelectedEntry = AutoCompleteTextBox.Text;
                if (EntryPicked != null)
                {
                    EntryPicked(AutoCompleteTextBox.Text);
                }
            }
            else if (AutoCompleteEntries.Count > 1)
            {
                if (AutoCompleteTextBox.IsKeyboardFocused)
                {
                    AutoCompleteList.Items.Clear();
                    foreach (string Entry in AutoCompleteEntries)
                    {
                        AutoCompleteList.Items.Add(Entry);
                    }
                    AutoCompletePopup.IsOpen = true;
                }
            }
            else if (AutoCompleteEntries.Count == 1)
            {
                AutoCompletePopup.IsOpen = false;
                // Setting Text re-enters this handler synchronously, so typing "Ap" with the
                // single suggestion "Apple" completes to "Apple" and the nested call sees that
                // text.
                AutoCompleteTextBox.Text = AutoCompleteEntries[0];
                LastSelectedEntry = AutoCompleteTextBox.Text;
                if (EntryPicked != null)
                {
                    EntryPicked(AutoCompleteTextBox.Text);
                }
            }
            else
            {
                AutoCompletePopup.IsOpen = false;
            }
        }

        private void AutoCompleteTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                // Selection is clamped at both ends; from -1 (nothing selected) Down selects index
                // 0 and Up does nothing.
                if (AutoCompleteList.SelectedIndex < AutoCompleteList.Items.Count - 1)
                {
                    AutoCompleteList.SelectedIndex += 1;
                }
            }
            if (e.Key == Key.Up)
            {
                if (AutoCompleteList.SelectedIndex > 0)
                {
                    AutoCompleteList.SelectedIndex -= 1;
                }
            }
            if (e.Key == Key.Enter)
            {
                // Enter with no highlighted item leaves the typed text as it is.
                if (AutoCompleteList.SelectedItems.Count > 0)
                {
                    AutoCompleteTextBox.Text = (string)AutoCompleteList.SelectedItem;
                    if (EntryPicked != null)
                    {
                        EntryPicked(AutoCompleteTextBox.Text);
                    }
                    AutoCompletePopup.IsOpen = false;
                }
            }
        }

        private void AutoCompleteTextBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps the popup at least as wide as the box; DropDownWidth sets its explicit width
            // on top of this.
            AutoCompletePopup.MinWidth = AutoCompleteTextBox.ActualWidth;
        }

        private void AutoCompleteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Discards uncommitted typing by restoring the last committed entry, which again runs
            // the TextChanged handler.
            AutoCompleteTextBox.Text = LastSelectedEntry;
            AutoCompletePopup.IsOpen = false;
        }

        public void FocusTextBox()
        {
            AutoCompleteTextBox.Focus();
        }
    }
}
