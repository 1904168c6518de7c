// Stand-in for Inventor's interop types (Autodesk Inventor can't be had here):
// the user interface manager, its events, commands and command bars, with only the members that the add-in uses.
namespace Inventor
{
	public interface UserInterfaceManager
	{
		Ribbons Ribbons { get; }
		Environments Environments { get; }
		InterfaceStyleEnum InterfaceStyle { get; }
		UserInterfaceEvents UserInterfaceEvents { get; }
	}

	public delegate void UserInterfaceEventsSink_OnResetCommandBarsEventHandler(ObjectsEnumerator CommandBars, NameValueMap Context);
	public delegate void UserInterfaceEventsSink_OnResetEnvironmentsEventHandler(ObjectsEnumerator Environments, NameValueMap Context);
	public delegate void UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler(NameValueMap Context);

	public interface UserInterfaceEvents
	{
		event UserInterfaceEventsSink_OnResetCommandBarsEventHandler OnResetCommandBars;
		event UserInterfaceEventsSink_OnResetEnvironmentsEventHandler OnResetEnvironments;
		event UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;
	}

	public interface CommandManager
	{
		ControlDefinitions ControlDefinitions { get; }
	}

	/// <summary>
	/// Inventor's CommandTypesEnum has further classifications; only the query-only one is kept
	/// here.
	/// </summary>
	public enum CommandTypesEnum
	{
		kQueryOnlyCmdType
	}

	public interface ControlDefinitions
	{
		/// <summary>
		/// Inventor's AddButtonDefinition also takes optional standard and large icons and a button
		/// display style, which this stub leaves out.
		/// </summary>
		ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId, string DescriptionText, string ToolTipText);
	}

	public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);

	public interface ButtonDefinition
	{
		event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
	}

	public interface CommandControls
	{
		void AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon, bool ShowText);
	}

	public interface PanelBar
	{
		CommandBar DefaultCommandBar { get; }
	}

	public interface CommandBar
	{
		CommandBarControls Controls { get; }
	}

	public interface CommandBarControls
	{
		void AddButton(ButtonDefinition ButtonDefinition);
	}
}
