/*
 * Exposes a drawable's inner items so ColorPickTest can search inside it, lists before individual
 * items.
 */
using System.Collections.ObjectModel;
using ShapePrimitives;

namespace OpenGLViewModel._2D
{
    public interface IDrawableContainer
    {
        ObservableCollection<OpenGLDrawable> IndividualThingsToDraw { get; set; }
        ObservableCollection<ObservableCollection<OpenGLDrawable>> ListsofThingsToDraw { get; set; }
    }
}
