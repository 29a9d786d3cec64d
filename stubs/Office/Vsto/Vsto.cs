// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.VisualStudio.Tools.Applications.Runtime):
// not rebuilt; a plain replacement with the members the add-ins' designer files call. OfficeHost
// drives it the way the VSTO loader does.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>Marks the add-in's entry class (ThisAddIn).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }
        public int Index { get; }
    }
}

namespace Microsoft.Office.Tools
{
    /// <summary>Cached-data host; the stand-in has no document cache.</summary>
    public interface IDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostObject);
        void StartCaching(object hostObject, string memberName);
        void StopCaching(object hostObject, string memberName);
        bool IsCached(object hostObject, string memberName);
        bool NeedsFill(object hostObject, string memberName);
    }

    /// <summary>Creates the runtime's collections for an add-in.</summary>
    public class Factory
    {
        public Ribbon.RibbonFactory GetRibbonFactory() { return new Ribbon.RibbonFactory(); }

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, object container, string name, string identifier, object hostItem)
        {
            return new CustomTaskPaneCollection();
        }

        public SmartTagCollection CreateSmartTagCollection(IServiceProvider serviceProvider, object container, string name, string identifier, object hostItem)
        {
            return new SmartTagCollection();
        }
    }

    public class CustomTaskPaneCollection : IDisposable
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }

    public class SmartTagCollection : IDisposable
    {
        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }

    /// <summary>Base of ThisAddIn. The host creates the add-in with (factory, serviceProvider), then calls Start and Stop.</summary>
    public abstract class AddInBase
    {
        private readonly Factory factory;
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.factory = factory;
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected IDataHost DataHost { get { return null; } }

        /// <summary>Returns the host object the add-in asks for (the Office application).</summary>
        protected T GetHostItem<T>(Type type, string name)
        {
            return (T)serviceProvider.GetService(type);
        }

        protected virtual void Initialize() { }
        protected virtual void FinishInitialization() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject() { return null; }
        protected virtual void OnStartup() { Startup?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnShutdown() { Shutdown?.Invoke(this, EventArgs.Empty); }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>What the VSTO loader does on load: initialise, bind, start (fires Startup).</summary>
        public void Start()
        {
            Initialize();
            InitializeDataBindings();
            FinishInitialization();
        }

        /// <summary>What Office asks of the add-in after start-up: its ribbon object.</summary>
        public Microsoft.Office.Core.IRibbonExtensibility RequestRibbon() { return CreateRibbonExtensibilityObject(); }

        /// <summary>What the VSTO loader does on unload (fires Shutdown).</summary>
        public void Stop() { OnShutdown(); }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>Handed to the add-in's ThisRibbonCollection; the stand-in has no designer ribbons.</summary>
    public class RibbonFactory
    {
    }
}

namespace Microsoft.Office.Tools.Word
{
    public class ApplicationFactory : Microsoft.Office.Tools.Factory
    {
    }
}
