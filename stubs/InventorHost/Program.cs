// Stand-in for Autodesk Inventor: opens a document from this stand-in's XML, loads the add-in the way
// Inventor does (its .addin manifest, the class whose Guid is the ClassId, Activate) and shows a window
// with the buttons the add-in placed. "--classic" chooses the classic interface instead of the ribbon.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Inventor;

namespace InventorHost
{
    public class InventorApplication : Inventor.Application, ApplicationAddInSite
    {
        public Document ActiveDocument { get; set; }
        public UserInterfaceManager UserInterfaceManager { get; } = new UserInterfaceManager();
        public CommandManager CommandManager { get; } = new CommandManager();
        public Inventor.Application Application => this;
        Inventor.Document Inventor.Application.ActiveDocument => ActiveDocument;
        Inventor.CommandManager Inventor.Application.CommandManager => CommandManager;
        Inventor.UserInterfaceManager Inventor.Application.UserInterfaceManager =>
            (Inventor.UserInterfaceManager)InterfaceProxy.For(typeof(Inventor.UserInterfaceManager), UserInterfaceManager);

        public ApplicationAddInServer LoadAddIn(string manifestPath)
        {
            XElement manifest = XElement.Load(manifestPath);
            Guid classId = Guid.Parse((string)manifest.Element("ClassId"));
            System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(
                Path.Combine(Path.GetDirectoryName(manifestPath), (string)manifest.Element("Assembly")));
            Type type = assembly.GetTypes().Single(candidate => candidate.IsClass && candidate.GUID == classId);
            ApplicationAddInServer addIn = (ApplicationAddInServer)Activator.CreateInstance(type);
            // FirstTime is always true here, whereas Inventor passes true only when the add-in is
            // loaded for the first time.
            addIn.Activate(this, true);
            return addIn;
        }
    }

    public class InventorWindow : Form
    {
        public InventorApplication InventorApplication { get; }
        private readonly ApplicationAddInServer mAddIn;
        private readonly FlowLayoutPanel mTools = new FlowLayoutPanel { Dock = DockStyle.Fill };

        public InventorWindow(InventorApplication application, ApplicationAddInServer addIn)
        {
            InventorApplication = application;
            mAddIn = addIn;
            Text = "Inventor stand-in - " + application.ActiveDocument.DisplayName;
            Button reset = new Button { Text = "Reset", Dock = DockStyle.Bottom };
            reset.Click += (sender, e) => { application.UserInterfaceManager.Reset(); ShowTools(); };
            Controls.Add(mTools);
            Controls.Add(reset);
            Controls.Add(new Label { Text = application.ActiveDocument.DisplayName, Dock = DockStyle.Top });
            ShowTools();
        }

        // What Deactivate threw: it releases COM objects, and the stand-in's are managed ones.
        public Exception DeactivateError { get; private set; }

        public void ShowTools()
        {
            mTools.Controls.Clear();
            foreach (var place in InventorApplication.UserInterfaceManager.Places())
            {
                foreach (ButtonDefinition definition in place.Controls)
                {
                    Button button = new Button { Text = place.Place + ": " + definition.DisplayName, AutoSize = true };
                    button.Click += (sender, e) => definition.Execute();
                    mTools.Controls.Add(button);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                mAddIn.Deactivate();
            }
            catch (ArgumentException exception)
            {
                DeactivateError = exception;
                Console.Error.WriteLine("Deactivate: " + exception.Message);
            }
            base.OnFormClosed(e);
        }

        // Opens the document in the ribbon or classic interface and loads the add-in beside this program.
        public static InventorWindow Open(string documentPath, bool classic)
        {
            InventorApplication application = new InventorApplication();
            application.UserInterfaceManager.InterfaceStyle = classic ? "kClassicInterface" : "kRibbonInterface";
            application.ActiveDocument = DocumentFile.Load(documentPath);
            ApplicationAddInServer addIn = application.LoadAddIn(Directory.GetFiles(
                AppDomain.CurrentDomain.BaseDirectory, "*.addin").Single());
            return new InventorWindow(application, addIn);
        }

        [STAThread]
        public static void Main(string[] args)
        {
            System.Windows.Forms.Application.Run(Open(args.First(arg => !arg.StartsWith("--")), args.Contains("--classic")));
        }
    }
}
