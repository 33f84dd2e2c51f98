/*
 * Fades a form out or in by stepping its Opacity by 0.1 on one shared 10 ms timer. Each public
 * method attaches its handler and starts the timer only when the timer is not already running, so
 * one fade runs at a time and a request made during a fade is ignored. The timer's
 * SynchronizingObject both carries the form to the handler and makes Elapsed run on that form's UI
 * thread. Each handler detaches itself and stops the timer when it finishes.
 */
namespace StartComp.Tools
{
    using System.Timers;
    using System.Windows.Forms;

    public static class WindowAnimation
    {
        /// <summary>
        ///   Timer to animate fading a window for certain window
        ///   operations.
        /// </summary>
        private static System.Timers.Timer fadeFormTimer = new System.Timers.Timer(10);

        public static void FadeFormOut(Form form)
        {
            if (!fadeFormTimer.Enabled)
            {
                fadeFormTimer.AutoReset = true;
                fadeFormTimer.Elapsed += FadeFormTimerOutElapsed;
                // Marshals Elapsed onto the form's thread and is the only way the handler learns
                // which form to fade.
                fadeFormTimer.SynchronizingObject = form;
                fadeFormTimer.Enabled = true;
            }
        }

        public static void FadeFormIn(Form form)
        {
            if (!fadeFormTimer.Enabled)
            {
                fadeFormTimer.AutoReset = true;
                fadeFormTimer.Elapsed += FadeFormTimerInElapsed;
                fadeFormTimer.SynchronizingObject = form;
                fadeFormTimer.Enabled = true;
            }
        }

        private static void FadeFormTimerOutElapsed(object sender, ElapsedEventArgs e)
        {
            System.Timers.Timer timer = sender as System.Timers.Timer;
            
            if (timer != null && timer.Enabled)
            {
                Form form = timer.SynchronizingObject as Form;
                
                // Starting from opacity 1.0, this takes roughly ten 10 ms ticks before the else
                // branch hides the form.
                if (form != null && form.Opacity > 0)
                {
                    form.Opacity -= 0.1;
                }
                else
                {
                    if (form != null)
                    {
                        // The handler must detach here, because a later FadeFormIn attaches its
                        // own handler to the same timer, and a handler left attached would run
                        // alongside it.
                        timer.Elapsed -= FadeFormTimerOutElapsed;
                        timer.Enabled = false;
                        form.Visible = false;
                    }
                }
            }
        }

        private static void FadeFormTimerInElapsed(object sender, ElapsedEventArgs e)
        {
            System.Timers.Timer timer = sender as System.Timers.Timer;

            if (timer != null && timer.Enabled)
            {
                Form form = timer.SynchronizingObject as Form;

                if (form != null && form.Opacity < 1.0)
                {
                    // A hidden form is shown on the first tick so that the fade-in can be seen. If
                    // Opacity is already 1.0, the first tick goes straight to stopping the timer
                    // and a hidden form stays hidden.
                    if (!form.Visible)
                    {
                        form.Visible = true;
                    }

                    form.Opacity += 0.1;
                }
                else
                {
                    if (form != null)
                    {
                        timer.Elapsed -= FadeFormTimerInElapsed;
                        timer.Enabled = false;
                    }
                }
            }
        }
    }
}
