using Xunit;

namespace PhilipsHue.Tests
{
    /// <summary>
    /// One test a job: the program's lines as SimplHost runs them, against the bridge stand-in.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Bridge_PairsOnceTheLinkButtonIsPressed_KeepsTheKey_AndLogsOnDebug()
        {
            // With pair: false the first registration is expected to fail with the bridge's error
            // 101, so ISREGISTERED stays 0 until Link and pair.
            Session s = new Session(pair: false);
            s.Run("bridge " + s.Address);
            s.Output.WaitFor("bridge ISREGISTERED = 0", "bridge BRIDGEID$ = ");
            s.Log.WaitFor("PhilipsHue/HueHttpsClient CreateUser: CreateUser failed (101): link button not pressed");

            s.Server.Link();
            s.Run("pair", "device hall 0 Hall Lamp");
            s.Output.WaitFor("bridge ISREGISTERED = 1", "bridge BRIDGEID$ = " + s.Address, "hall ISREGISTERED = 1");

            // A new start of the program uses the key it kept, without the link button.
            Lines again = new Lines();
            // A second Host stands for a restart; it registers at once, and the single "new app
            // key" line in the bridge record shows no second key was made.
            new SimplHost.Host(again).Run("bridge " + s.Address);
            again.WaitFor("bridge ISREGISTERED = 1");
            Assert.Single(s.Bridge.All, l => l.StartsWith("new app key"));

            s.Run("debug 1", "hall GETSTATE 1");
            s.Log.WaitFor("PhilipsHue/HueHttpsClient ProcessGetRequest: Sending... https://" + s.Address + "/clip/v2/resource/light/light-hall");
            s.Run("debug 0");
            s.Log.Clear();
            s.Run("hall GETSTATE 1");
            Assert.DoesNotContain(s.Log.All, l => l.Contains("Sending..."));
        }

        [Fact]
        public void Light_SwitchesDimsAndColours_WithFadeTime_AndReportsItsState()
        {
            Session s = new Session();
            s.Run("device hall 0 Hall Lamp");
            // 32768 is half of the 0–65535 range, and 2702 is consistent with 1,000,000 / 370
            // mirek = 2702.7 with the fraction dropped.
            s.Output.WaitFor("hall ISREGISTERED = 1", "hall ISOFF = 1", "hall BRIGHTNESSFB# = 32768", "hall COLOURTEMPKFB# = 2702");

            s.Run("hall ONOFF 1");
            s.Bridge.WaitFor("PUT light/light-hall {\"on\":{\"on\":true}}");
            s.Output.WaitFor("hall ISON = 1");

            // FADETIME100MS# counts tenths of a second, so 25 gives duration 2500 ms; 65535 maps
            // to brightness 100.0, and 2700 K to 1,000,000 / 2700 = 370 mirek.
            s.Run("hall FADETIME100MS# 25", "hall BRIGHTNESS# 65535", "hall COLOURTEMPK# 2700");
            s.Bridge.WaitFor(
                "PUT light/light-hall {\"on\":{\"on\":true},\"dimming\":{\"brightness\":100.0},\"dynamics\":{\"duration\":2500}}",
                "PUT light/light-hall {\"on\":{\"on\":true},\"dynamics\":{\"duration\":2500},\"color_temperature\":{\"mirek\":370}}");
            s.Output.WaitFor("hall BRIGHTNESSFB# = 65535");

            s.Output.Clear();
            s.Run("hall HUE# 21845");
            s.Bridge.WaitFor("PUT light/light-hall {\"on\":{\"on\":true},\"dynamics\":{\"duration\":2500},\"color\":{\"xy\":{\"x\":0.30476528*");
            s.Output.WaitFor("hall HUEFB# = 17965", "hall SATURATIONFB# = 30180");

            s.Run("hall SETOFF 1");
            s.Bridge.WaitFor("PUT light/light-hall {\"on\":{\"on\":false},\"dynamics\":{\"duration\":2500}}");
            s.Output.WaitFor("hall ISOFF = 1");

            // A change made elsewhere comes back through the event stream; GETSTATE reads it all.
            s.Output.Clear();
            // 25.0 percent is 0.25 × 65535 = 16383.75, reported as 16384, and 250 mirek is
            // 1,000,000 / 250 = 4000 K.
            s.Server.Set("light", "light-hall", "{\"dimming\":{\"brightness\":25.0},\"color_temperature\":{\"mirek\":250}}");
            s.Output.WaitFor("hall BRIGHTNESSFB# = 16384", "hall COLOURTEMPKFB# = 4000");
            s.Output.Clear();
            s.Run("hall GETSTATE 1");
            s.Output.WaitFor("hall ISOFF = 1", "hall BRIGHTNESSFB# = 16384", "hall COLOURTEMPKFB# = 4000", "hall HUEFB# = 17965");
        }

