namespace StartComp.Tools
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using StartComp.Exceptions;

    /// <summary>
    ///   Helper class to make forms glass.
    /// </summary>
    public static class GlassHelper
    {
        /// <summary>
        ///   Handle background painting on demand of the given form.
        /// </summary>
        /// <param name="form">The form to handle background painting on.</param>
        /// <param name="margins">The frame thickness to set.</param>
        public static void HandleBackgroundPainting(Form form, Margins margins)
        {
            // The instance is kept alive only through the Paint subscription on the form, so it
            // lives as long as the form does.
            new HandleBackground(form, margins);
        }

        /// <summary>
        ///   Enable glass frame effect for vista and higher.
        /// </summary>
        /// <param name="form">The form to set the frame effect to.</param>
        public static void EnableGlassFrame(Form form, Margins margins)
        {
            InternalGlassFrame(form.Handle, margins);
        }

        /// <summary>
        ///   Call native methods to set glass frame.
        /// </summary>
        /// <param name="hwnd">Handle to form.</param>
        /// <param name="margins">Frame thickness margins to be glass.</param>
        private static void InternalGlassFrame(IntPtr hwnd, Margins margins)
        {
            // On older systems, or when desktop composition is off, this silently does nothing
            // instead of throwing.
            if (!OSSupport.IsVistaOrBetter || !OSSupport.IsCompositionEnabled)
            {
                return;
            }

            // Any non-zero HRESULT from DwmExtendFrameIntoClientArea is turned into
            // DwmCompositionException.
            if (NativeMethods.DwmExtendFrameIntoClientArea(hwnd, ref margins) != 0)
            {
                throw new DwmCompositionException();
            }
        }

        /// <summary>
        ///   Implement Aeropeek
        /// </summary>
        internal class HandleBackground
        {
            /// <summary>
            /// These margins are captured once. Later changes to the form's frame are not reflected
            /// when painting.
            /// </summary>
            private Margins margins;

            public HandleBackground(Form form, Margins m)
            {
                this.margins = m;
                form.Paint += this.FormPaint;
            }

            private void FormPaint(object sender, PaintEventArgs e)
            {
                // A marginless setting means glass covers the whole window, so the whole client
                // area is cleared to black.
                if (this.margins.IsMarginless)
                {
                    e.Graphics.Clear(Color.Black);
                    return;
                }

                Form form = (Form)sender;

                // The four strips are top, right, bottom and left, in client coordinates, each as
                // thick as its margin.
                Rectangle[] rects = 
                {
                    new Rectangle(0, 
                                  0, 
                                  form.ClientSize.Width,
                                  this.margins.Top),
                    new Rectangle(form.ClientSize.Width - this.margins.Right, 
                                  0, 
                                  this.margins.Right,
                                  form.ClientSize.Height),
                    new Rectangle(0, 
                                  form.ClientSize.Height - this.margins.Bottom, 
                                  form.ClientSize.Width,
                                  this.margins.Bottom),
                    new Rectangle(0, 
                                  0, 
                                  this.margins.Left,
                                  form.ClientSize.Height)
                };

                // Painting magic, this makes AeroPeek a reality. When compositing is enabled,
                // black pixels are treated as transparant. The GDI API doesn't use alpha, we
                // we just paint them black, producing transparent client areas.
                e.Graphics.FillRectangles(Brushes.Black, rects);
            }
        }
    }
}
