// Replacement for OpenTK.GLControl, OpenTK's WinForms control (a separate package that is not served here).
// A WinForms UserControl whose window gets an OpenTK 2.0 GraphicsContext; the programs draw in its Paint event.
// It creates the context through Platform.Utilities' Windows window info, so it runs on Windows, where the programs run.
using System;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        private GraphicsMode mode;
        private IWindowInfo windowInfo;
        private IGraphicsContext context;

        public GLControl()
            : this(GraphicsMode.Default)
        {
        }

        public GLControl(GraphicsMode Mode)
        {
            // Native platform backend: embedding in a window of our own is what it supports
            Toolkit.Init(new ToolkitOptions { Backend = PlatformBackend.PreferNative });
            mode = Mode;
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = false;
        }

        public IGraphicsContext Context
        {
            get { return context; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // CS_VREDRAW | CS_HREDRAW | CS_OWNDC: the GL context keeps the window's device context
                CreateParams parameters = base.CreateParams;
                parameters.ClassStyle |= 0x1 | 0x2 | 0x20;
                return parameters;
            }
        }

        public void MakeCurrent()
        {
            context.MakeCurrent(windowInfo);
        }

        public void SwapBuffers()
        {
            context.SwapBuffers();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            if (!Configuration.RunningOnWindows)
            {
                throw new PlatformNotSupportedException("This GLControl creates its OpenGL context on Windows only.");
            }
            windowInfo = Utilities.CreateWindowsWindowInfo(Handle);
            context = new GraphicsContext(mode, windowInfo);
            context.MakeCurrent(windowInfo);
            context.LoadAll();
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (context != null)
            {
                context.Dispose();
                context = null;
            }
            if (windowInfo != null)
            {
                windowInfo.Dispose();
                windowInfo = null;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnResize(EventArgs e)
        {
            if (context != null)
            {
                context.Update(windowInfo);
            }
            base.OnResize(e);
        }
    }
}
