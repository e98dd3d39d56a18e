using System.Collections.Generic;
using MapPanel;
using Xunit;

namespace Ixdalin.MAP.OPC.Server.Tests
{
    /// <summary>
    /// The MAP OPC server plug-in (018) in the stand-in OPC framework host against the stand-in panel: the start from
    /// the start-parameters file, the panel states as item values, and demo mode without a licence key. The shipped
    /// file's state numbers: normal 1, active 2, bypass 4, armed 6, disarmed 7, PE 25.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void Start_builds_the_item_tree_connects_the_panel_and_publishes_its_states_in_demo_mode()
        {
            using (var panel = new PanelServer(0, 0, "000001", "123456"))
            using (var host = new OpcHost(panel, new Dictionary<string, string>()))
            {
                host.WaitFor("STARTED");
                foreach (var item in new[] { "ITEM Panel1", "ITEM Panel1.Panel1 [Panel]", "ITEM Panel1.Connection [Panel]", "ITEM Panel1.Area1 [Area]",
                                             "ITEM Panel1.Area1 (ready to arm) [Area]", "ITEM Panel1.Point1 [Point]", "ITEM Panel1.Point2 [Point]",
                                             "ITEM Panel1.Output1 [Output]", "ITEM Error item [Error]" })
                {
                    Assert.Contains(item, host.Lines);
                }
                Assert.Contains(host.Lines, line => line.Contains("Runtime timer activated because of invalid or missing license"));

                host.WaitFor("DA Panel1.Connection = 25");
                host.WaitFor("DA Panel1.Area1 = 7");
                host.WaitFor("DA Panel1.Point1 = 1");
                host.WaitFor("DA Panel1.Output1 = 1");
            }
        }
    }

    public class CommandTests
    {
        [Fact]
        public void Commands_on_items_reach_the_panel_and_its_state_changes_come_back_as_item_values()
        {
            using (var panel = new PanelServer(0, 0, "000001", "123456"))
            using (var host = new OpcHost(panel, new Dictionary<string, string>()))
            {
                host.WaitFor("DA Panel1.Area1 = 7");
                host.WaitFor("DA Panel1.Output1 = 1");

                int from = host.Send("command Panel1.Area1 Arm");
                host.WaitFor("DA Panel1.Area1 = 6", from);
                Assert.NotEqual(0, panel.Panel.Areas[Panel.Key(Panel.Area1)].ArmingState);

                from = host.Send("command Panel1.Point1 BypassOn");
                host.WaitFor("DA Panel1.Point1 = 4", from);
                Assert.True(panel.Panel.Points[Panel.Key(Panel.Point1)].Bypassed);

                from = host.Send("command Panel1.Output1 Activate");
                host.WaitFor("DA Panel1.Output1 = 2", from);
                from = host.Send("command Panel1.Output1 Deactivate");
                host.WaitFor("DA Panel1.Output1 = 1", from);

                from = host.Send("command Panel1.Panel1 Disarm");
                host.WaitFor("DA Panel1.Area1 = 7", from);
                Assert.Equal(0, panel.Panel.Areas[Panel.Key(Panel.Area1)].ArmingState);

                // underscore = space; the panel keeps the time it is set to
                from = host.Send("command Panel1.Panel1 SetTime Time=2026-05-01_10:00:00");
                host.WaitFor("COMMAND Panel1.Panel1 SetTime passed", from);
                for (int i = 0; i < 50 && panel.Panel.TimeOffset == System.TimeSpan.Zero; i++)
                    System.Threading.Thread.Sleep(100);
                Assert.InRange(System.DateTime.Now + panel.Panel.TimeOffset, new System.DateTime(2026, 5, 1, 10, 0, 0), new System.DateTime(2026, 5, 1, 10, 1, 0));
            }
        }
    }

    public class EventTests
    {
        [Fact]
        public void Without_data_access_the_state_changes_are_fired_as_AE_events()
        {
            using (var panel = new PanelServer(0, 0, "000001", "123456"))
            using (var host = new OpcHost(panel, new Dictionary<string, string> { { "use da", "False" } }))
            {
                host.WaitFor("TEST 0");
                host.WaitFor("AE Panel1.Area1 = 7 (Basic Category)");
                Assert.DoesNotContain(host.Lines, line => line.StartsWith("DA "));

                int from = host.Send("command Panel1.Area1 Arm");
                host.WaitFor("AE Panel1.Area1 = 6 (Basic Category)", from);
            }
        }
    }
}

namespace Ixdalin.MAP.OPC.Server.Tests
{
    public class ConnectionTestTests
    {
        [Fact]
        public void With_execute_test_every_item_is_asked_for_its_state_after_authentication()
        {
            using (var panel = new PanelServer(0, 0, "000001", "123456"))
            using (var host = new OpcHost(panel, new Dictionary<string, string> { { "execute test", "True" } }))
            {
                host.WaitFor(line => line.Contains("Connection test of panel Panel1 started with 4 items"));
                host.WaitFor(line => line.Contains("Connection test of panel Panel1 passed: every item answered"));
                host.WaitFor("DA Panel1.Point2 = 1");
            }
        }
    }
}

namespace Ixdalin.MAP.OPC.Server.Tests
{
    public class UnreachablePanelTests
    {
        [Fact]
        public void A_panel_that_cannot_be_reached_sets_its_items_and_the_error_item_to_error()
        {
            // the stand-in panel listens on 127.0.0.1 only: another loopback address refuses the connection
            var settings = new Dictionary<string, string> { { "connection polling time", "500" }, { "ignore value", "0" } };
            using (var panel = new PanelServer(0, 0, "000001", "123456"))
            using (var host = new OpcHost(panel, settings, "127.0.0.2"))
            {
                host.WaitFor("DA Panel1.Connection = 29");
                host.WaitFor("DA Panel1.Panel1 = 29");
                host.WaitFor("DA Panel1.Point1 = 30");
                host.WaitFor("DA Error item = 28");
                Assert.DoesNotContain("DA Panel1.Connection = 25", host.Lines);
            }
        }
    }
}
