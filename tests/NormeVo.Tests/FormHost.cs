using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

// Windows Forms under Mono takes one UI thread at a time: test classes that show forms run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NormeVo.Tests
{
    /// <summary>
    /// A real main window, shown under Xvfb, whose handlers the tests call as the designer wires them.
    /// Modal dialogs opened meanwhile are closed and their captions kept in Dialogs.
    /// </summary>
    internal sealed class FormHost : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        public readonly Form1 Form = new Form1();
        public readonly List<string> Dialogs = new List<string>();
        private readonly Timer dialogCloser = new Timer { Interval = 100 };

        public FormHost()
        {
            dialogCloser.Tick += delegate
            {
                foreach (Form open in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (open != Form && open.Modal && OnDialog(open))
                    {
                        Dialogs.Add(open.Text);
                        open.Close();
                    }
                }
            };
            dialogCloser.Start();
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Decides what to do with a modal dialog before it is closed; false leaves it open.
        /// </summary>
        public Func<Form, bool> OnDialog = dialog => true;

        public object Call(string method, params object[] args)
        {
            try
            {
                return typeof(Form1).GetMethod(method, Any).Invoke(Form, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Form1).GetField(field, Any).GetValue(Form);
        }

        public void Set(string field, object value)
        {
            typeof(Form1).GetField(field, Any).SetValue(Form, value);
        }

        public void Dispose()
        {
            dialogCloser.Dispose();
            Form.Close();
            Form.Dispose();
        }
    }

    internal static class FormCollectionExtensions
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
            {
                yield return form;
            }
        }
    }
}
