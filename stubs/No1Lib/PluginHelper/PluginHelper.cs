// Stand-in for the host program's plug-in contract (the host library is not available): what a
// plug-in implements, what the host's main window offers it, and the command object.
using System.Collections.Generic;
using System.Windows.Forms;

namespace No1Lib.PluginHelper
{
    public interface IMain
    {
        ToolStrip Toolbar { get; }
        ToolStripMenuItem ManagementItem { get; }
        /// <summary>Creates T, shows it as a page of the main window and returns it.</summary>
        T CreatePage<T>(string caption) where T : Control, new();
    }

    public interface IPlugin
    {
        void About();
        void Connect(IMain MainForm);
        string Description { get; }
        void Disconnect();
        PluginState GetState();
        string Guid { get; }
        void Init();
        bool IsSystem { get; }
        void Load();
        int LoadOrder { get; }
        string ModuleName { get; }
        void Options();
        string PluginName { get; }
        string PluginStatus { get; }
        void Register();
        string RegisteredTo { get; }
        List<ReminderObject> Reminder();
        void SendData(CrossDataObject obj);
        int Version { get; }
        string VersionStr { get; }
    }

    public enum PluginState
    {
        EXIT_NOTRETURN
    }

    public class ReminderObject
    {
    }

    /// <summary>A command sent between plug-ins: Data in, Return out.</summary>
    public class CrossDataObject
    {
        public object Data;
        public object Return;
    }
}
