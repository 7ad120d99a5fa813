using System;

namespace GfiAppFramework
{
    /// <summary>
    /// What a page can ask of the host that shows it.
    /// </summary>
    public interface IFramework
    {
        object SendRequest(string senderId, string targetId, string method, bool select, params object[] args);
        object SendRequest(string senderId, string targetId, string method, bool select, bool load, params object[] args);
        GfiAppFramework.UI.PageControl GetPagePart(string id);
        void SetStatusBar(string text, int index, bool flag);
        void SetStatusBarEx(string text, byte flags);
        void ShowBottomNoteBar(string text, BottomNoteType type, EventHandler onClick);
        void HideBottomNoteBar();
        void GetBottomNoteBarInfo(out bool active, out string text, out BottomNoteType type);
    }

    public enum BottomNoteType { Information, Warning, Greyed }

    /// <summary>Marks a class that the host may show as a page.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class PageAttribute : Attribute
    {
    }

    /// <summary>Marks a class that the host may show as a part of a composite page.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class PagePartAttribute : Attribute
    {
    }
}

namespace GfiAppFramework.Utils
{
    /// <summary>Pages import this namespace (using GfiAppFramework.Utils); nothing in it is used.</summary>
    public static class NamespaceInfo
    {
    }
}
