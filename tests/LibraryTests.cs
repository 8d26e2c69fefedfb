using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using HueBridge;
using pelvaVia;
using Xunit;

namespace PhilipsHue.Tests
{
    /// <summary>
    /// The rules the jobs rest on: reading the event stream, colour conversion, names the bridge
    /// lacks, and the licence.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void EventParser_ReadsEachResourceTypeWithItsOwnModel()
        {
            // One update event mixes resource types; entries with motion false, an inactive scene,
            // a button, or a mirek marked invalid produce no event of their own.
            string content = @"[{""creationtime"":""2026-12-13T10:00:00Z"",""id"":""e1"",""type"":""update"",""data"":[
                {""id"":""l1"",""type"":""light"",""on"":{""on"":true},""dimming"":{""brightness"":40.5}},
                {""id"":""l1"",""type"":""light"",""color"":{""xy"":{""x"":0.3,""y"":0.6}},""color_temperature"":{""mirek"":null,""mirek_valid"":false}},
                {""id"":""l1"",""type"":""light"",""color_temperature"":{""mirek"":250,""mirek_valid"":true}},
                {""id"":""g1"",""type"":""grouped_light"",""on"":{""on"":false},""dimming"":{""brightness"":10.0},""color"":{""xy"":{""x"":0.2,""y"":0.1}}},
                {""id"":""m1"",""type"":""motion"",""enabled"":false},
                {""id"":""m1"",""type"":""motion"",""motion"":{""motion"":true,""motion_valid"":true}},
                {""id"":""m1"",""type"":""motion"",""motion"":{""motion"":false,""motion_valid"":true}},
                {""id"":""ll1"",""type"":""light_level"",""light"":{""light_level"":12000,""light_level_valid"":true}},
                {""id"":""t1"",""type"":""temperature"",""temperature"":{""temperature"":-2.5,""temperature_valid"":true}},
                {""id"":""s1"",""type"":""scene"",""status"":{""active"":""static""}},
                {""id"":""s2"",""type"":""scene"",""status"":{""active"":""inactive""}},
                {""id"":""p1"",""type"":""device_power"",""power_state"":{""battery_state"":""low"",""battery_level"":9}},
                {""id"":""c1"",""type"":""contact"",""contact_report"":{""state"":""no_contact""}},
                {""id"":""c1"",""type"":""contact"",""contact_report"":{""state"":""contact""}},
                {""id"":""b1"",""type"":""button"",""button"":{""last_event"":""short_release""}}]}]";

            // An event with no values leaves two spaces between id and timestamp.
            string[] events = HueEventParser.Parse(content, false)
                .Select(e => e.GetEventType() + " " + e.GetRid() + " " + string.Join(",", e.GetValues()) + " " + e.GetTimestamp()).ToArray();

            // Order matters: events follow the data order, and one entry can yield several events,
            // as the group entry yields off, brightness and colour.
            Assert.Equal(new[]
            {
                "LightOn l1  2026-12-13T10:00:00Z", "LightBrightness l1 40.5 2026-12-13T10:00:00Z",
                "LightColour l1 0,0.3,0.6 2026-12-13T10:00:00Z",
                "LightTemp l1 250 2026-12-13T10:00:00Z",
                "GroupOff g1  2026-12-13T10:00:00Z", "GroupBrightness g1 10 2026-12-13T10:00:00Z", "GroupColour g1 0,0.2,0.1 2026-12-13T10:00:00Z",
                "SensorDisabled m1  2026-12-13T10:00:00Z", "MotionDetected m1  2026-12-13T10:00:00Z",
                "LightLevel ll1 12000 2026-12-13T10:00:00Z", "Temperature t1 -2.5 2026-12-13T10:00:00Z",
                "SceneSet s1  2026-12-13T10:00:00Z", "DevicePower p1 9 2026-12-13T10:00:00Z",
                "NoContact c1  2026-12-13T10:00:00Z", "Contact c1  2026-12-13T10:00:00Z",
            }, events);
        }

        /// <summary>
        /// Each row gives a hue at full saturation and value with the RGB worked by hand; for
        /// example, 200 lies in the 180 to 240 sector, so g = 1 - (200 - 180) / 60 = 2/3 and b = 1.
        /// </summary>
        [Theory]
        [InlineData(0.0, 1.0, 0.0, 0.0)]
        [InlineData(90.0, 0.5, 1.0, 0.0)]
        [InlineData(200.0, 0.0, 2.0 / 3.0, 1.0)]
        [InlineData(330.0, 1.0, 0.0, 0.5)]
        public void ColourConverter_GivesTheXyOfTheHueInEverySector(double hue, double r, double g, double b)
        {
            // The hue's x and y must equal those converted directly from the hand-worked RGB, to
            // six decimal places.
            double[] xy = ColourConverter.To_RGB(hue, 1.0, 1.0);
            double[] expected = ColourConverter.To_CIE_CO(r, g, b);
            Assert.Equal(expected[0], xy[0], 6);
            Assert.Equal(expected[1], xy[1], 6);

            // And back: the hue read from those x and y lies within the same sixth of the circle.
            double[] hsv = ColourConverter.To_CIE_RGB(xy[0], xy[1], 1.0);
            // The lower bound is clamped at zero, so pure red must read back near 0, not near 360;
            // for 330 the upper bound of 390 passes 360.
            Assert.InRange(hsv[0], Math.Max(0.0, hue - 30.0), hue + 60.0);
        }

        [Fact]
        public void NamesTheBridgeLacks_AreNotLinked_AndSendNothing()
        {
            Session s = new Session();
            // The constructor's pairing already wrote "bridge ISREGISTERED = 1", which would fail
            // the later check that no line ends in "= 1".
            s.Output.Clear();
            // The SETON lines go to names that were never linked, so nothing should be sent for
            // them.
            s.Run("device ghost 0 No Such Lamp", "device nosensor 2 No Such Sensor", "group attic Attic", "ghost SETON 1", "attic SETON 1");
            s.Output.WaitFor("ghost ISREGISTERED = 0", "nosensor ISREGISTERED = 0", "attic ISREGISTERED = 0");
            s.Log.WaitFor("PhilipsHue/CrestronHueLight Refresh: Light No Such Lamp not found on bridge " + s.Address,
                "PhilipsHue/CrestronHueSensor Refresh: Sensor No Such Sensor not found on bridge " + s.Address,
                "PhilipsHue/Group InitialiseBridge: Group Attic not found on bridge " + s.Address);
            Assert.Empty(s.Output.All.Where(l => l.EndsWith("= 1")));
            Assert.DoesNotContain(s.Bridge.All, l => l.StartsWith("PUT"));
        }

        [Fact]
        public void UnknownSceneNameOrNumber_IsLogged_AndNothingIsSent()
        {
            Session s = new Session();
            // Named and numbered selections are tried for both plain and smart scenes; the log
            // reports each in the same message form.
            s.Run("group lounge Lounge", "lounge SCENENAME$ Cook", "lounge SELECTSCENE[4] 1", "lounge SMARTSCENENAME$ Sunrise", "lounge SELECTSMARTSCENE[2] 1");
            s.Log.WaitFor("PhilipsHue/Group SetScene: No scene Cook in group Lounge", "PhilipsHue/Group SetScene: No scene 4 in group Lounge",
                "PhilipsHue/Group SetScene: No scene Sunrise in group Lounge", "PhilipsHue/Group SetScene: No scene 2 in group Lounge");
            Assert.DoesNotContain(s.Bridge.All, l => l.StartsWith("PUT"));
        }

        [Fact]
        public void DeviceListing_AnErrorPageThatIsNotJson_GivesNoLights()
        {
            X509Certificate2 certificate = HueBridgeServer.MakeCertificate();
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            // Port 0 lets the system pick a free loopback port, read back from app.Urls once the
            // app has started.
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, 0, l => l.UseHttps(certificate)));
            using WebApplication app = builder.Build();
            // Every request, whatever its path, gets a 503 with an HTML body.
            app.Run(ctx => { ctx.Response.StatusCode = 503; return ctx.Response.WriteAsync("<html>Service Unavailable</html>"); });
            app.Start();

            Hue bridge = new Hue(new Uri(app.Urls.First()).Authority);
            // The test expects an empty result here, so an exception would fail it.
            Assert.Empty(bridge.client.f());
        }

        [Fact]
        public void ExpiredTrial_StartsNoBridge()
        {
            // Without pairing, the constructor issues no bridge command, so the licence file can
            // be written first.
            Session s = new Session(pair: false);
            // The session's folder is the program folder through SIMPL_APP_DIR; a start 31 days
            // back is already past the trial.
            File.WriteAllText(Path.Combine(s.Folder, "PhilipsHue.lic"), "trial-start=" + DateTime.UtcNow.AddDays(-31).ToString("o"));
            s.Server.Link();
            s.Run("bridge " + s.Address);
            s.Output.WaitFor("bridge ISREGISTERED = 0");
            s.Log.WaitFor("PhilipsHue/CrestronHueBridge Initialise: No valid licence (LicenceExpired) - bridge " + s.Address + " not started");
            // A bridge that never started never asks for an app key.
            Assert.DoesNotContain(s.Bridge.All, l => l.StartsWith("new app key"));
        }

        [Fact]
        public void TrialRunningOut_StopsTheBridge()
        {
            Session s = new Session(pair: false);
            // Thirty days less two seconds lets the bridge start and register before the licence
            // runs out moments later.
            File.WriteAllText(Path.Combine(s.Folder, "PhilipsHue.lic"), "trial-start=" + DateTime.UtcNow.AddDays(-30).AddSeconds(2).ToString("o"));
            s.Server.Link();
            s.Run("bridge " + s.Address, "device hall 0 Hall Lamp");
            s.Output.WaitFor("bridge ISREGISTERED = 1", "hall ISREGISTERED = 1");

            // WaitFor allows ten seconds, enough for the expiry to be seen.
            s.Log.WaitFor("PhilipsHue/CrestronHueBridge LicenceStateChanged: Licence no longer valid (LicenceExpired) - bridge " + s.Address + " stopped");
            s.Output.Clear();
            s.Server.Set("light", "light-hall", "{\"on\":{\"on\":true}}");
            s.Run("pair");
            // The bridge id is matched as an exact line, so it must be written out empty.
            s.Output.WaitFor("bridge ISREGISTERED = 0", "bridge BRIDGEID$ = ", "hall ISREGISTERED = 0");
            // The pause gives a late light change time to arrive before checking that it never
            // did.
            Thread.Sleep(500);
            Assert.DoesNotContain("hall ISON = 1", s.Output.All);
        }
    }
}
