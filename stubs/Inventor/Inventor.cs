// Stand-in for Inventor's API (Inventor, a CAD system, is not rebuilt here): only the members that
// the add-in and the stand-in host call, holding the state in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    public interface ApplicationAddInServer
    {
        void Activate(ApplicationAddInSite addInSiteObject, bool firstTime);
        void Deactivate();
    }

    public class ApplicationAddInSite
    {
        public ApplicationAddInSite(Application application) => Application = application;
        public Application Application { get; }
    }

    public class Application
    {
        public Application() => Documents = new Documents(this);
        public Documents Documents { get; }
        public Document ActiveDocument { get; internal set; }
        public int MainFrameHWND { get; set; }
        public CommandManager CommandManager { get; } = new CommandManager();
        public UserInterfaceManager UserInterfaceManager { get; } = new UserInterfaceManager();
    }

    public class Documents : IEnumerable<Document>
    {
        private readonly Application application;
        private readonly List<Document> documents = new();
        internal Documents(Application application) => this.application = application;

        /// <summary>Opens a document; a visible one gets a view and becomes the active document.</summary>
        public Document Open(string FullDocumentName, bool OpenVisible = true)
        {
            var document = new Document(this, FullDocumentName);
            documents.Add(document);
            if (OpenVisible)
            {
                document.Views.Count = 1;
                document.Activate();
            }
            return document;
        }

        internal void Remove(Document document)
        {
            documents.Remove(document);
            if (application.ActiveDocument == document)
                application.ActiveDocument = documents.LastOrDefault(d => d.Views.Count > 0);
        }

        internal void Activate(Document document) => application.ActiveDocument = document;

        /// <summary>
        /// Enumerates a copy of the list, so closing documents during enumeration does not break
        /// it; the real Inventor collection is live.
        /// </summary>
        public IEnumerator<Document> GetEnumerator() => documents.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Document
    {
        private readonly Documents owner;
        internal Document(Documents owner, string fullFileName)
        {
            this.owner = owner;
            FullFileName = fullFileName;
        }

        public string FullFileName { get; }
        public Views Views { get; } = new Views();
        public void Activate() => owner.Activate(this);
        public void Close(bool SkipSave = false) => owner.Remove(this);
    }

    public class Views
    {
        public int Count { get; internal set; }
    }

    public class NameValueMap
    {
    }

    public enum CommandTypesEnum
    {
        kNonShapeEditCmdType = 24,
    }

    public class CommandManager
    {
        public ControlDefinitions ControlDefinitions { get; } = new ControlDefinitions();
    }

    public class ControlDefinitions
    {
        /// <summary>
        /// Keeps only the display name; the internal name, classification, client id, description
        /// and tooltip are dropped, whereas Inventor's ButtonDefinition keeps them as properties.
        /// </summary>
        public ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification,
            object ClientId = null, string DescriptionText = "", string ToolTipText = "")
        {
            return new ButtonDefinition(DisplayName);
        }
    }

    public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);

    public class ButtonDefinition
    {
        internal ButtonDefinition(string displayName) => DisplayName = displayName;

        public string DisplayName { get; }
        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;

        /// <summary>Runs the command, as a click on its button does.</summary>
        public void Execute() => OnExecute?.Invoke(new NameValueMap());
    }

    public class UserInterfaceManager
    {
        public NamedItems<Ribbon> Ribbons { get; } = new NamedItems<Ribbon>();
    }

    public class Ribbon
    {
        public NamedItems<RibbonTab> RibbonTabs { get; } = new NamedItems<RibbonTab>();
    }

    public class RibbonTab
    {
        public RibbonPanels RibbonPanels { get; } = new RibbonPanels();
    }

    /// <summary>Inventor's ribbons and tabs, found by internal name; the stand-in makes one on first use.</summary>
    public class NamedItems<T> : IEnumerable<T> where T : new()
    {
        private readonly Dictionary<string, T> items = new();

        /// <summary>
        /// Any name gives an item here, made empty on first use; Inventor has only its own ribbons
        /// and tabs.
        /// </summary>
        public T this[string InternalName] =>
            items.TryGetValue(InternalName, out var item) ? item : items[InternalName] = new T();

        public IEnumerator<T> GetEnumerator() => items.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RibbonPanels : List<RibbonPanel>
    {
        /// <summary>
        /// All three arguments are ignored; a real RibbonPanel keeps its display and internal
        /// names.
        /// </summary>
        public RibbonPanel Add(string DisplayName, string InternalName, string ClientId)
        {
            var panel = new RibbonPanel();
            Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        public CommandControls CommandControls { get; } = new CommandControls();
    }

    public class CommandControls : List<ButtonDefinition>
    {
        public void AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false) => Add(ButtonDefinition);
    }
}
