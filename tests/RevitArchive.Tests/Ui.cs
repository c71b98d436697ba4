using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Revit.Archive.Tests
{
    /// <summary>
    /// Answers the add-in's dialogs as a user would. A timer that ticks inside their modal loops finds each
    /// new form; message boxes are recorded and answered, other forms get the action the test gave for
    /// their type. A form nobody answers is closed after a while, so no test hangs.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        static readonly Type MessageBoxForm = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
        readonly Timer timer = new Timer { Interval = 50 };
        readonly Dictionary<Type, Action<Form>> actions = new Dictionary<Type, Action<Form>>();
        readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();

        /// <summary>Texts of the message boxes shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>Answers for the next message boxes (button text such as "No"); the first button otherwise.</summary>
        public readonly Queue<string> Answers = new Queue<string>();

        /// <summary>Forms that nobody answered, closed by the timer.</summary>
        public readonly List<string> Unanswered = new List<string>();

        static Ui()
        {
            // As in the host stand-in: Mono's WCF client would wait for a reply posted to the blocked UI thread.
            WindowsFormsSynchronizationContext.AutoInstall = false;
        }

        public Ui()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        public Ui On<T>(Action<T> action) where T : Form
        {
            actions[typeof(T)] = f => action((T)f);
            return this;
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.IsHandleCreated)
                    continue;
                if (seen.ContainsKey(f))
                {
                    if ((DateTime.Now - seen[f]).TotalSeconds > 20)
                    {
                        Unanswered.Add(f.GetType().Name + ": " + f.Text);
                        f.Close();
                    }
                    continue;
                }
                seen[f] = DateTime.Now;
                if (f.GetType() == MessageBoxForm)
                {
                    Messages.Add((string)MessageBoxForm.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
                    Button button = f.Controls.OfType<Button>().FirstOrDefault(b => answer == null || b.Text == answer);
                    button.PerformClick();
                }
                else if (actions.ContainsKey(f.GetType()))
                {
                    Action<Form> action = actions[f.GetType()];
                    // Posted, not run here: the action may open a dialog, and the timer does not tick inside its own handler.
                    f.BeginInvoke(new MethodInvoker(() => action(f)));
                }
            }
        }

        /// <summary>Pumps messages until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>A private control or field of a form, by name.</summary>
        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Calls a private handler of a form, as its control's event would.</summary>
        public static void Call(object owner, string handler, params object[] args)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
