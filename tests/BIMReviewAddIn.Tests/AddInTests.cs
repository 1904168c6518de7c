using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using InventorHost;
using Xunit;

public class AddInTests
{
    private const string Plate = @"<Part Name='Plate.ipt'>
        <PropertySet>
          <Property Name='Part Number' Value='PL-10' />
          <Property Name='Mass' Type='double' Value='2450' />
          <Property Name='Creation Time' Type='date' Value='2026-03-01T10:00:00' />
          <Property Name='Defer Updates' Type='bool' Value='true' />
          <Property Name='Parameterized Template' Value='no' />
          <Property Name='Thumbnail' Value='image' />
          <Property Name='Finish' Value='Painted' />
        </PropertySet>
        <Parameter Name='Length' Value='20' />
        <Parameter Name='Width' Value='1.25' />
        <Body Vertices='0 0 0  1 0 0  0 1 0' Indices='1 2 3' />
      </Part>";

    /// <summary>
    /// Leg carries three facet sets and a colour at half opacity; Motor is marked BOUGHT-OUT and
    /// holds two parts.
    /// </summary>
    private const string Frame = @"<Assembly Name='Frame.iam'>
        <Occurrence Name='Bracket:1' Matrix='1 0 0 5  0 1 0 0  0 0 1 0  0 0 0 1'>
          <Assembly Name='Bracket.iam'>
            <Occurrence Name='Leg:1' Matrix='0 -1 0 0  1 0 0 2  0 0 1 0  0 0 0 1' Color='10 20 30' Opacity='0.5'>
              <Part Name='Leg.ipt'>
                <Body Vertices='0 0 0  1 0 0  0 1 0' Indices='1 2 3'>
                  <Facets Tolerance='0.05' Vertices='0 0 0  1 0 0  0 1 0' Indices='1 2 3' />
                  <Facets Tolerance='0.2' Vertices='0 0 0  2 0 0  0 2 0' Indices='1 2 3' />
                  <Facets Tolerance='0.1' Vertices='0 0 0  1 0 0  0 1 0' Indices='1 2 3' />
                </Body>
              </Part>
            </Occurrence>
          </Assembly>
        </Occurrence>
        <Occurrence Name='Motor:1' Matrix='1 0 0 10  0 1 0 0  0 0 1 0  0 0 0 1' Color='90 90 90' Opacity='1'>
          <Assembly Name='Motor.iam'>
            <PropertySet><Property Name='BOUGHT-OUT' Value='YES' /></PropertySet>
            <Occurrence Name='Housing:1'><Part Name='Housing.ipt'><Body Vertices='0 0 0  1 0 0  0 1 0' Indices='1 2 3' /></Part></Occurrence>
            <Occurrence Name='Shaft:1' Matrix='1 0 0 0  0 1 0 0  0 0 1 3  0 0 0 1'>
              <Part Name='Shaft.ipt'><Body Vertices='0 0 0  1 0 0  0 1 0' Indices='1 2 3' /></Part>
            </Occurrence>
          </Assembly>
        </Occurrence>
      </Assembly>";

