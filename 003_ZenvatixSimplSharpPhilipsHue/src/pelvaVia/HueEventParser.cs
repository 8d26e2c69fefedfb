/*
 * Turns one event-stream payload into a flat list of typed events. Parse reads the payload as a
 * list of messages and reads each data item twice: once to learn its type, then again with the
 * reply model for that type. Each item adds zero or more HueEvent objects holding the kind, the
 * resource id, the message's creation time and any numbers. Light and grouped-light items share
 * AddLightEvents, which differs only in the event kinds it picks. Events follow the order of
 * messages, then items, then the fixed order of checks within each item.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenvatix.SimplSharp.PhilipsHue.Api.Responses;

namespace pelvaVia
{
    /// <summary>
    /// Immutable record of one parsed event; the values array is returned as given, so every caller
    /// of GetValues shares the same array.
    /// </summary>
    internal sealed class HueEvent : IHueEvent
    {
        private readonly eHueEventType type;
        private readonly string rid;
        private readonly string timestamp;
        private readonly double[] values;

        /// <summary>
        /// params lets callers pass no numbers, giving an empty values array, or as many numbers as
        /// the event needs; the events built here pass one or three.
        /// </summary>
        public HueEvent(eHueEventType type, string rid, string timestamp, params double[] values)
        {
            this.type = type;
            this.rid = rid;
            this.timestamp = timestamp;
            this.values = values;
        }

        public eHueEventType GetEventType()
        {
            return type;
        }

        public string GetRid()
        {
            return rid;
        }

        public string GetTimestamp()
        {
            return timestamp;
        }

        public double[] GetValues()
        {
            return values;
        }
    }

    internal static class HueEventParser
    {
        /// <summary>
        /// The content is the event stream's JSON array of messages. The type of each data item
        /// picks the reply model it is read with; items of other types give no events.
        /// </summary>
        public static IList<IHueEvent> Parse(string content, bool debug)
        {
            List<IHueEvent> Events = new List<IHueEvent>();
            JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
            // JSON members the models lack are skipped rather than raising an error, and JSON
            // nulls are not assigned, so parts absent from an item stay null for the checks below.
            JsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
            JsonSettings.NullValueHandling = NullValueHandling.Ignore;
            // The same settings are used for every per-item ToObject read.
            JsonSerializer Serializer = JsonSerializer.Create(JsonSettings);

            List<EventstreamResponse<JObject>> Responses = JsonConvert.DeserializeObject<List<EventstreamResponse<JObject>>>(content, JsonSettings);
            // A payload of JSON null gives no list, and so no events.
            if (Responses == null)
            {
                return Events;
            }
            foreach (EventstreamResponse<JObject> Response in Responses)
            {
                if (Response.Data == null)
                {
                    continue;
                }
                foreach (JObject Item in Response.Data)
                {
                    HueLogger.Log(debug, "PhilipsHue/HueEventParser", "Parse", "Event item: {0}", Item.ToString(Formatting.None));
                    // Every item of one message gets that message's creation time.
                    string Time = Response.CreationTime;
                    // A missing or unknown type matches no case, so the item is skipped.
                    switch (Item.ToObject<EventstreamResponseItem>(Serializer).Type)
                    {
                        case "light":
                            LightResponse Light = Item.ToObject<LightResponse>(Serializer);
                            // false selects the light event kinds; the grouped_light case passes
                            // true with the same parts.
                            AddLightEvents(Events, Light.Id, Time, Light.On, Light.Dimming, Light.Colour, Light.ColourTemperature, false);
                            break;
                        case "grouped_light":
                            GroupResponse Group = Item.ToObject<GroupResponse>(Serializer);
                            AddLightEvents(Events, Group.Id, Time, Group.On, Group.Dimming, Group.Colour, Group.ColourTemperature, true);
                            break;
                        case "motion":
                            MotionResponse Motion = Item.ToObject<MotionResponse>(Serializer);
                            // Enabled reads false when the key is missing, so only a present key
                            // counts.
                            if (Item["enabled"] != null)
                            {
                                Events.Add(new HueEvent(Motion.Enabled ? eHueEventType.SensorEnabled : eHueEventType.SensorDisabled, Motion.Id, Time));
                            }
                            // A motion event needs all three: a report present, marked valid, and
                            // showing motion; a report of no motion adds nothing.
                            if (Motion.Motion != null && Motion.Motion.MotionValid && Motion.Motion.Motion)
                            {
                                Events.Add(new HueEvent(eHueEventType.MotionDetected, Motion.Id, Time));
                            }
                            break;
                        case "light_level":
                            LightLevelResponse LightLevel = Item.ToObject<LightLevelResponse>(Serializer);
                            if (LightLevel.Light != null)
                            {
                                Events.Add(new HueEvent(eHueEventType.LightLevel, LightLevel.Id, Time, LightLevel.Light.LightLevel));
                            }
                            break;
                        case "temperature":
                            TemperatureResponse Temperature = Item.ToObject<TemperatureResponse>(Serializer);
                            if (Temperature.Temperature != null)
                            {
                                Events.Add(new HueEvent(eHueEventType.Temperature, Temperature.Id, Time, Temperature.Temperature.Temperature));
                            }
                            break;
                        case "scene":
                            StatusResponse Scene = Item.ToObject<StatusResponse>(Serializer);
                            // With a status present, any Active value other than inactive counts
                            // as the scene being set.
                            if (Scene.Status != null && Scene.Status.Active != null && Scene.Status.Active != "inactive")
                            {
                                Events.Add(new HueEvent(eHueEventType.SceneSet, Scene.Id, Time));
                            }
                            break;
                        case "device_power":
                            DevicePowerResponse Power = Item.ToObject<DevicePowerResponse>(Serializer);
                            if (Power.PowerState != null)
                            {
                                Events.Add(new HueEvent(eHueEventType.DevicePower, Power.Id, Time, Power.PowerState.BatteryLevel));
                            }
                            break;
                        case "contact":
                            ContactResponse Contact = Item.ToObject<ContactResponse>(Serializer);
                            // Only the two states contact and no_contact give events; a missing
                            // report or any other state gives none.
                            if (Contact.ContactReport != null && Contact.ContactReport.State == "contact")
                            {
                                Events.Add(new HueEvent(eHueEventType.Contact, Contact.Id, Time));
                            }
                            else if (Contact.ContactReport != null && Contact.ContactReport.State == "no_contact")
                            {
                                Events.Add(new HueEvent(eHueEventType.NoContact, Contact.Id, Time));
                            }
                            break;
                    }
                }
            }
            return Events;
        }

        /// <summary>
        /// Lights and grouped lights carry the same parts; the colour event holds the mirek (0
        /// when none is given), x and y.
        /// </summary>
        private static void AddLightEvents(List<IHueEvent> events, string id, string time, ResponseOn on, ResponseDimming dimming, ResponseColour colour, ResponseColourTemp temperature, bool group)
        {
            if (on != null)
            {
                // One of four kinds, chosen by two flags: on or off, and light or group.
                events.Add(new HueEvent(on.On ? (group ? eHueEventType.GroupOn : eHueEventType.LightOn) : (group ? eHueEventType.GroupOff : eHueEventType.LightOff), id, time));
            }
            if (dimming != null)
            {
                events.Add(new HueEvent(group ? eHueEventType.GroupBrightness : eHueEventType.LightBrightness, id, time, dimming.Brightness));
            }
            if (colour != null && colour.Xy != null)
            {
                // The xy part is needed as well; a colour part without xy adds no colour event.
                events.Add(new HueEvent(group ? eHueEventType.GroupColour : eHueEventType.LightColour, id, time, temperature != null ? temperature.Mirek : 0, colour.Xy.X, colour.Xy.Y));
            }
            // A mirek of 0 or less gives no temperature event, so an item with a colour part and a
            // positive mirek yields both a colour event and a temperature event.
            if (temperature != null && temperature.Mirek > 0)
            {
                events.Add(new HueEvent(group ? eHueEventType.GroupTemp : eHueEventType.LightTemp, id, time, temperature.Mirek));
            }
        }
    }
}
