using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Program.Tests.Desktop
{
    /// <summary>
    /// A window of the desktop on its own STA thread with its message loop, as the program runs it.
    /// Test code runs on that thread through Run; each message box that the program shows is
    /// recorded as "caption: text" and answered with Answer, so the program's code runs unchanged.
    /// </summary>
    public sealed class DesktopUi : IDisposable
    {
        /// <summary>
        /// The condominium of the panel tests: records of its own on the central server stand-in,
        /// apart from those that other tests leave on the fixture's condominium.
        /// </summary>
        public const string Condo = "c0000000-0000-0000-0000-0000000000d1";

        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly Lazy<Control> Root = new Lazy<Control>(StartThread);
        private static DesktopUi _current;
        private readonly List<string> _messages = new List<string>();

        /// <summary>
        /// One window thread serves every test: Mono's WinForms keeps one message loop going, a
        /// second loop on a new thread does not get its posted work.
        /// </summary>
        private static Control StartThread()
        {
            Control root = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                OpenDisplay();
                root = new Control();
                root.CreateControl();
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => _current?.AnswerMessageBoxes();
                timer.Start();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return root;
        }

        /// <summary>
        /// Mono's X11 back end opens the display once, in a type initializer: when that one
        /// XOpenDisplay fails, as it now and then does on a loaded machine, no window can be made in
        /// the process again. Its instance is made here first, trying again while the display does
        /// not open; the back end then takes that instance.
        /// </summary>
        private static void OpenDisplay()
        {
            var x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    x11?.GetMethod("GetInstance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);
                    return;
                }
                catch (TargetInvocationException) when (attempt < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public DesktopUi(Func<Form> create)
        {
            _current = this;
            Form = (Form)Root.Value.Invoke((Func<Form>)(() => { var form = create(); form.Show(); return form; }));
        }

        public Form Form { get; private set; }
        public DialogResult Answer { get; set; } = DialogResult.Yes;
        public string[] Messages => Run(() => _messages.ToArray());

        /// <summary>A host window showing a panel created on the window's thread.</summary>
        public static DesktopUi Panel<T>(out T panel) where T : Control, new()
        {
            var ui = Panel(typeof(T), out var control);
            panel = (T)control;
            return ui;
        }

        public static DesktopUi Panel(Type type, out Control panel)
        {
            var ui = new DesktopUi(() => new Form { Size = new System.Drawing.Size(1100, 700) });
            panel = ui.Run(() => { var p = (Control)Activator.CreateInstance(type); p.Dock = DockStyle.Fill; ui.Form.Controls.Add(p); return p; });
            var loaded = panel;
            ui.Until(() => loaded.Enabled && Field<object>(loaded, "BiometryPluginCondo") != null, "painel carregado");
            return ui;
        }

        public T Run<T>(Func<T> code) => (T)Form.Invoke(code);

        public void Run(Action code) => Form.Invoke(code);

        /// <summary>Waits until the condition, read on the window's thread, holds.</summary>
        public void Until(Func<bool> condition, string what)
        {
            var end = DateTime.Now.AddSeconds(30);
            while (!Run(condition))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException($"{what}; mensagens: {string.Join(" | ", Messages)}");
                Thread.Sleep(50);
            }
        }

        /// <summary>Clicks a control as the user does: its Click event runs the handlers wired to it.</summary>
        public void Click(Control control) =>
            Run(() => typeof(Control).GetMethod("OnClick", Any).Invoke(control, new object[] { EventArgs.Empty }));

        /// <summary>Clicks without waiting, for a click that opens a modal window.</summary>
        public void Post(Control control) =>
            Form.BeginInvoke((Action)(() => typeof(Control).GetMethod("OnClick", Any).Invoke(control, new object[] { EventArgs.Empty })));

        /// <summary>Runs a handler of the program by name, on the window's thread.</summary>
        public void Handler(object owner, string name, object sender, EventArgs e) =>
            Run(() => owner.GetType().GetMethod(name, Any).Invoke(owner, new[] { sender, e }));

        public static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        private void AnswerMessageBoxes()
        {
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
            {
                var text = box.GetType().GetField("msgbox_text", Any)?.GetValue(box) as string;
                _messages.Add($"{box.Text}: {text}");
                box.DialogResult = Answer;
            }
        }

        public void Dispose() => Run(() => Form.Close());
    }

    /// <summary>
    /// A panel test on the panel tests' condominium (DesktopUi.Condo): the session's condominium
    /// while it runs, the fixture's again after it.
    /// </summary>
    public abstract class CondoPanelTests : IDisposable
    {
        protected const string ConId = DesktopUi.Condo;
        protected readonly Server.CentralServerFixture _central;

        protected CondoPanelTests(Server.CentralServerFixture central)
        {
            _central = central;
            Win.Common.WinAppContext.SelectedCondoId = ConId;
        }

        public void Dispose() => Win.Common.WinAppContext.SelectedCondoId = Server.CentralServerFixture.ConId;
    }
}
