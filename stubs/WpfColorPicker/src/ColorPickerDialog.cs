// Replacement for the outside NuGet package Dsafa.WpfColorPicker (not served here):
// a plain colour dialog with the members the CFD0 Editor uses (ctor(Color), Color, ShowDialog).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dsafa.WpfColorPicker
{
    public class ColorPickerDialog : Window
    {
        readonly Slider[] sliders = new Slider[4];
        readonly TextBox[] edits = new TextBox[4];
        readonly Border preview = new Border { Height = 40, Margin = new Thickness(4), BorderBrush = Brushes.Black, BorderThickness = new Thickness(1) };
        bool updating;

        /// <summary>
        /// The colour picked by the user (the starting colour until OK is pressed).
        /// </summary>
        public Color Color { get; private set; }

        public ColorPickerDialog(Color color)
        {
            Title = "Pick a Colour";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
            Color = color;

            StackPanel panel = new StackPanel { Margin = new Thickness(6) };
            string[] names = { "Red", "Green", "Blue", "Alpha" };
            byte[] values = { color.R, color.G, color.B, color.A };
            for (int i = 0; i < 4; i++)
            {
                Slider s = new Slider { Minimum = 0, Maximum = 255, Width = 200, IsSnapToTickEnabled = true, TickFrequency = 1, Value = values[i], VerticalAlignment = VerticalAlignment.Center };
                TextBox t = new TextBox { Width = 40, Margin = new Thickness(4, 0, 0, 0), Text = values[i].ToString() };
                sliders[i] = s;
                edits[i] = t;
                s.ValueChanged += (o, e) => { if (!updating) { updating = true; t.Text = ((int)s.Value).ToString(); updating = false; } ShowPreview(); };
                t.TextChanged += (o, e) => { byte b; if (!updating && byte.TryParse(t.Text, out b)) { updating = true; s.Value = b; updating = false; } };
                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
                row.Children.Add(new Label { Content = names[i] + ":", Width = 50 });
                row.Children.Add(s);
                row.Children.Add(t);
                panel.Children.Add(row);
            }
            panel.Children.Add(preview);
            ShowPreview();

            Button ok = new Button { Content = "OK", Width = 75, Margin = new Thickness(4), IsDefault = true };
            ok.Click += (o, e) => { Color = PickedColor(); DialogResult = true; };
            Button cancel = new Button { Content = "Cancel", Width = 75, Margin = new Thickness(4), IsCancel = true };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            panel.Children.Add(buttons);
            Content = panel;
        }

        Color PickedColor()
        {
            return Color.FromArgb((byte)sliders[3].Value, (byte)sliders[0].Value, (byte)sliders[1].Value, (byte)sliders[2].Value);
        }

        void ShowPreview()
        {
            if (sliders[3] != null)
                preview.Background = new SolidColorBrush(PickedColor());
        }
    }
}
