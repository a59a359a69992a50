/*
 * Draws a square cell whose side is twice CellRadius, centered on ArrowCenter, with a small black
 * triangular arrowhead whose tip sits at that center. Changing the direction rebuilds the
 * triangle. Only when the direction really differs from the current one is the new triangle handed
 * to the animation controller with a white-to-black color fade. Drawing goes through a static draw
 * function that paints the outlined rectangle first, then each nested collection, then the
 * individual items, so the arrow lies on top of the cell.
 */
namespace Contam_Results_Viewer
{
    using System.Collections.ObjectModel;
    using OpenGLViewModel;
    using OpenTK;
    using ShapePrimitives;


    public class FlowResultArrow : OpenGLViewModel._2D.OutlinedRectangle2D, OpenGLViewModel._2D.IDrawableContainer
    {
        private int CellRadius;
        private Vector2 ArrowCenter;
        
        public enum ArrowDirections { up, down, left, right };
        private ArrowDirections arrowDirection = ArrowDirections.up;

        /// <summary>
        /// Set by ChangeArrowDirection and reset by SetArrowPoints, so each real change animates
        /// exactly one newly built arrow.
        /// </summary>
        private bool ArrowDirectionChanged;

        /// <summary>
        /// The arrow is rebuilt even when the direction is unchanged; in that case the new triangle
        /// stays plain black and gets no animation entry.
        /// </summary>
        public void ChangeArrowDirection(ArrowDirections ArrowDirection, AnimationController AnimController)
        {
            if (ArrowDirection != arrowDirection)
                ArrowDirectionChanged = true;

            arrowDirection = ArrowDirection;
            SetArrowPoints(AnimController);
        }

        public FlowResultArrow(int CellRadius, Vector2 ArrowCenter, AnimationController AnimController)
        {
            this.ArrowCenter = ArrowCenter;
            this.CellRadius = CellRadius;
            // The bounds form a square around the center: with CellRadius 10 and center (50, 30),
            // left is 40, top is 20, and width and height are both 20.
            this.SetLeft(this.ArrowCenter.X - CellRadius);
            this.SetTop(this.ArrowCenter.Y - CellRadius);
            this.SetWidth(CellRadius * 2);
            this.SetHeight(CellRadius * 2);
            // Both collections must exist before ChangeArrowDirection runs, because SetArrowPoints
            // clears and then fills IndividualThingsToDraw.
            IndividualThingsToDraw = new ObservableCollection<ShapePrimitives.OpenGLDrawable>();
            ListsofThingsToDraw = new ObservableCollection<ObservableCollection<ShapePrimitives.OpenGLDrawable>>();

            // The field already starts as up, so this call builds the first arrow without setting
            // the change flag, and nothing is added to the animation controller during
            // construction.
            this.ChangeArrowDirection(ArrowDirections.up, AnimController);
            SetDrawFunction(FlowResultArrowDrawFunction.Draw);
        }

        private void SetArrowPoints(AnimationController AnimController)
        {
            OpenGLViewModel._2D.Polygon2D Arrow = new OpenGLViewModel._2D.Polygon2D();
            Arrow.SetDrawFunction(OpenGLViewModel._2D.Polygon2DDrawFunction.Draw);
            Arrow.SetColor(System.Windows.Media.Colors.Black);
            // Clearing first leaves only one arrow in the list, so the previous triangle is
            // replaced rather than stacked.
            this.IndividualThingsToDraw.Clear();

            switch (arrowDirection)
            {
                // Each case puts the tip at the center and the two base corners 2 units away on
                // both axes, on the side opposite the pointing direction.
                case ArrowDirections.up:
                    Arrow.Points.Add(new Vector2(ArrowCenter.X, ArrowCenter.Y));
                    Arrow.Points.Add(new Vector2(ArrowCenter.X + 2, ArrowCenter.Y + 2));
                    Arrow.Points.Add(new Vector2(ArrowCenter.X - 2, ArrowCenter.Y + 2));
                    break;

                case ArrowDirections.down:
                    Arrow.Points.Add(new Vector2(ArrowCenter.X, ArrowCenter.Y));
                    Arrow.Points.Add(new Vector2(ArrowCenter.X + 2, ArrowCenter.Y - 2));
                    Arrow.Points.Add(new Vector2(ArrowCenter.X - 2, ArrowCenter.Y - 2));
                    break;

                case ArrowDirections.right:
                    Arrow.Points.Add(new Vector2(ArrowCenter.X, ArrowCenter.Y));
                    Arrow.Points.Add(new Vector2(ArrowCenter.X - 2, ArrowCenter.Y - 2));
                    Arrow.Points.Add(new Vector2(ArrowCenter.X - 2, ArrowCenter.Y + 2));
                    break;

                case ArrowDirections.left:
                    Arrow.Points.Add(new Vector2(ArrowCenter.X, ArrowCenter.Y));
                    Arrow.Points.Add(new Vector2(ArrowCenter.X + 2, ArrowCenter.Y - 2));
                    Arrow.Points.Add(new Vector2(ArrowCenter.X + 2, ArrowCenter.Y + 2));
                    break;
            }

            if (ArrowDirectionChanged)
            {
                ArrowDirectionChanged = false;
                Arrow.FromColor = System.Windows.Media.Colors.White;
                Arrow.ToColor = System.Windows.Media.Colors.Black;
                // The animated triangle is the same object added to the draw list below, so the
                // controller and the drawing share one instance.
                AnimController.Items.Add(Arrow);
            }
            
            IndividualThingsToDraw.Add(Arrow);
        }
        
        private static class FlowResultArrowDrawFunction
        {
            public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
            {
                // The cast requires that this draw function is attached only to FlowResultArrow
                // instances; any other object would throw an InvalidCastException.
                FlowResultArrow me = (FlowResultArrow)obj;

                OpenGLViewModel._2D.OutlinedRectangle2DDrawFunction.Draw(me, IsColorTesting);

                foreach (ObservableCollection<OpenGLDrawable> ThingsToDrawColl in me.ListsofThingsToDraw)
                    foreach (OpenGLDrawable ThingToDraw in ThingsToDrawColl)
                        ThingToDraw.Draw(IsColorTesting);

                foreach (OpenGLDrawable ThingToDraw in me.IndividualThingsToDraw)
                    ThingToDraw.Draw(IsColorTesting);
            }
        }

        private ObservableCollection<OpenGLDrawable> individualThingsToDraw;

        public ObservableCollection<OpenGLDrawable> IndividualThingsToDraw
        {
            get { return individualThingsToDraw; }
            set { individualThingsToDraw = value; }
        }

        private ObservableCollection<ObservableCollection<OpenGLDrawable>> listsofThingsToDraw;

        public ObservableCollection<ObservableCollection<OpenGLDrawable>> ListsofThingsToDraw
        {
            get { return listsofThingsToDraw; }
            set { listsofThingsToDraw = value; }
        }
    }
}