        [Fact]
        public void Sensor_ReportsItsReadings_IsEnabledAndDisabled_AndPulsesOnMotion()
        {
            Session s = new Session();
            s.Run("device sensor 2 Hall Sensor", "device door 2 Front Door");
            // SENSORTEMP# is in tenths of a degree: 215 here, and the 19.4 set later gives 194.
            s.Output.WaitFor("sensor ISREGISTERED = 1", "sensor ISENABLED = 1", "sensor LIGHTLEVEL# = 15000", "sensor SENSORTEMP# = 215", "sensor BATTERYLEVEL# = 87",
                "door ISREGISTERED = 1", "door HASCONTACT = 1", "door BATTERYLEVEL# = 64");

            s.Run("sensor SETDISABLED 1");
            s.Bridge.WaitFor("PUT motion/motion-hall {\"enabled\":false}");
            s.Output.WaitFor("sensor ISDISABLED = 1");
            s.Output.Clear();
            s.Run("sensor ENABLEDDISABLED 1");
            s.Output.WaitFor("sensor ISENABLED = 1");

            s.Server.Set("motion", "motion-hall", "{\"motion\":{\"motion\":true}}");
            s.Server.Set("light_level", "light-level-hall", "{\"light\":{\"light_level\":20000}}");
            s.Server.Set("temperature", "temperature-hall", "{\"temperature\":{\"temperature\":19.4}}");
            s.Server.Set("contact", "contact-door", "{\"contact_report\":{\"state\":\"no_contact\"}}");
            s.Server.Set("device_power", "power-door", "{\"power_state\":{\"battery_level\":50}}");
            // One motion event is expected to raise MOTIONDETECTED to 1 and drop it back to 0, a
            // pulse rather than a held state.
            s.Output.WaitFor("sensor MOTIONDETECTED = 1", "sensor MOTIONDETECTED = 0", "sensor LIGHTLEVEL# = 20000", "sensor SENSORTEMP# = 194",
                "door NOCONTACT = 1", "door BATTERYLEVEL# = 50");
        }

        [Fact]
        public void Group_ShowsItsScenes_SetsLevels_AndRecallsScenesByNameAndNumber()
        {
            Session s = new Session();
            s.Run("group lounge Lounge");
            s.Output.WaitFor("lounge ISREGISTERED = 1", "lounge ISON = 1", "lounge BRIGHTNESSFB# = 42598",
                "lounge SELECTEDSCENENAME$[1] = Bright", "lounge SELECTEDSCENENAME$[2] = Read", "lounge SELECTEDSCENENAME$[3] = Relax",
                "lounge SELECTEDSMARTSCENENAME$[1] = Natural light");
            // The three scene names are expected in slots 1 to 3 in alphabetical order, and no
            // output line may mention Cook.
            Assert.DoesNotContain(s.Output.All, l => l.Contains("Cook"));

            // Fade time 10 gives duration 1000 ms, SETOFF sends no duration, and 32768 / 65535 ×
            // 100 gives 50.0007… percent.
            s.Run("lounge SETOFF 1", "lounge FADETIME100MS# 10", "lounge BRIGHTNESS# 32768", "lounge COLOURTEMPK# 4000", "lounge HUE# 0");
            s.Bridge.WaitFor(
                "PUT grouped_light/gl-lounge {\"on\":{\"on\":false}}",
                "PUT grouped_light/gl-lounge {\"on\":{\"on\":true},\"dimming\":{\"brightness\":50.0007*",
                "PUT grouped_light/gl-lounge {\"on\":{\"on\":true},\"dynamics\":{\"duration\":1000},\"color_temperature\":{\"mirek\":250}}",
                "PUT grouped_light/gl-lounge {\"on\":{\"on\":true},\"dynamics\":{\"duration\":1000},\"color\":{\"xy\":*");
            s.Output.WaitFor("lounge ISOFF = 1", "lounge BRIGHTNESSFB# = 32768");

            // SELECTSCENE[n] picks the nth listed scene, so [3] is Relax and [1] is Bright; only
            // the recall made while DYNAMICSCENES is 1 carries the fade duration.
            s.Run("lounge SCENENAME$ Read", "lounge DYNAMICSCENES 1", "lounge SELECTSCENE[3] 1", "lounge DYNAMICSCENES 0", "lounge SELECTSCENE[1] 1",
                "lounge SMARTSCENENAME$ Natural light", "lounge SELECTSMARTSCENE[1] 1");
            s.Bridge.WaitFor(
                "PUT scene/scene-read {\"recall\":{\"action\":\"active\"}}",
                "PUT scene/scene-relax {\"recall\":{\"action\":\"active\",\"duration\":1000}}",
                "PUT scene/scene-bright {\"recall\":{\"action\":\"active\"}}");
            // The smart scene is recalled once by SMARTSCENENAME$ and once by SELECTSMARTSCENE[1],
            // so the same PUT must appear exactly twice.
            Assert.Equal(2, s.Bridge.All.Count(l => l == "PUT smart_scene/smart-natural {\"recall\":{\"action\":\"activate\"}}"));
            s.Output.WaitFor("lounge SCENENAMEFB$ = Read", "lounge SCENENAMEFB$ = Relax", "lounge SCENENAMEFB$ = Bright");

            s.Output.Clear();
            s.Server.Set("scene", "scene-relax", "{\"status\":{\"active\":\"static\"}}");
            s.Server.Set("grouped_light", "gl-lounge", "{\"on\":{\"on\":true},\"dimming\":{\"brightness\":10.0}}");
            // A scene turning active on the bridge comes back as SCENENAMEFB$; 10.0 percent is
            // 6553.5 of 65535, reported as 6554.
            s.Output.WaitFor("lounge SCENENAMEFB$ = Relax", "lounge ISON = 1", "lounge BRIGHTNESSFB# = 6554");
        }

        [Fact]
        public void Licence_AWrongKeyIsRefusedAndLogged_AnEmptyOneIgnored_WhileTheTrialRuns()
        {
            Session s = new Session(pair: false);
            s.Server.Link();
            s.Run("bridge " + s.Address + " ACEG-JLNP-RTVX");
            s.Log.WaitFor("PhilipsHue/Licence ApplyOfflineKey: Invalid offline key entered [ACEGJLNPRTVX] for MAC Address : *");
            s.Output.WaitFor("bridge ISREGISTERED = 1");

            s.Log.Clear();
            s.Run("bridge " + s.Address);
            s.Output.WaitFor("bridge ISREGISTERED = 1");
            // An empty key must leave no licence log line at all.
            Assert.DoesNotContain(s.Log.All, l => l.StartsWith("PhilipsHue/Licence"));
        }
    }
}
