// Stand-in for Microsoft Office's add-in host (Office + the VSTO loader): not rebuilt; a plain
// replacement that does Office's part for one run of an add-in against an in-memory document.
//
// How other applications plug in: OfficeHost is a partial class. An application adds a file
// OfficeHost.<App>.cs holding `static partial void Register<App>(Dictionary<string, Func<Mode>> modes)`
// (RegisterExcel / RegisterPowerPoint are declared below) that adds its mode name (e.g. "excel")
// with a factory for a subclass of OfficeHost.Mode. Nothing else here needs to change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace OfficeStandIn
{
    public static partial class OfficeHost
    {
        /// <summary>One Office application as the host sees it for a run.</summary>
        public abstract class Mode
        {
            /// <summary>The application object the add-in gets from GetHostItem(…, "Application").</summary>
            public abstract object Application { get; }
            /// <summary>The ribbon id Office passes to GetCustomUI.</summary>
            public abstract string RibbonId { get; }
            public abstract void Open(string path);
            /// <summary>Applies the --select argument (its form is the mode's own).</summary>
            public abstract void Select(string spec);
            /// <summary>The document's text as printed at the end of the run.</summary>
            public abstract string Text { get; }
            /// <summary>The Context of the IRibbonControl handed to callbacks (Office passes the active window).</summary>
            public virtual object Context { get { return null; } }
        }

        static partial void RegisterExcel(Dictionary<string, Func<Mode>> modes);
        static partial void RegisterPowerPoint(Dictionary<string, Func<Mode>> modes);

        private sealed class Services : IServiceProvider
        {
            private readonly object application;
            public Services(object application) { this.application = application; }
            public object GetService(Type serviceType)
            {
                return serviceType.IsInstanceOfType(application) ? application : null;
            }
        }

        private sealed class RibbonUI : IRibbonUI
        {
            public void InvalidateControl(string ControlID) { Console.Error.WriteLine("InvalidateControl " + ControlID); }
        }

        private sealed class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }
            public object Context { get; set; }
            public string Tag { get; set; }
        }

        /// <summary>
        /// Office's UI thread: awaits in the add-in come back here. A ribbon callback may return
        /// before its work is done (async), so after each one the host runs what comes back until
        /// nothing is queued and no pool thread is busy.
        /// </summary>
        private sealed class UiContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            public override void Post(SendOrPostCallback d, object state) { queue.Add(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state)
            {
                if (Current == this) { d(state); return; }
                using (var done = new ManualResetEventSlim()) {
                    queue.Add(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public void RunUntilIdle()
            {
                int quiet = 0;
                while (quiet < 4) {
                    Action action;
                    if (queue.TryTake(out action, 50)) {
                        action();
                        quiet = 0;
                        continue;
                    }
                    int maxWorker, maxIo, freeWorker, freeIo;
                    ThreadPool.GetMaxThreads(out maxWorker, out maxIo);
                    ThreadPool.GetAvailableThreads(out freeWorker, out freeIo);
                    quiet = maxWorker == freeWorker && maxIo == freeIo ? quiet + 1 : 0;
                }
            }
        }

        /// <summary>OfficeHost &lt;mode&gt; &lt;addin.dll&gt; &lt;document&gt; [--select spec] &lt;callback&gt;[:controlId[:arg…]] …</summary>
        public static int Run(string[] args)
        {
            var modes = new Dictionary<string, Func<Mode>>(StringComparer.OrdinalIgnoreCase);
            modes["word"] = () => new WordMode();   // OfficeHost.Word.cs
            RegisterExcel(modes);
            RegisterPowerPoint(modes);
            if (args.Length < 3 || !modes.ContainsKey(args[0])) {
                Console.Error.WriteLine("usage: OfficeHost " + string.Join("|", modes.Keys) + " <addin.dll> <document> [--select spec] <callback>[:controlId[:arg...]] ...");
                return 2;
            }
            var ui = new UiContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            AnswerMessageBoxes();   // OfficeHost.MessageBoxes.cs
            Mode mode = modes[args[0]]();
            mode.Open(Path.GetFullPath(args[2]));

            // The VSTO loader: find the startup class, create it with the application's factory, start it.
            Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(args[1]));
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Type addInType = types.First(t => typeof(AddInBase).IsAssignableFrom(t) && t.IsDefined(typeof(StartupObjectAttribute), false));
            ConstructorInfo ctor = addInType.GetConstructors().First(c => c.GetParameters().Length == 2);
            object factory = Activator.CreateInstance(ctor.GetParameters()[0].ParameterType);
            var addIn = (AddInBase)ctor.Invoke(new[] { factory, new Services(mode.Application) });
            addIn.Start();
            ui.RunUntilIdle();

            // Office: ask for the ribbon, take its XML, call onLoad.
            int failed = 0;
            IRibbonExtensibility ribbon = addIn.RequestRibbon();
            var xml = new List<XElement>();
            IRibbonUI ribbonUI = new RibbonUI();
            if (ribbon == null) {
                Console.Error.WriteLine("The add-in gave no ribbon.");
                failed = 1;
            }
            else {
                XElement root = XElement.Parse(ribbon.GetCustomUI(mode.RibbonId));
                xml.Add(root);
                string onLoad = (string)root.Attribute("onLoad");
                if (onLoad != null)
                    failed |= Call(ribbon, onLoad, null, new string[0], ribbonUI, xml);
            }

            int i = 3;
            if (args.Length > i + 1 && args[i] == "--select") {
                mode.Select(args[i + 1]);
                i += 2;
            }

            // The callbacks, by the names the ribbon XML (or XML a callback returned) gives.
            for (; i < args.Length && ribbon != null; i++) {
                string[] parts = args[i].Split(':');
                XElement control = xml.SelectMany(x => x.DescendantsAndSelf())
                    .FirstOrDefault(e => e.Attributes().Any(a => a.Value == parts[0])
                        && (parts.Length < 2 || (string)e.Attribute("id") == parts[1]));
                if (control == null) {
                    Console.Error.WriteLine(args[i] + ": no such callback in the ribbon XML");
                    failed = 1;
                    continue;
                }
                var ribbonControl = new RibbonControl { Id = (string)control.Attribute("id"), Tag = (string)control.Attribute("tag"), Context = mode.Context };
                failed |= Call(ribbon, parts[0], ribbonControl, parts.Skip(2).ToArray(), ribbonUI, xml);
                ui.RunUntilIdle();
            }

            Console.Write(mode.Text);
            addIn.Stop();
            ui.RunUntilIdle();
            return failed;
        }

        /// <summary>Calls one callback as Office does; prints what it returns.</summary>
        private static int Call(object ribbon, string name, IRibbonControl control, string[] rest, IRibbonUI ribbonUI, List<XElement> xml)
        {
            MethodInfo method = ribbon.GetType().GetMethod(name);
            if (method == null) {
                Console.Error.WriteLine(name + ": the ribbon object has no such method");
                return 1;
            }
            int next = 0;
            object[] values = method.GetParameters().Select(p =>
                p.ParameterType == typeof(IRibbonControl) ? control
                : p.ParameterType == typeof(IRibbonUI) ? ribbonUI
                : (object)Convert.ChangeType(rest[next++], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            object result;
            try { result = method.Invoke(ribbon, values); }
            catch (TargetInvocationException e) {
                Console.Error.WriteLine(name + ": " + e.InnerException);
                return 1;
            }
            if (method.ReturnType != typeof(void)) {
                Console.WriteLine(name + (control != null ? "(" + control.Id + ")" : "") + " = " + result);
                string text = result as string;
                if (text != null && text.TrimStart().StartsWith("<")) {
                    try { xml.Add(XElement.Parse(text)); } catch (System.Xml.XmlException) { }
                }
            }
            return 0;
        }
    }
}
