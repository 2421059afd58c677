using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    // Drives a form's own handlers on the test thread and answers the message boxes they open.
    internal static class PromptDialogs
    {
        internal static object Call(object form, string handler, params object[] args) =>
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

        internal static object Field(object form, string name) =>
            form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        // Runs action; each message box it opens is answered with answer. Returns the texts of the boxes.
        internal static List<string> Answering(DialogResult answer, Action action)
        {
            var boxes = new List<string>();
            // Mono's MessageBox is a form keeping its text in msgbox_text.
            Answering(f => f.GetType().Name == "MessageBoxForm", answer, box => boxes.Add((string)Field(box, "msgbox_text")), action);
            return boxes;
        }

        // Runs action; each form it opens that matches is handed to read, then given answer (a modal one closes on it).
        internal static void Answering(Func<Form, bool> matches, DialogResult answer, Action<Form> read, Action action)
        {
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(matches).ToList())
                    {
                        read(form);
                        form.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
        }

        // Pumps the form's messages until condition holds (or ten seconds pass).
        internal static bool Until(Func<bool> condition)
        {
            for (var end = DateTime.Now.AddSeconds(10); !condition(); Thread.Sleep(20))
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
            }
            return true;
        }
    }
}
