// Stand-in for the UIP application block (Microsoft.ApplicationBlocks.UIProcess): a task's state, the
// navigation graph read from the wizard's navigation config, the navigator and the view manager that
// holds the task's container. Written from how the wizard and its frame call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.ApplicationBlocks.UIProcess
{
    /// <summary>Arguments handed to a task when it starts.</summary>
    public class TaskArgumentsHolder
    {
    }

    /// <summary>The values of one task; a missing key reads as null.</summary>
    public class State
    {
        private readonly Hashtable items = new Hashtable();

        public State(Guid taskId)
        {
            TaskId = taskId;
        }

        public Guid TaskId { get; }

        /// <summary>The view the task shows now.</summary>
        public string CurrentView { get; set; }

        public object this[string key]
        {
            get { return items[key]; }
            set { items[key] = value; }
        }

        public bool Contains(string key)
        {
            return items.ContainsKey(key);
        }
    }

    /// <summary>
    /// The navigation config: the controller and container types and the named graphs of views.
    /// </summary>
    public class UIPConfiguration
    {
        private readonly Dictionary<string, NavigationGraph> graphs = new Dictionary<string, NavigationGraph>();

        public Type ControllerType { get; private set; }

        public Type ContainerType { get; private set; }

        /// <summary>Reads a config file; the types it names are loaded by their assembly-qualified names.</summary>
        public static UIPConfiguration Load(string path)
        {
            var root = XDocument.Load(path).Root;
            var types = root.Element("objectTypes");
            var config = new UIPConfiguration
            {
                ControllerType = Type.GetType((string)types.Element("controller").Attribute("type"), true),
                ContainerType = Type.GetType((string)types.Element("container").Attribute("type"), true),
            };
            foreach (var graph in root.Elements("navigationGraph"))
            {
                var nodes = graph.Elements("node").ToList();
                var navigation = new NavigationGraph((string)graph.Attribute("name"), (string)graph.Attribute("startView"), nodes.Select(n => (string)n.Attribute("view")).ToList());
                foreach (var node in nodes)
                    foreach (var to in node.Elements("navigateTo"))
                        navigation.AddTransition((string)node.Attribute("view"), (string)to.Attribute("navigateValue"), (string)to.Attribute("view"));
                config.graphs.Add(navigation.Name, navigation);
            }
            return config;
        }

        public NavigationGraph GetGraph(string name)
        {
            if (!graphs.TryGetValue(name, out var graph))
                throw new InvalidOperationException("The navigation config has no graph named " + name);
            return graph;
        }
    }

    /// <summary>A graph of views in page order and the navigate values that lead between them.</summary>
    public class NavigationGraph
    {
        private readonly Dictionary<string, string> transitions = new Dictionary<string, string>();

        public NavigationGraph(string name, string startView, IList<string> views)
        {
            Name = name;
            StartView = startView;
            Views = views;
        }

        public string Name { get; }

        public string StartView { get; }

        public IList<string> Views { get; }

        public void AddTransition(string view, string navigateValue, string target)
        {
            transitions[view + "\n" + navigateValue] = target;
        }

        /// <summary>The view that navigateValue leads to from view, or null.</summary>
        public string Target(string view, string navigateValue)
        {
            return transitions.TryGetValue(view + "\n" + navigateValue, out var target) ? target : null;
        }
    }

    /// <summary>What the view manager needs of a task's container view.</summary>
    public interface IContainerView
    {
        void ShowView(string view, int pageNumber, int pageCount, ControllerBase controller);

        void PropertyStored(string name, object value);
    }

    /// <summary>
    /// Holds a task's container and the properties stored for it; the container sees each stored
    /// property, also those stored before it was made.
    /// </summary>
    public class ViewManager
    {
        private readonly Navigator navigator;
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        private Control container;

        internal ViewManager(Navigator navigator)
        {
            this.navigator = navigator;
        }

        /// <summary>The task's container, made on first use from the config's container type.</summary>
        public Control GetContainer(Guid taskId)
        {
            CheckTask(taskId);
            if (container == null)
            {
                container = (Control)Activator.CreateInstance(navigator.Configuration.ContainerType);
                foreach (var property in properties.ToList())
                    ((IContainerView)container).PropertyStored(property.Key, property.Value);
            }
            return container;
        }

        public void StoreProperty(Guid taskId, string name, object value)
        {
            CheckTask(taskId);
            properties[name] = value;
            (container as IContainerView)?.PropertyStored(name, value);
        }

        public object GetProperty(Guid taskId, string name)
        {
            CheckTask(taskId);
            return properties.TryGetValue(name, out var value) ? value : null;
        }

        internal void ActivateView(string view)
        {
            var views = navigator.Graph.Views;
            ((IContainerView)GetContainer(navigator.CurrentState.TaskId)).ShowView(view, views.IndexOf(view) + 1, views.Count, navigator.Controller);
        }

        private void CheckTask(Guid taskId)
        {
            if (taskId != navigator.CurrentState.TaskId)
                throw new ArgumentException("Unknown task " + taskId);
        }
    }

    /// <summary>Moves a task between the views of its navigation graph.</summary>
    public class Navigator
    {
        public Navigator(UIPConfiguration configuration, State state)
        {
            Configuration = configuration;
            CurrentState = state;
            ViewManager = new ViewManager(this);
        }

        public UIPConfiguration Configuration { get; }

        public State CurrentState { get; }

        public ViewManager ViewManager { get; }

        public NavigationGraph Graph { get; private set; }

        public ControllerBase Controller { get; private set; }

        /// <summary>Starts the graph for the task's controller at its start view.</summary>
        public void Start(string graphName, ControllerBase controller)
        {
            Graph = Configuration.GetGraph(graphName);
            Controller = controller;
            CurrentState.CurrentView = Graph.StartView;
            ViewManager.ActivateView(Graph.StartView);
        }

        /// <summary>Shows the view that navigateValue leads to from the current one.</summary>
        public void Navigate(string navigateValue)
        {
            var target = Graph.Target(CurrentState.CurrentView, navigateValue);
            if (target == null)
                throw new InvalidOperationException("No view follows " + CurrentState.CurrentView + " on " + navigateValue);
            CurrentState.CurrentView = target;
            ViewManager.ActivateView(target);
        }

        /// <summary>True when navigateValue leads somewhere from the current view.</summary>
        public bool CanNavigate(string navigateValue)
        {
            return Graph != null && Graph.Target(CurrentState.CurrentView, navigateValue) != null;
        }
    }

    /// <summary>The controller of a task.</summary>
    public abstract class ControllerBase
    {
        protected ControllerBase(Navigator navigator)
        {
            Navigator = navigator;
        }

        public Navigator Navigator { get; }

        public State State { get { return Navigator.CurrentState; } }

        public virtual void EnterTask(TaskArgumentsHolder taskArguments)
        {
        }

        /// <summary>Ends the task: its event handlers are dropped.</summary>
        public virtual void CompleteTask()
        {
            UIPManager.RemoveEventHandlers(State.TaskId);
        }
    }

    /// <summary>Tells the parties of a task that its state changed.</summary>
    public static class UIPManager
    {
        private static readonly Dictionary<Guid, Action<State>> handlers = new Dictionary<Guid, Action<State>>();

        public static void AddEventHandler(Guid taskId, Action<State> handler)
        {
            lock (handlers)
                handlers[taskId] = handlers.TryGetValue(taskId, out var existing) ? existing + handler : handler;
        }

        internal static void RemoveEventHandlers(Guid taskId)
        {
            lock (handlers)
                handlers.Remove(taskId);
        }

        public static void InvokeEventHandlers(State state)
        {
            Action<State> handler;
            lock (handlers)
                handlers.TryGetValue(state.TaskId, out handler);
            handler?.Invoke(state);
        }
    }
}