    private static readonly string[] RibbonButtons =
        { "Assembly/id_AddInsTab/BIMReviewAssemblyPanel: Export", "Part/id_AddInsTab/BIMReviewPartPanel: Export" };
    private static readonly string[] ClassicButtons = { "AMxAssemblyEnvironment: Export" };

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Activate_places_the_export_button(bool classic)
    {
        // With ribbons there is a button on both the assembly and the part panel; the classic
        // style has only one, in the assembly environment.
        InStandIn(Frame, classic, window =>
            Assert.Equal(classic ? ClassicButtons : RibbonButtons, ToolButtons(window).Select(button => button.Text)));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Resetting_the_user_interface_puts_the_button_back(bool classic)
    {
        InStandIn(Frame, classic, window =>
        {
            // After Reset the same buttons must be there, none lost and none doubled, so the
            // add-in has to place them again when the interface is reset.
            Buttons(window).Single(button => button.Text == "Reset").PerformClick();
            Assert.Equal(classic ? ClassicButtons : RibbonButtons, ToolButtons(window).Select(button => button.Text));
        });
    }

    [Fact]
    public void Export_of_a_part_writes_its_facets_dimensions_and_iproperties()
    {
        InStandIn(Plate, false, window =>
        {
            XElement model = Export(window, "Save").Element("Model");
            XElement entity = model.Elements("Entity").Single();

            Assert.Equal("Plate", (string)model.Attribute("Name"));
            // Skip(4).Take(4) is the second row, where the Y axis lands under p' = p * M, so the
            // model must turn Y onto Z.
            Assert.Equal("0 0 1 0", string.Join(" ", Cells(model.Attribute("Rotation")).Skip(4).Take(4)));
            Assert.Equal("0 1 2", (string)entity.Element("Body").Element("Face").Attribute("Indices"));
            Assert.Equal(3, entity.Element("Body").Elements("Vertex").Count());
            // Length 20 and Width 1.25 come out times 10, Mass 2450 divided by 1000, and Height is
            // added as 0; Parameterized Template and Thumbnail must be absent, as the dictionaries
            // are compared whole.
            Assert.Equal(new Dictionary<string, string>
            {
                { "Length", "200" }, { "Width", "12.5" }, { "Height", "0" }, { "Part Number", "PL-10" }, { "Mass", "2.45" },
                { "Creation Time", "2026-03-01T10:00:00" }, { "Defer Updates", "true" }, { "Finish", "Painted" }
            }, Attributes(entity));
        });
    }

    [Fact]
    public void Export_of_an_assembly_writes_nested_and_bought_out_assemblies()
    {
        InStandIn(Frame, false, window =>
        {
            XElement model = Export(window, "Save").Element("Model");
            XElement[] entities = model.Elements("Entity").ToArray();
            XElement[] assemblies = model.Elements("Assembly").ToArray();

            Assert.Equal(2, entities.Length);
            // Bracket's matrix times Leg's, both with the translation in the fourth column, gives
            // rows (0 -1 0 5), (1 0 0 2), (0 0 1 0), (0 0 0 1); transposed into Matrix4's
            // row-vector form, the translation (5 2 0) is in the fourth row.
            Assert.Equal("0 1 0 0 -1 0 0 0 0 0 1 0 5 2 0 1", (string)entities[0].Attribute("Matrix"));
            // ARGB in hex: opacity 0.5 gives alpha 7F (127 of 255), then red 10, green 20 and blue
            // 30 give 0A 14 1E; Motor's opacity 1 and grey 90 give FF5A5A5A.
            Assert.Equal("7F0A141E", (string)entities[0].Attribute("Color"));
            // Of Leg's facet sets only the one with tolerance 0.2, the coarsest, has a vertex at X
            // = 2.
            Assert.Equal(2, (double)entities[0].Element("Body").Elements("Vertex").ElementAt(1).Attribute("X"));
            Assert.Equal("1 0 0 0 0 1 0 0 0 0 1 0 0 0 0 1", (string)entities[1].Attribute("Matrix"));
            Assert.Equal("FF5A5A5A", (string)entities[1].Attribute("Color"));
            Assert.Equal("YES", Attributes(entities[1])["BOUGHT-OUT"]);
            // The bought-out Motor comes out as one entity with an identity matrix, Housing's and
            // Shaft's faces in one body and Shaft's indices shifted past Housing's three vertices.
            Assert.Equal(new[] { "0 1 2", "3 4 5" }, entities[1].Element("Body").Elements("Face").Select(face => (string)face.Attribute("Indices")));
            // The merged vertices are carried through Motor's and Shaft's matrices: Housing's (1 0
            // 0) becomes (11 0 0), and Shaft's points gain Z = 3.
            Assert.Equal(new[] { 10.0, 0, 0, 11, 0, 0, 10, 1, 0, 10, 0, 3, 11, 0, 3, 10, 1, 3 },
                entities[1].Element("Body").Elements("Vertex").SelectMany(vertex => vertex.Attributes().Select(axis => (double)axis)));

            // Assemblies refer to their parent and their entities by index: this one has parent 1
            // and holds entity 0, the Leg; the next has no parent and holds entity 1, the Motor.
            Assert.Equal("1", (string)assemblies[0].Attribute("Parent"));
            Assert.Equal("0", (string)assemblies[0].Attribute("Entities"));
            Assert.Null(assemblies[1].Attribute("Parent"));
            Assert.Equal("1", (string)assemblies[1].Attribute("Entities"));
        });
    }

    [Fact]
    public void Cancelling_the_save_dialog_writes_no_file()
    {
        InStandIn(Plate, false, window => Assert.Null(Export(window, "Cancel")));
    }

    [Fact]
    public void Closing_the_window_deactivates_the_add_in_which_releases_com_objects()
    {
        InStandIn(Plate, false, window =>
        {
            window.Close();
            Assert.Contains("ReleaseComObject", window.DeactivateError.StackTrace);
        });
    }

    // Opens the document in the stand-in as its Main does, and runs the test on the window's own thread.
    private static void InStandIn(string document, bool classic, Action<InventorWindow> test)
    {
        ExceptionDispatchInfo error = null;
        // The window, its dialogs and the test run on a thread of their own, while the test's
        // thread only waits.
        Thread thread = new Thread(() =>
        {
            try
            {
                string path = Path.GetTempFileName();
                File.WriteAllText(path, document);
                using (InventorWindow window = InventorWindow.Open(path, classic))
                {
                    window.Show();
                    test(window);
                }
            }
            catch (Exception exception)
            {
                // Captured here and rethrown after Join with its stack trace kept, so a failed
                // assertion fails the test itself.
                error = ExceptionDispatchInfo.Capture(exception);
            }
        });
        // Windows Forms and its dialogs need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        error?.Throw();
    }

    // Presses the first Export button, fills in the Save dialog's file name and presses its Save or Cancel button.
    // Returns the file written, or null when there is none.
    private static XElement Export(InventorWindow window, string answer)
    {
        // A fresh name, so a file found there can only have come from this export.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bswx");
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
            // PerformClick below does not return while the dialog is open, but the timer still
            // ticks in the dialog's message loop and answers it from there.
            timer.Tick += (sender, e) =>
            {
                // The dialog is whichever open form is not the window; stopping the timer first
                // keeps a later tick from answering twice.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form != window);
                if (dialog != null)
                {
                    timer.Stop();
                    // The file name box is the dialog's focused control.
                    dialog.ActiveControl.Text = path;
                    dialog.Controls.OfType<Button>().Single(button => button.Text == answer).PerformClick();
                }
            };
            timer.Start();
            ToolButtons(window).First().PerformClick();
        }
        return File.Exists(path) ? XElement.Load(path) : null;
    }

    private static IEnumerable<Button> Buttons(Control control)
    {
        // Walks the control tree depth first, each child's inner buttons ahead of the child
        // itself, which keeps the order fixed.
        return control.Controls.Cast<Control>().SelectMany(child => Buttons(child).Concat(child is Button ? new[] { (Button)child } : new Button[0]));
    }

    private static IEnumerable<Button> ToolButtons(InventorWindow window)
    {
        return Buttons(window).Where(button => button.Text != "Reset");
    }

    private static Dictionary<string, string> Attributes(XElement element)
    {
        // Maps each Attribute element's Name to its Value; a repeated name throws.
        return element.Elements("Attribute").ToDictionary(attribute => (string)attribute.Attribute("Name"), attribute => (string)attribute.Attribute("Value"));
    }

    private static IEnumerable<double> Cells(XAttribute cells)
    {
        // Parsed in the invariant culture and rounded to 9 places, so a residue such as cos(pi/2)
        // = 6.1e-17 reads as 0.
        return ((string)cells).Split(' ').Select(cell => Math.Round(double.Parse(cell, System.Globalization.CultureInfo.InvariantCulture), 9));
    }
}
