/*
 * Keeps the state of a view drawn with OpenGL and turns input into changes of it: camera fields
 * (target, distance, yaw, pitch, roll), a model rotation, and five collections of items to draw.
 * GlInitialized must run first; it sets up lighting, marks the view ready and starts a 20 ms
 * timer. Each tick advances the AnimationController and asks the control to repaint while
 * DrawingNeeded is set. Paint and ColorPickTest both go through Render, which draws 3D items
 * through a perspective camera, then 2D items in pixels; picking draws test colours instead and
 * reads back the pixel under the mouse. Mouse and key handlers only change camera fields and set
 * DrawingNeeded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MVVMClasses.nsViewModel;
using OpenGLViewModel._2D;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using ShapePrimitives;

namespace OpenGLViewModel
{
    /// <summary>
    /// Base of the programs' view models: draws the 3D scene through a perspective camera, then the 2D
    /// items in pixels (y down) over it, in the GLControl; finds the item under the mouse by its test colour.
    /// </summary>
    public class OpenGlViewModel : ViewModelBase
    {
        /// <summary>
        /// Vertical angle of view, 45 degrees; ResetCamera fits the scene to it.
        /// </summary>
        private const float FieldOfView = (float)(Math.PI / 4);

        private GLControl glControl;
        /// <summary>
        /// Set by anything that changes the picture; the timer tick invalidates the control while
        /// it is true, and Paint clears it.
        /// </summary>
        private bool drawingNeeded;
        private bool animationEnabled = true;
        /// <summary>
        /// False until GlInitialized, so Paint and ColorPickTest do nothing before the context is
        /// set up.
        /// </summary>
        private bool GlReady;
        private System.Windows.Forms.Timer RedrawTimer;
        /// <summary>
        /// Last mouse position in control pixels, from which each drag step is measured.
        /// </summary>
        private System.Windows.Point LastMousePosition;

        /// <summary>
        /// The camera sits at the target plus CameraDistance along the direction given by yaw and
        /// pitch, in radians.
        /// </summary>
        private Vector3 CameraTarget = Vector3.Zero;
        private float CameraDistance = 10;
        private float CameraYaw = 0.6f;
        private float CameraPitch = 0.4f;
        /// <summary>
        /// Half the scene's diagonal: it sets the pan and move speeds and how far the far plane
        /// reaches.
        /// </summary>
        private float SceneRadius = 5;
        private float CameraRoll = 0;
        /// <summary>
        /// Pivot of ModelRotation; it stays put when panning moves CameraTarget.
        /// </summary>
        private Vector3 SceneCentre = Vector3.Zero;
        private Matrix4 ModelRotation = Matrix4.Identity;

        public OpenGlViewModel(GLControl Control)
        {
            glControl = Control;
            IndividualThingsToDraw2D = new ObservableCollection<OpenGLDrawable>();
            IndividualThingsToDraw3D = new ObservableCollection<OpenGLDrawable>();
            ListsofThingsToDraw2D = new ObservableCollection<ObservableCollection<OpenGLDrawable>>();
            ListsofThingsToDraw3D = new ObservableCollection<ObservableCollection<OpenGLDrawable>>();
            ListsofUnlitThingsToDraw3D = new ObservableCollection<ObservableCollection<OpenGLDrawable>>();
            AnimController = new AnimationController();
            RedrawTimer = new System.Windows.Forms.Timer();
            // About 50 ticks a second; a Windows Forms timer ticks on the thread that owns the
            // control. It starts only in GlInitialized.
            RedrawTimer.Interval = 20;
            RedrawTimer.Tick += RedrawTimer_Tick;
        }

        #region Properties

        public GLControl GlControl
        {
            get { return glControl; }
        }

        public bool DrawingNeeded
        {
            get { return drawingNeeded; }
            set { drawingNeeded = value; }
        }

        public double OffsetX2D { get; set; }
        public double OffsetY2D { get; set; }

        public ObservableCollection<OpenGLDrawable> IndividualThingsToDraw2D { get; private set; }
        public ObservableCollection<OpenGLDrawable> IndividualThingsToDraw3D { get; private set; }
        public ObservableCollection<ObservableCollection<OpenGLDrawable>> ListsofThingsToDraw2D { get; private set; }
        public ObservableCollection<ObservableCollection<OpenGLDrawable>> ListsofThingsToDraw3D { get; private set; }
        public ObservableCollection<ObservableCollection<OpenGLDrawable>> ListsofUnlitThingsToDraw3D { get; private set; }

        public AnimationController AnimController { get; private set; }

        public bool AnimationEnabled
        {
            get { return animationEnabled; }
            set
            {
                animationEnabled = value;
                OnPropertyChanged("AnimationEnabled");
            }
        }

        private Vector3 CameraPosition
        {
            get
            {
                // Spherical coordinates around the target: yaw 0 and pitch 0 put the camera on +Z.
                // With the defaults (yaw 0.6, pitch 0.4, distance 10) the offset is about (5.20,
                // 3.89, 7.60).
                return CameraTarget + CameraDistance * new Vector3(
                    (float)(Math.Cos(CameraPitch) * Math.Sin(CameraYaw)),
                    (float)Math.Sin(CameraPitch),
                    (float)(Math.Cos(CameraPitch) * Math.Cos(CameraYaw)));
            }
        }

        private Matrix4 ViewMatrix
        {
            // OpenTK multiplies row vectors, so LookAt applies first and the roll then turns eye
            // coordinates about the view axis. The pitch limits of ±1.5 keep the view direction
            // off UnitY, where LookAt has no sideways axis.
            get { return Matrix4.LookAt(CameraPosition, CameraTarget, Vector3.UnitY) * Matrix4.CreateRotationZ(CameraRoll); }
        }

        #endregion

        #region Drawing

        public virtual void GlInitialized()
        {
            // GL calls go to the current context, so the control's context is made current first.
            GlControl.MakeCurrent();
            GL.ClearColor(System.Drawing.Color.White);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            // Lequal lets a later item at exactly the same depth draw over an earlier one.
            GL.DepthFunc(DepthFunction.Lequal);
            GL.ShadeModel(ShadingModel.Smooth);
            GL.Enable(EnableCap.Normalize);
            // With ColorMaterial, the colour each item sets serves as its ambient and diffuse
            // material. Two-sided lighting lights back faces too, and Normalize rescales normals
            // to unit length.
            GL.Enable(EnableCap.ColorMaterial);
            GL.ColorMaterial(MaterialFace.FrontAndBack, ColorMaterialParameter.AmbientAndDiffuse);
            GL.LightModel(LightModelParameter.LightModelTwoSide, 1);
            GL.Enable(EnableCap.Light0);
            // A light from the viewer: set with an identity model view, it stays in eye coordinates
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            GL.Light(LightName.Light0, LightParameter.Position, new float[] { 0f, 0f, 1f, 0f });
            GL.Light(LightName.Light0, LightParameter.Ambient, new float[] { 0.3f, 0.3f, 0.3f, 1f });
            GL.Light(LightName.Light0, LightParameter.Diffuse, new float[] { 0.8f, 0.8f, 0.8f, 1f });
            GlReady = true;
            // The first picture is drawn at the first timer tick.
            DrawingNeeded = true;
            RedrawTimer.Start();
        }

        public void Paint()
        {
            if (!GlReady)
            {
                return;
            }
            GlControl.MakeCurrent();
            // Cleared before Render, so a flag set while drawing survives for the next tick.
            DrawingNeeded = false;
            Render(false);
            GlControl.SwapBuffers();
        }

        /// <summary>
        /// Draws every item in its test colour and returns the one under the pixel (x, y), or null.
        /// </summary>
        public OpenGLDrawable ColorPickTest(int x, int y)
        {
            if (!GlReady)
            {
                return null;
            }
            byte[] pixel = new byte[3];
            GlControl.MakeCurrent();
            // Saves all attribute state, so that PopAttrib restores the clear colour, blending,
            // dithering and multisampling turned off here. With these off, each item's test colour
            // reaches the pixel unchanged.
            GL.PushAttrib(AttribMask.AllAttribBits);
            GL.ClearColor(1f, 1f, 1f, 1f);
            GL.Disable(EnableCap.Blend);
            GL.Disable(EnableCap.Dither);
            GL.Disable(EnableCap.Multisample);
            // The test image stays in the back buffer and is never swapped to the screen.
            Render(true);
            GL.PixelStore(PixelStoreParameter.PackAlignment, 1);
            // GL counts rows from the bottom and the mouse from the top: in a control 600 pixels
            // tall, y = 0 reads row 599. PackAlignment 1 makes the one pixel fill exactly three
            // bytes.
            GL.ReadPixels(x, GlControl.ClientSize.Height - 1 - y, 1, 1, PixelFormat.Rgb, PixelType.UnsignedByte, pixel);
            GL.PopAttrib();
            // The next tick repaints the normal image over the test one.
            DrawingNeeded = true;

            // Searched in drawing order (lit 3D, unlit 3D, then 2D), each container before its
            // contents; the first item whose test colour matches wins, and a pixel matching no
            // item gives null.
            return AllOf(IndividualThingsToDraw3D, ListsofThingsToDraw3D)
                .Concat(AllOf(Enumerable.Empty<OpenGLDrawable>(), ListsofUnlitThingsToDraw3D))
                .Concat(AllOf(IndividualThingsToDraw2D, ListsofThingsToDraw2D))
                .FirstOrDefault(od => od.TestR == pixel[0] && od.TestG == pixel[1] && od.TestB == pixel[2]);
        }

        // The items of the lists and the individual items, each followed by what it contains
        private static IEnumerable<OpenGLDrawable> AllOf(IEnumerable<OpenGLDrawable> Individuals, IEnumerable<ObservableCollection<OpenGLDrawable>> Lists)
        {
            // Lists come before individual items, the same order DrawAll draws them, and recursion
            // descends into containers depth first. The sequence is lazy, so it reads the
            // collections as they are when enumerated.
            foreach (OpenGLDrawable od in Lists.SelectMany(list => list).Concat(Individuals))
            {
                yield return od;
                IDrawableContainer container = od as IDrawableContainer;
                if (container != null)
                {
                    foreach (OpenGLDrawable inner in AllOf(container.IndividualThingsToDraw, container.ListsofThingsToDraw))
                    {
                        yield return inner;
                    }
                }
            }
        }

        private static void DrawAll(IEnumerable<OpenGLDrawable> Individuals, IEnumerable<ObservableCollection<OpenGLDrawable>> Lists, bool IsColorTesting)
        {
            // In 2D there is no depth test, so later items cover earlier ones and individual items
            // lie over list items.
            foreach (ObservableCollection<OpenGLDrawable> list in Lists)
            {
                foreach (OpenGLDrawable od in list)
                {
                    od.Draw(IsColorTesting);
                }
            }
            foreach (OpenGLDrawable od in Individuals)
            {
                od.Draw(IsColorTesting);
            }
        }

        private void Render(bool IsColorTesting)
        {
            // Clamped to 1 so a collapsed control still gives a valid viewport and a nonzero
            // aspect ratio.
            int width = Math.Max(GlControl.ClientSize.Width, 1);
            int height = Math.Max(GlControl.ClientSize.Height, 1);
            GL.Viewport(0, 0, width, height);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit | ClearBufferMask.StencilBufferBit);

            // 3D: perspective camera looking at the target, lit items then unlit ones
            GL.MatrixMode(MatrixMode.Projection);
            // Near plane at 1% of the camera distance, far plane four radii past the scene centre.
            // After ResetCamera on corners (0,0,0) and (2,2,2): radius 1.73, distance 4.53, near
            // 0.045, far 4.53 + 6.93 = 11.46.
            Matrix4 matrix = Matrix4.CreatePerspectiveFieldOfView(FieldOfView, width / (float)height, CameraDistance / 100f, (CameraPosition - SceneCentre).Length + 4 * SceneRadius);
            GL.LoadMatrix(ref matrix);
            GL.MatrixMode(MatrixMode.Modelview);
            // the model turned about its centre, then the camera's view, rolled about its axis
            matrix = Matrix4.CreateTranslation(-SceneCentre) * ModelRotation * Matrix4.CreateTranslation(SceneCentre) * ViewMatrix;
            GL.LoadMatrix(ref matrix);
            GL.Enable(EnableCap.DepthTest);
            // Lighting would shade the test colours, so it stays off while picking.
            if (!IsColorTesting)
            {
                GL.Enable(EnableCap.Lighting);
            }
            DrawAll(IndividualThingsToDraw3D, ListsofThingsToDraw3D, IsColorTesting);
            // Unlit items still take part in the depth test.
            GL.Disable(EnableCap.Lighting);
            DrawAll(Enumerable.Empty<OpenGLDrawable>(), ListsofUnlitThingsToDraw3D, IsColorTesting);
            GL.Disable(EnableCap.DepthTest);

            // 2D: pixels from the top left corner, scrolled by the offsets
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // Bottom and top are swapped so y grows downwards; the depth range -1 to 1 holds the z
            // = 0 plane.
            GL.Ortho(0, width, height, 0, -1, 1);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            // Scrolls the scene items: with OffsetX2D = -50, a point at x = 150 shows at pixel
            // 100.
            GL.Translate(OffsetX2D, OffsetY2D, 0);
            DrawAll(IndividualThingsToDraw2D, ListsofThingsToDraw2D, IsColorTesting);
            // Reset so the Draw2D overlay stays fixed while the scene scrolls.
            GL.LoadIdentity();
            Draw2D(IsColorTesting);
        }

        /// <summary>
        /// Draws what a program lays over the view (in pixels, not scrolled).
        /// </summary>
        protected virtual void Draw2D(bool IsColorTesting)
        {
        }

        private void RedrawTimer_Tick(object sender, EventArgs e)
        {
            // Animate is skipped while animation is disabled, but the controller's clock keeps
            // running, so re-enabling jumps to the colours for the time passed. Animate also
            // returns true on its final step, so the end colours get drawn.
            if (AnimationEnabled && AnimController.Animate())
            {
                DrawingNeeded = true;
            }
            if (DrawingNeeded)
            {
                // Only asks the control to repaint; the drawing happens when it is painted.
                GlControl.Invalidate();
            }
        }

        public static Vector3 CalculateNormal(Vector3 Point1, Vector3 Point2, Vector3 Point3)
        {
            // Right-handed: (0,0,0), (1,0,0), (0,1,0) give (0,0,1). The three points must not lie
            // on one line, or there is no direction to normalise.
            return Vector3.Normalize(Vector3.Cross(Point2 - Point1, Point3 - Point1));
        }

        #endregion

        #region Camera and input

        /// <summary>
        /// Aims the camera at the middle of the box between the two corners, far enough back to see all of it.
        /// </summary>
        public void ResetCamera(Vector3 Corner1, Vector3 Corner2)
        {
            // Both the target and the pivot of ModelRotation move to the box's centre.
            CameraTarget = SceneCentre = (Corner1 + Corner2) / 2;
            // At least 0.5, so a box of zero size still gets a usable distance and far plane.
            SceneRadius = Math.Max((Corner1 - Corner2).Length / 2, 0.5f);
            // At this distance a sphere of that radius just fits the vertical view: a radius of
            // 1.73 needs 1.73 / sin(22.5°) ≈ 4.53.
            CameraDistance = SceneRadius / (float)Math.Sin(FieldOfView / 2);
            CameraYaw = 0.6f;
            CameraPitch = 0.4f;
            CameraRoll = 0;
            ModelRotation = Matrix4.Identity;
            DrawingNeeded = true;
        }

        public virtual void GLElement_SizeChanged(System.Drawing.Size ControlSize)
        {
            // Render reads the client size for every frame, so a resize only needs a redraw.
            DrawingNeeded = true;
        }

        /// <summary>
        /// Dragging with the left button turns the camera around its target; while a key is held it does instead:
        /// (P) pan, (M) move forward and back, (T) tilt the view about its axis, (L) look around from where the camera stands,
        /// (X), (Y), (Z) turn the model about that axis.
        /// </summary>
        public virtual void GLElement_GLMouseMove(object sender, System.Windows.Point MousePosition, bool LeftMouseButtonPressed)
        {
            if (LeftMouseButtonPressed)
            {
                // 0.01 per pixel: a 100-pixel drag turns 1 radian, or pans or moves by one
                // SceneRadius.
                float dx = (float)(MousePosition.X - LastMousePosition.X) * 0.01f;
                float dy = (float)(MousePosition.Y - LastMousePosition.Y) * 0.01f;
                Matrix4 view = ViewMatrix;
                // The view matrix's columns give the camera's right, up and backward axes in world
                // space, roll included, so panning follows the screen.
                Vector3 right = new Vector3(view.M11, view.M21, view.M31);
                Vector3 up = new Vector3(view.M12, view.M22, view.M32);
                Vector3 ahead = -new Vector3(view.M13, view.M23, view.M33);
                // Only the first held key, in the order P, M, T, L, X, Y, Z, acts.
                if (Keyboard.IsKeyDown(Key.P))
                {
                    // Dragging right moves the target left, so the scene follows the mouse.
                    CameraTarget += SceneRadius * (up * dy - right * dx);
                }
                else if (Keyboard.IsKeyDown(Key.M))
                {
                    // Dragging down moves the target backwards, and the camera with it.
                    CameraTarget -= SceneRadius * dy * ahead;
                }
                else if (Keyboard.IsKeyDown(Key.T))
                {
                    CameraRoll += dx;
                }
                else if (Keyboard.IsKeyDown(Key.L))
                {
                    Vector3 position = CameraPosition;
                    CameraYaw -= dx;
                    CameraPitch = Math.Max(-1.5f, Math.Min(1.5f, CameraPitch + dy));
                    // Shifts the target by however far the camera moved, so the camera stays where
                    // it stood and only its direction turns.
                    CameraTarget += position - CameraPosition;
                }
                else if (Keyboard.IsKeyDown(Key.X))
                {
                    // Post-multiplied, so each new turn applies after the earlier ones, about a
                    // fixed axis through SceneCentre.
                    ModelRotation *= Matrix4.CreateRotationX(dy);
                }
                else if (Keyboard.IsKeyDown(Key.Y))
                {
                    ModelRotation *= Matrix4.CreateRotationY(dx);
                }
                else if (Keyboard.IsKeyDown(Key.Z))
                {
                    ModelRotation *= Matrix4.CreateRotationZ(dx);
                }
                else
                {
                    CameraYaw -= dx;
                    // Pitch stays within ±1.5 radians, short of straight up or down.
                    CameraPitch = Math.Max(-1.5f, Math.Min(1.5f, CameraPitch + dy));
                }
                DrawingNeeded = true;
            }
            // Updated on every move, with or without the button, so the next drag step starts from
            // here.
            LastMousePosition = MousePosition;
        }

        public virtual void GlControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Start point of a drag, so the first move doesn't jump from an old position.
            LastMousePosition = new System.Windows.Point(e.X, e.Y);
        }

        /// <summary>
        /// Arrow keys turn the camera, + and - (or Page Up and Page Down) move it nearer and farther.
        /// </summary>
        public virtual void KeyDown(object sender, KeyEventArgs e)
        {
            // Keys not listed here leave at default without setting Handled, so they pass on.
            switch (e.Key)
            {
                case Key.Left:
                    CameraYaw -= 0.1f;
                    break;
                case Key.Right:
                    CameraYaw += 0.1f;
                    break;
                case Key.Up:
                    CameraPitch = Math.Min(1.5f, CameraPitch + 0.1f);
                    break;
                case Key.Down:
                    CameraPitch = Math.Max(-1.5f, CameraPitch - 0.1f);
                    break;
                case Key.Add:
                case Key.OemPlus:
                case Key.PageUp:
                    // Each press scales the distance by 0.9: 10 becomes 9, while PageDown turns 10
                    // into 11.11. The near plane follows, as it is 1% of the distance.
                    CameraDistance *= 0.9f;
                    break;
                case Key.Subtract:
                case Key.OemMinus:
                case Key.PageDown:
                    CameraDistance /= 0.9f;
                    break;
                default:
                    return;
            }
            e.Handled = true;
            DrawingNeeded = true;
        }

        #endregion
    }
}
