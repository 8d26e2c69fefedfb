/*
 * Runs a blocking loop on the caller's thread that repeatedly sends an HTTPS GET to the bridge's
 * CLIP v2 event stream endpoint, parses each 200 response into a batch of events, and hands each
 * event to a matching setter on the Hue object in hueBridge. GetNextEvents turns any failure into
 * a null batch, which Listen skips before sending the next request. ProcessEvents is the only
 * place events reach the Hue object. hueBridge must be assigned before Listen starts, because
 * logging and dispatch both read it. Dispose ends the loop by clearing the shared listening flag
 * and aborting the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp;
using Crestron.SimplSharp.Net.Http;
using Crestron.SimplSharp.Net.Https;
using RequestType = Crestron.SimplSharp.Net.Https.RequestType;

namespace pelvaVia
{
    internal sealed class EventstreamListener : IDisposable
    {
        //public properties
        public Hue hueBridge;
        
        //private members
        private string ipAddress;
        private string clientKey;
        private HttpsClient https_client;
        /// <summary>
        /// Loop condition for Listen: Listen sets it to true on entry and only Dispose sets it to
        /// false.
        /// </summary>
        private bool listening;

        //constructors
        public EventstreamListener(string ipAddress, string clientKey)
        {
            this.ipAddress = ipAddress;
            // create and configure the new HttpClient
            this.https_client = new HttpsClient();
            this.https_client.HostVerification = false;
            this.https_client.PeerVerification = false;
            // With TimeoutEnabled false, Dispatch can block for as long as the bridge holds the
            // event stream request open.
            this.https_client.TimeoutEnabled = false;
            this.https_client.Timeout = 30;
            // Use hard coded name for UserAgent to avoid any problems or exceptions in loading system files
            this.https_client.UserAgent = "ZenvatixMSM/1.0";
            this.clientKey = clientKey;
        }
        // Used for the Thread start function - has to be a thread otherwise it will stall the system due to the use of the while loop in here
        public void Listen(object o)
        {
            IList<IHueEvent> hueEvents = null;

            //Set flag to true so that loop always executes
            this.listening = true;
            while (this.listening)
            {
                // Catching here keeps the loop and its thread alive after a failure in one pass.
                try
                {
                    hueEvents = GetNextEvents();

                    if (hueEvents != null)
                    {
                        ProcessEvents(hueEvents);
                    }
                }
                catch (Exception ex)
                {
                    HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", "Listen", "Error whilst listening to event stream: " + ex.Message);
                }
            }
        }
        private HttpsClientRequest BuildRequest()
        {
            // Create the request object.
            HttpsClientRequest req = new HttpsClientRequest();

            req.Url = new UrlParser(string.Format("https://{0}/eventstream/clip/v2", ipAddress));
            req.RequestType = RequestType.Get;
            // The bridge identifies the client by this application key header, so a wrong
            // clientKey produces non-200 responses, which GetNextEvents logs and turns into null
            // batches.
            req.Header.AddHeader(new HttpsHeader("hue-application-key", clientKey));

            return req;
        }
        /// <summary>
        /// Sends one GET and returns the parsed events only on status 200. Any other status, or any
        /// exception thrown while building, dispatching or parsing, is logged and gives null, so no
        /// exception from here reaches Listen.
        /// </summary>
        private IList<IHueEvent> GetNextEvents()
        {
            string action = "GetNextEvents";

            try
            {
                HttpsClientRequest req = BuildRequest();
                HttpsClientResponse rsp = https_client.Dispatch(req);
                // This log comes after Dispatch returns, so it appears only once the bridge has
                // answered.
                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Sending... " + req.Url);

                if (rsp.Code == 200)
                {
                    IList<IHueEvent> hueEvents = HueEventParser.Parse(rsp.ContentString, hueBridge.debugEnabled);
                    return hueEvents;
                }
                else
                {
                    HueLogger.Log("PhilipsHue/EventstreamListener", action, "Get Next Event Response Code: {0}", rsp.Code);
                    return null;
                }
            }
            catch (Exception ex)
            {
                HueLogger.Log("PhilipsHue/EventstreamListener", action, "Get Next Event failed - {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Maps each event type to one Hue setter, passing the event's Rid and, where needed,
        /// entries from GetValues. The try wraps the whole foreach, so an exception on one event
        /// ends the batch and the events after it are dropped.
        /// </summary>
        private void ProcessEvents(IList<IHueEvent> events)
        {
            IHueEvent evt = null;
            string action = "ProcessEvents";

            try
            {
                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Process Events - {0} events", events.Count);
                foreach (var o in events)
                {
                    // Every element is already an IHueEvent, so this null check only skips null
                    // entries in the list.
                    evt = o as IHueEvent;
                    if (evt != null)
                    {
                        switch( evt.GetEventType() )
                        {
                            case eHueEventType.LightOn:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Light {0} turned on at {1}", evt.GetRid(), evt.GetTimestamp());
                                hueBridge.SetLightOn( evt.GetRid(), true );
                                break;
                            case eHueEventType.LightOff:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Light {0} turned off at {1}", evt.GetRid(), evt.GetTimestamp());
                                hueBridge.SetLightOn( evt.GetRid(), false );
                                break;
                            case eHueEventType.LightBrightness:
                                // Brightness is read from GetValues()[0]. An empty values array
                                // throws here, and the outer catch then ends the rest of the
                                // batch.
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Light {0} brightness set to {1} at {2}", evt.GetRid(), evt.GetValues()[0], evt.GetTimestamp());
                                hueBridge.SetLightBrightness( evt.GetRid(), evt.GetValues()[0] );
                                break;
                            case eHueEventType.LightColour:
                                // LightColour needs at least three values, in the order
                                // temperature, x, y, matching the argument order of
                                // SetLightColour.
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Light {0} colour set to temperature:{1}, x:{2}, y:{3} at {4}", evt.GetRid(), evt.GetValues()[0],evt.GetValues()[1],evt.GetValues()[2], evt.GetTimestamp());
                                hueBridge.SetLightColour( evt.GetRid(), evt.GetValues()[0], evt.GetValues()[1], evt.GetValues()[2] );
                                break;
                            case eHueEventType.LightTemp:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Light {0} colour temperature set to {1} at {2}", evt.GetRid(), evt.GetValues()[0], evt.GetTimestamp());
                                hueBridge.SetLightTemperature( evt.GetRid(), evt.GetValues()[0] );
                                break;
                            case eHueEventType.GroupOn:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Group {0} turned on at {1}", evt.GetRid(), evt.GetTimestamp());
                                hueBridge.SetGroupOn( evt.GetRid(), true );
                                break;
                            case eHueEventType.GroupOff:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Group {0} turned off at {1}", evt.GetRid(), evt.GetTimestamp());
                                hueBridge.SetGroupOn( evt.GetRid(), false );
                                break;
                            case eHueEventType.GroupBrightness:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Group {0} brightness set to {1} at {2}", evt.GetRid(), evt.GetValues()[0], evt.GetTimestamp());
                                hueBridge.SetGroupBrightness( evt.GetRid(), evt.GetValues()[0] );
                                 break;
                             case eHueEventType.SensorEnabled:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Sensor with Rid {0} enabled at {1}", evt.GetRid(), evt.GetTimestamp());
                                hueBridge.SetSensorEnabled( evt.GetRid(), true );
                                break;
                            case eHueEventType.SensorDisabled:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Sensor with Rid {0} disabled at {1}", evt.GetRid(), evt.GetTimestamp());
                                hueBridge.SetSensorEnabled( evt.GetRid(), false );
                                break;
                            case eHueEventType.MotionDetected:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Sensor with Rid {0} detected motion at {1}", evt.GetRid(), evt.GetTimestamp());
                                hueBridge.SetMotionDetected( evt.GetRid() );
                                break;
                            case eHueEventType.LightLevel:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Sensor with Rid {0} triggered by a light level of {1} at {2}", evt.GetRid(), evt.GetValues()[0], evt.GetTimestamp());
                                // The reading is cast explicitly to int before it is passed to
                                // SetLightLevel.
                                hueBridge.SetLightLevel( evt.GetRid(),(int)evt.GetValues()[0] );
                                break;
                            case eHueEventType.Temperature:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Sensor Rid {0} reported a temperature of {1} at {2}", evt.GetRid(), evt.GetValues()[0], evt.GetTimestamp());
                                hueBridge.SetTemperature( evt.GetRid(), evt.GetValues()[0] );
                                break;
                            case eHueEventType.SceneSet:
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Scene {0} set at {1}", evt.GetRid(), evt.GetTimestamp());
                                hueBridge.SetScene( evt.GetRid() );
                                break;
                            case eHueEventType.DevicePower:              
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Battery level of {0} for device {1}", evt.GetValues()[0], evt.GetRid());
                                // The battery level is also cast to int before it reaches
                                // SetBatteryLevel.
                                hueBridge.SetBatteryLevel( evt.GetRid(), (int)evt.GetValues()[0] );
                                break;
                            case eHueEventType.Contact:              
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "Contact for device {0}", evt.GetRid());
                                // Contact and NoContact differ only in the flag passed, true and
                                // false respectively.
                                hueBridge.SetContact( evt.GetRid(), true );
                                break;
                            case eHueEventType.NoContact:              
                                HueLogger.Log(hueBridge.debugEnabled, "PhilipsHue/EventstreamListener", action, "No Contact for device {0}", evt.GetRid());
                                hueBridge.SetContact( evt.GetRid(), false );
                                break;
                            // GroupColour and GroupTemp share the default branch, so these events
                            // are logged and no state on the Hue object changes.
                            case eHueEventType.GroupColour:
                            case eHueEventType.GroupTemp:
                            default:
                                HueLogger.Log("PhilipsHue/EventstreamListener", action, "Process Events failed - Event type [{0}] not provided for.", evt.GetEventType());
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HueLogger.Log("PhilipsHue/EventstreamListener", action, "Process Events failed - {0}", ex.Message);
            }
        }
        /// <summary>
        /// Setting listening to false first means the loop exits at its next check once the aborted
        /// Dispatch returns. After the client is nulled, a pass that is still running fails inside
        /// the try in GetNextEvents and yields null rather than crashing the thread.
        /// </summary>
        public void Dispose()
        {
            listening=false;
            if (https_client != null)
            {
                https_client.Abort();
                https_client.Dispose();
                https_client = null;
            }
        }

    }
}
