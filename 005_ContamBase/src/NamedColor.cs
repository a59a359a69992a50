/*
 * Pairs a display name with a WPF solid-colour brush through two plain get/set properties.
 */
using System.Windows.Media;

namespace ContamBase;

public class NamedColor
{
    private string name;
    private SolidColorBrush color;

    public string Name
    {
        get => name;
        set => name = value;
    }

    public SolidColorBrush Color
    {
        get => color;
        set => color = value;
    }
}
