// Stand-in for the user at Office's screen during an OfficeHost run (Office is not rebuilt): a
// message box that the add-in shows is printed on standard output and answered with its default
// button, so that a run never waits for a click.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace OfficeStandIn
{
    public static partial class OfficeHost
    {
        private static Timer messageBoxTimer;

        /// <summary>
        /// Looks for open message boxes ten times a second on the calling (UI) thread; the timer
        /// ticks inside a message box's own modal loop. Without a display Windows Forms can't
        /// start, and then a message box can't be shown either.
        /// </summary>
        private static void AnswerMessageBoxes()
        {
            try {
                messageBoxTimer = new Timer { Interval = 100 };
                messageBoxTimer.Tick += (sender, e) => {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) {
                        if (!form.Visible || form.GetType().DeclaringType != typeof(MessageBox)) continue;
                        // Mono's message box draws its text itself and keeps it in this field.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Console.WriteLine("MessageBox [" + form.Text + "] " + (text != null ? text.GetValue(form) : ""));
                        if (form.AcceptButton != null) form.AcceptButton.PerformClick();
                        else form.Close();
                    }
                };
                messageBoxTimer.Start();
            }
            catch (TypeInitializationException e) {
                Console.Error.WriteLine("No display for Windows Forms: " + e.InnerException?.Message);
            }
        }
    }
}
