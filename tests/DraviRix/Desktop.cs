using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Tests.DraviRix
{
    /// <summary>
    /// An operator for the dialogs and message boxes the code opens: on an X display (a new Xvfb
    /// when none is set), each dialog gets the next queued answer typed into its text boxes in tab
    /// order and then its accept button pressed; dialogs left without an answer and message boxes
    /// are closed.
    /// </summary>
    internal static class Desktop
    {
        private static readonly ConcurrentQueue<string[]> answers = new ConcurrentQueue<string[]>();
        private static readonly HashSet<Form> busy = new HashSet<Form>();
        private static Process xvfb;

        static Desktop()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                // The shell stops it when this process goes and its input closes.
                xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp & read line; kill $!\"")
                    { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
                Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
            }
            new Thread(Operate) { IsBackground = true }.Start();
        }

        /// <summary>Runs the action on a window thread of its own, answering its dialogs with the given texts in turn.</summary>
        public static void Run(Action action, params string[][] dialogAnswers)
        {
            foreach (string[] answer in dialogAnswers)
                answers.Enqueue(answer);
            Exception error = null;
            Thread thread = new Thread(() => { try { action(); } catch (Exception e) { error = e; } });
            thread.Start();
            thread.Join();
            string[] unused;
            while (answers.TryDequeue(out unused)) { }
            if (error != null)
                throw new AggregateException(error);
        }

        private static void Operate()
        {
            while (true)
            {
                Thread.Sleep(50);
                Form[] open;
                try { open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (Form form in open)
                {
                    lock (busy)
                        if (!busy.Add(form))
                            continue;
                    string[] answer = null;
                    bool answering = form.GetType().Name != "MessageBoxForm" && answers.TryDequeue(out answer);
                    form.BeginInvoke((Action)(() =>
                    {
                        if (answering)
                        {
                            TextBox[] boxes = form.Controls.OfType<TextBox>().OrderBy(b => b.TabIndex).ToArray();
                            for (int i = 0; i < boxes.Length; i++)
                                boxes[i].Text = answer[i];
                            form.AcceptButton.PerformClick();
                        }
                        else
                            form.Close();
                        lock (busy)
                            busy.Remove(form);
                    }));
                }
            }
        }
    }
}
