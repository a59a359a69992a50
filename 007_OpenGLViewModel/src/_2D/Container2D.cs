/*
 * A white-filled 2D rectangle that holds its own drawables. Container2DDrawFunction draws them
 * offset to the rectangle's top left corner and scaled by Zoom, and ColorPickTest reaches them
 * through IDrawableContainer. The drawn size is the base size times Zoom.
 */
using System.Collections.ObjectModel;
using ShapePrimitives;

namespace OpenGLViewModel._2D
{
    /// <summary>
    /// An outlined rectangle that draws its contents relative to its top left corner, scaled by Zoom.
    /// </summary>
    public class Container2D : OutlinedRectangle2D, IDrawableContainer
    {
        /// <summary>
        /// Starts at 1, so the drawn size equals the base size until Zoom is set.
        /// </summary>
        private float zoom = 1;
        private float baseWidth;
        private float baseHeight;
        private ObservableCollection<OpenGLDrawable> individualThingsToDraw;
        private ObservableCollection<ObservableCollection<OpenGLDrawable>> listsofThingsToDraw;

        public Container2D()
            : base()
        {
            individualThingsToDraw = new ObservableCollection<OpenGLDrawable>();
            listsofThingsToDraw = new ObservableCollection<ObservableCollection<OpenGLDrawable>>();
            SetColor(System.Windows.Media.Colors.White);
        }

        public ObservableCollection<OpenGLDrawable> IndividualThingsToDraw
        {
            get { return individualThingsToDraw; }
            set { individualThingsToDraw = value; }
        }

        public ObservableCollection<ObservableCollection<OpenGLDrawable>> ListsofThingsToDraw
        {
            get { return listsofThingsToDraw; }
            set { listsofThingsToDraw = value; }
        }

        public float Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                // Both sides are recomputed from the unzoomed base: base width 200 at zoom 1.5
                // gives 300, and going back to zoom 1 restores 200 exactly.
                SetWidth(baseWidth * zoom);
                SetHeight(baseHeight * zoom);
            }
        }

        public float BaseWidth
        {
            get { return baseWidth; }
            set
            {
                // Only the width is refreshed; a width set directly through SetWidth is replaced
                // at the next change of BaseWidth or Zoom.
                baseWidth = value;
                SetWidth(baseWidth * zoom);
            }
        }

        public float BaseHeight
        {
            get { return baseHeight; }
            set
            {
                baseHeight = value;
                SetHeight(baseHeight * zoom);
            }
        }
    }
}
