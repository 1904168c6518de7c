// Stand-in for Autodesk Inventor's user interface: ribbons, environments and command bars
// that hold the buttons add-ins place, and the events Inventor raises when they are reset.
using System.Collections.Generic;
using Inventor;

namespace InventorHost
{
    public class Ribbons : Dictionary<string, Ribbon>, Inventor.Ribbons
    {
        /// <summary>
        /// The index is cast to string, so a numeric index fails here, whereas Inventor's Ribbons
        /// collection also accepts a number as well as a name.
        /// </summary>
        Inventor.Ribbon Inventor.Ribbons.this[object index] => this[(string)index];
    }

    public class RibbonTabs : Dictionary<string, RibbonTab>, Inventor.RibbonTabs
    {
        Inventor.RibbonTab Inventor.RibbonTabs.this[object index] => this[(string)index];
    }

    // Reaches the add-in as Inventor.Environments through InterfaceProxy.
    public class Environments : Dictionary<string, Environment>
    {
        public Environment this[object index] => base[(string)index];
    }

    public class Ribbon : Inventor.Ribbon
    {
        public RibbonTabs RibbonTabs { get; } = new RibbonTabs { { "id_AddInsTab", new RibbonTab() } };
        Inventor.RibbonTabs Inventor.Ribbon.RibbonTabs => RibbonTabs;
    }

    public class RibbonTab : Inventor.RibbonTab
    {
        public RibbonPanels RibbonPanels { get; } = new RibbonPanels();
        Inventor.RibbonPanels Inventor.RibbonTab.RibbonPanels => RibbonPanels;
    }

    public class RibbonPanels : Items<RibbonPanel>, Inventor.RibbonPanels
    {
        public Inventor.RibbonPanel Add(string displayName, string internalName, string clientId,
            string targetPanelInternalName, bool insertBeforeTargetPanel)
        {
            // The clientId and target panel arguments are ignored and the panel is always
            // appended, whereas Inventor places it before or after the named target panel.
            RibbonPanel panel = new RibbonPanel { DisplayName = displayName, InternalName = internalName };
            Add(panel);
            return panel;
        }
    }

    public class RibbonPanel : Inventor.RibbonPanel
    {
        public string DisplayName, InternalName;
        public Controls CommandControls { get; } = new Controls();
        Inventor.CommandControls Inventor.RibbonPanel.CommandControls => CommandControls;
    }

    // The buttons placed on a ribbon panel or a command bar.
    public class Controls : List<ButtonDefinition>, CommandControls, CommandBarControls
    {
        /// <summary>
        /// The useLargeIcon and showText arguments are ignored here, whereas in Inventor they set
        /// the button's icon size and whether its text is shown.
        /// </summary>
        public void AddButton(Inventor.ButtonDefinition buttonDefinition, bool useLargeIcon, bool showText)
        {
            Add((ButtonDefinition)buttonDefinition);
        }

        public void AddButton(Inventor.ButtonDefinition buttonDefinition)
        {
            Add((ButtonDefinition)buttonDefinition);
        }
    }

    public class Environment : PanelBar
    {
        public CommandBar DefaultCommandBar { get; } = new CommandBar();
        public PanelBar PanelBar => this;
        Inventor.CommandBar Inventor.PanelBar.DefaultCommandBar => DefaultCommandBar;
    }

    public class CommandBar : Inventor.CommandBar
    {
        public Controls Controls { get; } = new Controls();
        CommandBarControls Inventor.CommandBar.Controls => Controls;
    }

    public class NameValueMap : Inventor.NameValueMap { }

    public class ButtonDefinition : Inventor.ButtonDefinition
    {
        public string DisplayName, InternalName;

        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;

        public void Execute()
        {
            OnExecute?.Invoke(new NameValueMap());
        }
    }

    public class CommandManager : Inventor.CommandManager
    {
        public ControlDefinitions ControlDefinitions { get; } = new ControlDefinitions();
        Inventor.ControlDefinitions Inventor.CommandManager.ControlDefinitions => ControlDefinitions;
    }

    public class ControlDefinitions : Items<ButtonDefinition>, Inventor.ControlDefinitions
    {

        public Inventor.ButtonDefinition AddButtonDefinition(string displayName, string internalName,
            CommandTypesEnum classification, object clientId, string descriptionText, string toolTipText)
        {
            // Only the two names are kept, whereas Inventor also stores the classification,
            // description and tooltip on the definition.
            ButtonDefinition button = new ButtonDefinition { DisplayName = displayName, InternalName = internalName };
            Add(button);
            return button;
        }
    }

    // Reaches the add-in as Inventor.UserInterfaceManager through InterfaceProxy.
    public class UserInterfaceManager : UserInterfaceEvents
    {
        public Ribbons Ribbons { get; } = new Ribbons { { "Assembly", new Ribbon() }, { "Part", new Ribbon() } };
        public Environments Environments { get; } = new Environments { { "AMxAssemblyEnvironment", new Environment() } };
        public string InterfaceStyle { get; set; } = "kRibbonInterface";
        public UserInterfaceEvents UserInterfaceEvents => this;

        public event UserInterfaceEventsSink_OnResetCommandBarsEventHandler OnResetCommandBars;
        public event UserInterfaceEventsSink_OnResetEnvironmentsEventHandler OnResetEnvironments;
        public event UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;

        // Each place that holds buttons: "ribbon/tab/panel", or an environment's command bar.
        public IEnumerable<(string Place, Controls Controls)> Places()
        {
            foreach (KeyValuePair<string, Ribbon> ribbon in Ribbons)
            {
                foreach (KeyValuePair<string, RibbonTab> tab in ribbon.Value.RibbonTabs)
                {
                    foreach (RibbonPanel panel in tab.Value.RibbonPanels)
                    {
                        yield return (ribbon.Key + "/" + tab.Key + "/" + panel.InternalName, panel.CommandControls);
                    }
                }
            }
            foreach (KeyValuePair<string, Environment> environment in Environments)
            {
                yield return (environment.Key, environment.Value.DefaultCommandBar.Controls);
            }
        }

        // Clears what add-ins placed and tells them, as Inventor does when its user interface is reset.
        public void Reset()
        {
            foreach (Ribbon ribbon in Ribbons.Values)
            {
                foreach (RibbonTab tab in ribbon.RibbonTabs.Values)
                {
                    tab.RibbonPanels.Clear();
                }
            }
            ObjectsEnumerator commandBars = new ObjectsEnumerator();
            ObjectsEnumerator environments = new ObjectsEnumerator();
            foreach (Environment environment in Environments.Values)
            {
                environment.DefaultCommandBar.Controls.Clear();
                commandBars.Add(environment.DefaultCommandBar);
                environments.Add(environment);
            }

            if (InterfaceStyle == "kRibbonInterface")
            {
                OnResetRibbonInterface?.Invoke(new NameValueMap());
            }
            else
            {
                OnResetCommandBars?.Invoke(commandBars, new NameValueMap());
                OnResetEnvironments?.Invoke(environments, new NameValueMap());
            }
        }
    }
}
