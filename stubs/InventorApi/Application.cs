// Stand-in for Inventor's interop types (Autodesk Inventor can't be had here):
// the application, its add-in contract and its documents, with only the members that the add-in uses.
namespace Inventor
{
	public interface ApplicationAddInServer
	{
		void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
		void Deactivate();
		void ExecuteCommand(int CommandID);
		object Automation { get; }
	}

	public interface ApplicationAddInSite
	{
		Application Application { get; }
	}

	public interface Application
	{
		Document ActiveDocument { get; }
		UserInterfaceManager UserInterfaceManager { get; }
		CommandManager CommandManager { get; }
	}

	public interface Document
	{
		string DisplayName { get; }
	}

	public interface AssemblyDocument
	{
		PropertySets PropertySets { get; }
		AssemblyComponentDefinition ComponentDefinition { get; }
	}

	public enum DocumentTypeEnum
	{
		kPartDocumentObject,
		kAssemblyDocumentObject
	}

	public enum ObjectTypeEnum
	{
	}

	public interface NameValueMap
	{
	}
}
