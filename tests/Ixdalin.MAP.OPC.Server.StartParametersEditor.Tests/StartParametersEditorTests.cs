using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Ixdalin.MAP.OPC.Server.Config;
using Xunit;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Tests
{
    [Collection("editor")]
    public class StartParametersEditorTests
    {
        private static readonly string Bin = Path.GetDirectoryName(typeof(StartParametersEditorTests).Assembly.Location);

        /// <summary>
        ///     Writes the OPC server's shipped start-parameters file to path, its panel's config directory pointing at a
        ///     folder holding the given panel configuration (the editor's shipped one when none is given).
        /// </summary>
        private static string WriteStartParameters(string path, string panelConfig = null)
        {
            var configDir = EditorDriver.NewFolder();
            if (panelConfig == null)
            {
                File.Copy(Path.Combine(Bin, "Panel1", "ld_all_cfg_001.xml"), Path.Combine(configDir, "ld_all_cfg_001.xml"));
            }
            else
            {
                File.WriteAllText(Path.Combine(configDir, "ld_all_cfg_001.xml"), panelConfig);
            }

            var doc = new XmlDocument();
            doc.Load(Path.Combine(Bin, "StartParameters.xml"));
            ((XmlElement)doc.SelectSingleNode("mapopc/panels/panel")).SetAttribute("configdir", configDir);
            doc.Save(path);
            return configDir;
        }

        private static void Open(EditorDriver driver, MainForm form)
        {
            EditorDriver.Menu(form, "openToolStripMenuItem").PerformClick();
        }

        [Fact]
        public void PanelsAreListedAddedEditedRemovedAndTheSavedFileLoadsInTheOpcServer()
        {
            // the shipped file as it is: its panel's config directory "Panel1" lies beside the editor
            var file = Path.Combine(Bin, "EditorSaved.xml");
            File.Copy(Path.Combine(Bin, "StartParameters.xml"), file, true);
            List<string> listed = null;
            var driver = new EditorDriver().ChooseFile(file);
            driver.Run(
                form =>
                    {
                        Open(driver, form);
                        listed = driver.Find<TreeView>("panelsTreeView").Nodes.Cast<TreeNode>().Select(node => node.Text).ToList();

                        // add two panels, edit the first new one, remove the second
                        EditorDriver.Menu(form, "addPanelToolStripMenuItem").PerformClick();
                        driver.Find<TextBox>("tbIpAddress").Text = "127.0.0.1";
                        driver.Find<TextBox>("tbUserName").Text = "000001";
                        driver.Find<TextBox>("tbPassword").Text = "123456";
                        driver.Find<TextBox>("tbRealtimePort").Text = "6792";
                        driver.Find<TextBox>("tbConfigDir").Text = "Panel1";
                        driver.Find<TextBox>("tbPanelName").Text = "Panel2";
                        EditorDriver.Menu(form, "addPanelToolStripMenuItem").PerformClick();
                        EditorDriver.Menu(form, "deletePanelToolStripMenuItem").PerformClick();

                        // a state's number and a setting's value
                        var statesGrid = driver.Find<DataGridView>("statesGrid");
                        statesGrid.Rows.Cast<DataGridViewRow>().First(row => (string)row.Cells["Name"].Value == "armed").Cells["Value"].Value = 60;
                        var settingsGrid = driver.Find<DataGridView>("settingsGrid");
                        settingsGrid.Rows.Cast<DataGridViewRow>().First(row => (string)row.Cells["Name"].Value == "use da").Cells["Value"].Value = "False";
                        EditorDriver.Menu(form, "saveToolStripMenuItem").PerformClick();
                    });

            Assert.Equal(new[] { "Panel1" }, listed);
            var doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("60", doc.SelectSingleNode("mapopc/states/state[@name='armed']/@value").Value);
            Assert.Equal("False", doc.SelectSingleNode("mapopc/settings/setting[@name='use da']/@value").Value);
            Assert.NotNull(doc.SelectSingleNode("mapopc/commands/panel/command[@name='SetTime']/parameters/parameter[@name='Time'][@valuetype='datetime']"));

            using (var loader = new PanelLoader())
            {
                var panels = loader.LoadAllPanels();
                Assert.Equal(new[] { "Panel1", "Panel2" }, panels.Select(panel => panel.Name));
                var panel2 = panels[1];
                Assert.Equal("127.0.0.1", panel2.IPAddress);
                Assert.Equal(6792, panel2.RealtimePort);
                Assert.Equal(new[] { "Point1", "Point2", "Output1" }, panel2.Areas.Single().ChildDevices.Select(device => device.Name));
            }
        }

        [Fact]
        public void ALargeConfigurationIsSavedInTheBackgroundWholeAndLaterEditsOfTheShownPanelAreSavedToo()
        {
            // a panel configuration over 5 MB makes the editor save on its background worker
            var file = Path.Combine(EditorDriver.NewFolder(), "Startparameters.xml");
            WriteStartParameters(
                file,
                "<panelconfig><!--" + new string('x', 5200000) + "--><areas><area siid=\"1.1.Area.1.0\" name=\"Area1\"><devices>"
                + "<point siid=\"1.1.Point.00001.000\" name=\"Point1\" type=\"IntrusionPoint\" /></devices></area></areas></panelconfig>");
            var driver = new EditorDriver().ChooseFile(file);
            driver.Run(
                form =>
                    {
                        Open(driver, form);
                        var settingsGrid = driver.Find<DataGridView>("settingsGrid");
                        settingsGrid.Rows.Cast<DataGridViewRow>().First(row => (string)row.Cells["Name"].Value == "use da").Cells["Value"].Value = "False";
                        driver.PostToFormThread();
                        EditorDriver.Menu(form, "saveToolStripMenuItem").PerformClick();
                        while (driver.GetField<System.ComponentModel.BackgroundWorker>("bgw").IsBusy)
                        {
                            Application.DoEvents();
                        }

                        // the second save is still running when the driver closes the form
                        driver.Find<TextBox>("tbPanelName").Text = "Renamed";
                        driver.PostToFormThread();
                        EditorDriver.Menu(form, "saveToolStripMenuItem").PerformClick();
                    });

            var doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("False", doc.SelectSingleNode("mapopc/settings/setting[@name='use da']/@value").Value);
            Assert.Equal(new[] { "Renamed" }, doc.SelectNodes("mapopc/panels/panel/@name").Cast<XmlNode>().Select(node => node.Value));
        }

        [Fact]
        public void AnInvalidLicenseKeyShowsDemoModeAndIsSavedToTheFile()
        {
            var file = Path.Combine(EditorDriver.NewFolder(), "Startparameters.xml");
            WriteStartParameters(file);
            string demoText = null;
            string afterInvalidKey = null;
            var driver = new EditorDriver().ChooseFile(file).Type("Demo-1234");
            driver.Run(
                form =>
                    {
                        Open(driver, form);
                        var label = (ToolStripStatusLabel)typeof(MainForm).GetField("demoModeStatusLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        demoText = label.Text;
                        label.Text = string.Empty;
                        EditorDriver.Menu(form, "modifyToolStripMenuItem").PerformClick();
                        afterInvalidKey = label.Text;
                    });

            Assert.Equal("Demo mode", demoText);
            Assert.Equal("Demo mode", afterInvalidKey);
            var doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("Demo-1234", doc.SelectSingleNode("mapopc/license/key").InnerText);
        }

        [Fact]
        public void ProblemDevicesAreReportedLeftOutAndWrittenToTheProblemsFile()
        {
            var file = Path.Combine(EditorDriver.NewFolder(), "Startparameters.xml");
            WriteStartParameters(
                file,
                "<panelconfig><areas><area siid=\"1.1.Area.1.0\" name=\"Area1\"><devices>"
                + "<point siid=\"1.1.Point.00001.000\" name=\"Point1\" type=\"IntrusionPoint\" />"
                + "<point siid=\"1.1.Point.00002.000\" name=\"Laser\" type=\"LaserBarrier\" />"
                + "<camera siid=\"1.1.Camera.00001.000\" name=\"Cam\" type=\"Dome\" />"
                + "</devices></area></areas></panelconfig>");
            var driver = new EditorDriver().ChooseFile(file).Confirm();
            driver.Run(
                form =>
                    {
                        Open(driver, form);
                        driver.Find<TextBox>("tbSerialNo").Text = "2";
                        EditorDriver.Menu(form, "saveToolStripMenuItem").PerformClick();
                    });

            var message = driver.Messages.Last();
            Assert.Contains("Area1: point 'Laser' (1.1.Point.00002.000): unknown type 'LaserBarrier'", message);
            Assert.Contains("Area1: camera 'Cam' (1.1.Camera.00001.000): unknown device kind", message);
            var problems = File.ReadAllText("problems/problemdevices.txt");
            Assert.Contains("Laser", problems);
            Assert.Contains("Cam", problems);
            var doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal(new[] { "Point1" }, doc.SelectNodes("mapopc/panels/panel/areas/area/devices/*").Cast<XmlNode>().Select(node => node.Attributes["name"].Value));
        }

        [Fact]
        public void APanelWithoutItsConfigurationIsReportedAndLeftOut()
        {
            var file = Path.Combine(EditorDriver.NewFolder(), "Startparameters.xml");
            WriteStartParameters(file);
            var driver = new EditorDriver().ChooseFile(file).Confirm();
            driver.Run(
                form =>
                    {
                        Open(driver, form);
                        EditorDriver.Menu(form, "addPanelToolStripMenuItem").PerformClick();
                        EditorDriver.Menu(form, "saveToolStripMenuItem").PerformClick();
                    });

            Assert.Contains("not saved: Panel_2: ", driver.Messages.Last().Replace("\n", " ").Replace("\r", string.Empty));
            var doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal(new[] { "Panel1" }, doc.SelectNodes("mapopc/panels/panel/@name").Cast<XmlNode>().Select(node => node.Value));
        }
    }
}
