/*
 * Talks to a Hue bridge over HTTPS. It registers an application key through the bridge's bare /api
 * endpoint, then reads and writes resources under clip/v2/resource and maps the JSON replies into
 * small result objects. The host goes in bg and the key is set through ew or by the user-creation
 * call; M must be assigned before any request, because logging reads its debug flag. Reads build a
 * GET with CreateRequest and pass it, with a converter and an optional filter, to
 * ProcessGetRequest or ProcessGetRequestList, which return a list that is empty on failure. Writes
 * serialise a request object with the shared settings and send it through ProcessPutRequest, which
 * reports success only on HTTP 200.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.SimplSharp.Net.Https;
using Crestron.SimplSharp.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Zenvatix.SimplSharp.PhilipsHue.Api.Responses.Responses;
using Zenvatix.SimplSharp.PhilipsHue.Api.Responses;
using Zenvatix.SimplSharp.PhilipsHue.Api.Requests;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Crestron.SimplSharp;
using RequestType = Crestron.SimplSharp.Net.Https.RequestType;

namespace pelvaVia
{
    internal sealed class I : IDisposable
    {
        /// <summary>
        /// Bridge host name or address, inserted as-is into every URL that BuildUrl produces.
        /// </summary>
        public string bg;
        private string applicationKey;
        /// <summary>
        /// Header carrying the application key. CreateRequest adds it to every resource request, so
        /// ew (or a successful user creation, which calls ew) has to run before any GET or PUT
        /// built through CreateRequest.
        /// </summary>
        private HttpsHeader applicationKeyHeader;
        /// <summary>
        /// Owner object. Its debugEnabled flag gates the "Sending..." logs, and several methods
        /// read it outside their try blocks, so it must be set before any request method runs.
        /// </summary>
        public Hue M;
        /// <summary>
        /// Single HTTPS client shared by every request; Dispose aborts it and clears this field, so
        /// no request can be made afterwards.
        /// </summary>
        private HttpsClient client;
        /// <summary>
        /// Settings for outgoing bodies: null members are left out, so only the parts of a request
        /// object that a method fills in reach the bridge.
        /// </summary>
        private JsonSerializerSettings serializerSettings;

        /// <summary>
        /// The bridge's certificate is its own, so host and peer are not verified. Requests are
        /// written without null members and with enums by name.
        /// </summary>
        public I()
        {
            client = new HttpsClient();
            client.HostVerification = false;
            client.PeerVerification = false;
            serializerSettings = new JsonSerializerSettings();
            serializerSettings.NullValueHandling = NullValueHandling.Ignore;
            serializerSettings.Converters.Add(new StringEnumConverter());
        }

        private string BuildUrl(string resource)
        {
            if (string.IsNullOrEmpty(resource))
            {
                return string.Format("https://{0}/api", bg);
            }
            else
            {
                return string.Format("https://{0}/clip/v2/resource/{1}", bg, resource);
            }
        }

        /// <summary>
        /// Returns true when the body is an error and false when it is a success. A body matching
        /// an opening brace, then "success" and a colon, counts as success even if it also contains
        /// "error". Otherwise any "error" text counts as failure. The outputs are filled from the
        /// first element of the array only when that array deserialises.
        /// </summary>
        public bool f(string content, out string errorDescription, out int errorType)
        {
            // A missing body is reported as an error, with type 0 and a fixed description.
            if (content == null)
            {
                errorType = 0;
                errorDescription = "Response error - content is null!";
                return true;
            }
            errorType = 0;
            errorDescription = "";
            // The pattern allows whitespace between the brace, the quoted key and the colon, so
            // both {"success": and { "success" : match.
            Regex Re = new Regex("{\\s*\"success\"\\s*:");
            Match SuccessMatch = Re.Match(content);
            if (SuccessMatch != null)
            {
                if (SuccessMatch.Success)
                {
                    errorType = 0;
                    errorDescription = "";
                    return false;
                }
            }
            // A plain substring test: any "error" token in the body, including one nested in
            // another field, sends the body down the error path.
            if (content.Contains("\"error\"")) 
            {
                try
                {
                    string SerialisedResponse = content;
                    JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
                    {
                        JsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                        JsonSettings.NullValueHandling = NullValueHandling.Ignore;
                        // Expects a JSON array whose first element wraps an Error object. An empty
                        // array, or a shape that doesn't match, throws here and is only logged,
                        // leaving errorType 0 and an empty description.
                        CreateUserResponseErrorWrapper[] Response = JsonConvert.DeserializeObject<CreateUserResponseErrorWrapper[]>(SerialisedResponse, JsonSettings);
                        errorType = Response[0].Error.Type;
                        errorDescription = Response[0].Error.Description;
                    }
                }
                catch (Exception EE)
                {
                    HueLogger.Log("PhilipsHue/HueHttpsClient", "TestForError", "Error deserialising response: {0}", EE.Message);
                }
                // The method still reports an error when the details could not be read, so callers
                // treat the response as failed either way.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Installs an application key. Both the raw key and a ready-made "hue-application-key"
        /// header are kept, and the header is what later requests carry.
        /// </summary>
        public void ew(string key)
        {
            applicationKey = key;
            applicationKeyHeader = new HttpsHeader("hue-application-key", key);
        }

        /// <summary>
        /// Formats the body from a composite format string and its arguments, then builds the
        /// request like the overload below; a body that contains braces has to escape them as {{
        /// and }}.
        /// </summary>
        private HttpsClientRequest CreateRequest(RequestType type, string endpoint, string format, object[] args)
        {
            RequestType RT = type;
            string Endpoint = endpoint;
            string Content = string.Format(format, args);
            return this.CreateRequest(RT, Endpoint, Content);
        }

        /// <summary>
        /// Builds a request for a clip/v2 resource path that carries the application key header. A
        /// null content leaves the body unset, as the GET calls here rely on.
        /// </summary>
        private HttpsClientRequest CreateRequest(RequestType type, string endpoint, string content)
        {
            HttpsClientRequest Request = new HttpsClientRequest();
            Request.Url = new UrlParser(this.BuildUrl(endpoint));
            Request.Header.AddHeader(applicationKeyHeader);
            Request.RequestType = type;
            if (content != null) {
                Request.ContentString = content;
            }
            return Request;
        }

        /// <summary>
        /// Decides whether a listed item should be converted at all; used to skip devices without
        /// the wanted service.
        /// </summary>
        private delegate bool ItemFilter<TItem>(TItem item);
        /// <summary>
        /// Maps one deserialised item to a result. Returning null drops the item, but only when
        /// TResult is a reference type.
        /// </summary>
        private delegate TResult ItemConverter<TResult, TItem>(TItem item);

        /// <summary>
        /// Sends a GET and converts the items in the Data array of the response's ApiResponse
        /// envelope. Every exception is caught and logged: dispatch, deserialisation, a null Data,
        /// a failing converter or filter. Items converted before the failure are returned, so the
        /// result is never null but may be partial or empty.
        /// </summary>
        private List<TResult> ProcessGetRequest<TResult, TItem>(HttpsClientRequest request, ItemConverter<TResult, TItem> converter, ItemFilter<TItem> filter)
        {
            string S = "ProcessGetRequest";
            List<TResult> List = new List<TResult>();
            // This runs before the try, so a null M throws to the caller instead of being logged.
            HueLogger.Log(M.debugEnabled, "PhilipsHue/HueHttpsClient", S, "Sending... {0}", new object[1] { request.Url });
            try
            {
                HttpsClientResponse Response = client.Dispatch(request);
                // Only 200 is treated as data; any other code goes to the error branch and yields
                // an empty list.
                if (Response.Code == 200)
                {
                    ApiResponse<TItem> Result = null;
                    try
                    {
                        string SerialisedResponse = Response.ContentString;
                        JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
                        {
                            JsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                            JsonSettings.NullValueHandling = NullValueHandling.Ignore;
                            Result = JsonConvert.DeserializeObject<ApiResponse<TItem>>(SerialisedResponse, JsonSettings);
                        }
                    }
                    catch (Exception EE)
                    {
                        HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Deserialise failed - {0}. Serialised item - {1}", EE.Message, Response.ContentString);
                    }

                    // A body that did not deserialise was logged above and gives an empty list
                    // instead of an exception.
                    if (Result == null) {
                        return List;
                    }
                    // Without a filter, each item is converted. With one, only items the filter
                    // accepts reach the converter. Otherwise the two loops are the same.
                    if (filter == null)
                    {
                        foreach (TItem Item in Result.Data)
                        {
                            TResult Bla = converter.Invoke(Item);
                            // For value types such as int or double this test always passes, so a
                            // converter's fallback 0 is added like a real reading.
                            if (Bla != null) {
                                List.Add(Bla);
                            }
                        }

                    }
                    else {
                        foreach (TItem Item in Result.Data)
                        {
                            if (filter.Invoke(Item) == true) {
                                TResult Bla = converter.Invoke(Item);
                                if (Bla != null)
                                {
                                    List.Add(Bla);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reads the first error description from an error body. If the body is not in
                    // the envelope form, or its error list is empty, the exception is caught by
                    // the outer handler and logged as a failure instead.
                    string Error = "";
                    if (string.IsNullOrEmpty(Response.ContentString) == false)
                    {
                        string SerialisedResponse = Response.ContentString;
                        JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
                        {
                            JsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                            JsonSettings.NullValueHandling = NullValueHandling.Ignore;
                            var FailureResult = JsonConvert.DeserializeObject<ApiResponse<TItem>>(SerialisedResponse, JsonSettings);
                            Error = FailureResult.Errors[0].Description;
                        }
                    }
                    HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Response code: {0} Content string: {1}", Response.Code, Error);
                }

            }
            catch (Exception EE)
            {
                HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Failure: {0}", EE.Message);
            }
            // Also reached after a caught exception, returning whatever had been added up to that
            // point.
            return List;
        }

        /// <summary>
        /// Like ProcessGetRequest, but each converter call yields a list that is flattened into the
        /// result with AddRange, so one item can give several results. Only dispatch and
        /// deserialisation are wrapped here: an exception thrown by the filter or converter while
        /// looping propagates to the caller.
        /// </summary>
        private List<TResult> ProcessGetRequestList<TResult, TItem>(HttpsClientRequest request, ItemConverter<List<TResult>, TItem> converter, ItemFilter<TItem> filter)
        {
            string S = "ProcessGetRequestList";
            List<TResult> List = new List<TResult>();
            HueLogger.Log(M.debugEnabled, "PhilipsHue/HueHttpsClient", S, "Sending... {0}", new object[1] { request.Url });
            HttpsClientResponse Response;
            // A dispatch failure returns the empty list at once, with nothing else attempted.
            try
            {
                Response = client.Dispatch(request);
            }
            catch (Exception EE)
            {
                HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Failure: {0}", EE.Message);
                return List;
            }
            if (Response.Code == 200)
            {
                ApiResponse<TItem> Result = null;
                try
                {
                    string SerialisedResponse = Response.ContentString;
                    JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
                    {
                        JsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                        JsonSettings.NullValueHandling = NullValueHandling.Ignore;
                        Result = JsonConvert.DeserializeObject<ApiResponse<TItem>>(SerialisedResponse, JsonSettings);
                    }
				}
                catch(Exception EE)
                {
                    HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Deserialise failed - {0}. Serialised item - {1}", EE.Message, Response.ContentString);
                }

                if(Result == null) {
					return List;
                }
                // Converter results that are null add nothing, so items that give no results
                // simply vanish from the flattened list.
                if (filter == null)
                {
					foreach(TItem Item in Result.Data)
                    {
                        List<TResult> Bla = converter.Invoke(Item);
                        if(Bla != null) {
							List.AddRange(Bla);
                        }
                    }
                }
                else {
					foreach(TItem Item in Result.Data)
					{

						if (filter.Invoke(Item) == true)
                        {
                            List<TResult> Bla = converter.Invoke(Item);
                            if (Bla != null)
                            {
                                List.AddRange(Bla);
                            }
                        }
					}
                }
            }
            else
            {
                // Unlike ProcessGetRequest, an error body that cannot be parsed is logged verbatim
                // instead of as a failure, and nothing is thrown out of this branch.
                string Error = "";
                if (string.IsNullOrEmpty(Response.ContentString) == false)
                {
                    string SerialisedResponse = Response.ContentString;
                    JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
                    {
                        JsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                        JsonSettings.NullValueHandling = NullValueHandling.Ignore;
                        try
                        {
                            var FailureResult = JsonConvert.DeserializeObject<ApiResponse<TItem>>(SerialisedResponse, JsonSettings);
                            Error = FailureResult.Errors[0].Description;
                        }
                        catch (Exception)
                        {
                            // A body that is not an error list is logged as it came.
                            Error = SerialisedResponse;
                        }
                    }
                }
                HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Response code: {0} Content string: {1}", Response.Code, Error);
            }
            return List;
        }

        /// <summary>
        /// Shorthand for a GET whose items are all converted, with no filter.
        /// </summary>
        private List<TResult> ProcessGetRequest<TResult, TItem>(HttpsClientRequest request, ItemConverter<TResult, TItem> converter)
        {
            return this.ProcessGetRequest<TResult, TItem>(request, converter, null);
        }

        /// <summary>
        /// Sends a PUT or another body-carrying request and returns true only for HTTP 200. For
        /// other codes the first error description is logged. Any exception, including one from
        /// parsing the error body, is logged and turns into false.
        /// </summary>
        private bool ProcessPutRequest(HttpsClientRequest request)
        {
            string S = "ProcessPutRequest";
            HueLogger.Log(M.debugEnabled, "PhilipsHue/HueHttpsClient", S, "Sending to {0} with {1}", new object[2] { request.Url, request.ContentString });
            try
            {
                HttpsClientResponse Response = client.Dispatch(request);
                if (Response.Code == 200)
                {
                    return true;
                }
                else
                {
                    string Error = "";
                    if (string.IsNullOrEmpty(Response.ContentString) == false)
                    {
                        string SerialisedResponse = Response.ContentString;
                        JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
                        {
                            JsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                            JsonSettings.NullValueHandling = NullValueHandling.Ignore;
                            // JToken is used as the item type because only the errors list of the
                            // envelope is read here.
                            var FailureResult = JsonConvert.DeserializeObject<ApiResponse<JToken>>(SerialisedResponse, JsonSettings);
                            Error = FailureResult.Errors[0].Description;
                        }
                    }
                    HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Response code: {0} Content string: {1}", Response.Code, Error);
                }

            }
            catch (Exception EE)
            {
                HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Failure: {0}", EE.Message);
            }

            return false;
        }

        /// <summary>
        /// Registers a new application on the bridge with a POST to /api. On success it returns the
        /// issued username, installs it as the application key through ew and returns true. On any
        /// failure it returns an empty name and false. responseCode always receives the HTTP status
        /// of the reply.
        /// </summary>
        public bool f(out string userName, out int responseCode)
        {
            //Create a User
            string S = "CreateUser";
            // Built directly rather than through CreateRequest, so no application key header is
            // attached, since there is no key yet when this runs.
            HttpsClientRequest Request = new HttpsClientRequest();
            Request.Url = new UrlParser(this.BuildUrl(null));
            Request.RequestType = RequestType.Post;
            // Requests a client key alongside the username; only the username is read below.
            Request.ContentString = "{\"devicetype\": \"ZenvatixHue#Processor\", \"generateclientkey\":true}";

            // Not wrapped in a try, so a transport failure propagates to the caller, and
            // responseCode is left unassigned in that case.
            HttpsClientResponse Response = client.Dispatch(Request);
            HueLogger.Log(M.debugEnabled, "PhilipsHue/HueHttpsClient", "CreateUser", "Sending... {0}", Request.Url);

            responseCode = Response.Code;
            if (Response.Code == 200)
            {
                string ER;
                int EC;
                // A 200 reply can still carry an error object, so the body is checked before it is
                // read as a success.
                if (this.f(Response.ContentString, out ER, out EC))
                {
                    HueLogger.Log("PhilipsHue/HueHttpsClient", S, "CreateUser failed ({0}): {1}", EC, ER);
                    userName = String.Empty;
                    return false;
                }

                string SerialisedCreateUserResponse = Response.ContentString;
                JsonSerializerSettings JsonSettings = new JsonSerializerSettings();
                {
					JsonSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
					JsonSettings.NullValueHandling = NullValueHandling.Ignore;
                    // Expects an array whose first element has a Success map; the "username" entry
                    // of that map becomes the key.
                    var CreateUserResult = JsonConvert.DeserializeObject<CreateUserResponse[]>(SerialisedCreateUserResponse, JsonSettings);

                    if (CreateUserResult != null && CreateUserResult.Length > 0 && CreateUserResult[0].Success != null && CreateUserResult[0].Success.Count > 0)
                    {
                        userName = CreateUserResult[0].Success["username"];
                        // From here on, every request built by CreateRequest carries this username
                        // as its key.
                        ew(userName);
                        return true;
                    }
                    else
                    {
                        HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Username could not be retrieved from API response.");
                    }
                }
            }
            else
            {
                // For non-200 replies the raw body is logged unparsed.
                string Error = "";
                if (string.IsNullOrEmpty(Response.ContentString) == false)
                {
                    Error = Response.ContentString;
                }
                HueLogger.Log("PhilipsHue/HueHttpsClient", S, "Creating user response code: {0} Content string: {1}", Response.Code, Error);
            }

            userName = String.Empty;
            return false;
        }

        /// <summary>
        /// Turns one device into a result for each of its light services, so a device with two
        /// lights gives two entries. Each entry gets an extra GET through R for that light's name,
        /// which is appended to the device name: device "Hall" with a light named "Lamp" gives
        /// "Hall Lamp". A device without a name or services, or with no light service, gives null
        /// and adds nothing.
        /// </summary>
        private List<t> ConvertDeviceToLights(DeviceResponse device)
        {
            if (device == null || device.Id == null || device.Metadata == null || device.Metadata.Name == null || device.Services == null)
            {
                return null;
            }

            List<t> List = new List<t>();

            foreach (DeviceResponseService service in device.Services)
            {
                if (service.RType == "light")
                {
                    t Light = new t();
                    Light.f = device.Id;
                    Light.L = device.Metadata.Name;
                    Light.R = service.RId;
                    // If the lookup fails, R returns null and the entry keeps the device name
                    // alone.
                    string RoomName = R(service.RId);
                    if (RoomName != null)
                    {
                        Light.L += " " + RoomName;
                    }
                    List.Add(Light);
                }
            }

            if (List.Count > 0)
            {
                return List;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Filter for the light listing: true when at least one service is of type "light".
        /// </summary>
        private bool HasLightService(DeviceResponse device)
        {
            if (device == null || device.Services == null)
            {
                return false;
            }

            foreach (DeviceResponseService service in device.Services)
            {
                if (service.RType == "light")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lists every light on the bridge from a single GET of all devices, plus one nested GET
        /// per light for its name. The result is never null; when the request fails it is empty.
        /// </summary>
        internal List<t> f()
        {
            // The list variant is needed because ConvertDeviceToLights can return several lights
            // for one device.
            List<t> Result = this.ProcessGetRequestList<t, DeviceResponse>(this.CreateRequest(RequestType.Get, "device", null), ConvertDeviceToLights, HasLightService);
            if (Result != null)
            {
                return Result;
            }
            else
            {
                return new List<t>();
            }
        }

        /// <summary>
        /// Builds one sensor entry per device, keeping the id of each service type it knows. A
        /// service type that appears twice keeps the last id seen, and types it does not list are
        /// ignored.
        /// </summary>
        private l ConvertDeviceToSensor(DeviceResponse device)
        {
            if (device == null || device.Id == null || device.Metadata == null || device.Metadata.Name == null || device.Services == null)
            {
                return null;
            }

            l Sensors = new l();
            Sensors.f = device.Id;
            Sensors.c = device.Metadata.Name;
            foreach (DeviceResponseService service in device.Services)
            {
                switch (service.RType)
                {
                    case "motion":
                        Sensors.R = service.RId;
                        break;
                    case "light_level":
                        Sensors.L = service.RId;
                        break;
                    case "temperature":
                        Sensors.M = service.RId;
                        break;
                    case "device_power":
                        Sensors.u = service.RId;
                        break;
                    case "contact":
                        Sensors.C = service.RId;
                        break;
                }
            }
            return Sensors;
        }

        /// <summary>
        /// Filter for the sensor listing. A device_power service alone does not qualify, so devices
        /// that only report power are left out, even though ConvertDeviceToSensor would record it.
        /// </summary>
        private bool HasSensorService(DeviceResponse device)
        {
            if (device == null || device.Services == null)
            {
                return false;
            }

            foreach (DeviceResponseService service in device.Services)
            {
                if (service.RType == "motion")
                {
                    return true;
                }

                if (service.RType == "light_level")
                {
                    return true;
                }

                if (service.RType == "temperature")
                {
                    return true;
                }

                if (service.RType == "contact")
                {
                    return true;
                }
            }
            return false;
        }

        internal List<l> fd()
        {
            // Because this uses ProcessGetRequest, a converter exception ends the listing with the
            // sensors gathered so far instead of propagating.
            List<l> Result = this.ProcessGetRequest<l, DeviceResponse>(this.CreateRequest(RequestType.Get, "device", null), ConvertDeviceToSensor, HasSensorService);
            if (Result != null)
            {
                return Result;
            }
            else
            {
                return new List<l>();
            }
        }

        /// <summary>
        /// Maps a grouped_light resource to a group entry and fetches its owner's name with one
        /// more GET. The owner type test is case-insensitive: owners of type private_group or
        /// bridge_home, and groups with an incomplete owner, are skipped.
        /// </summary>
        private m ConvertGroup(GroupResponse group)
        {
            if (group == null || group.Id == null || group.Owner == null || group.Owner.RType == null || group.Owner.Rid == null || (group.Owner.RType.ToLower() == "private_group") || (group.Owner.RType.ToLower() == "bridge_home"))
            {
                return null;
            }

            m NewGroup = new m();
            NewGroup.f = group.Id;
            NewGroup.L = group.Owner.RType;
            NewGroup.M = group.Owner.Rid;
            // For an owner of type "room" this requests "room/<rid>". An empty string comes back
            // when the lookup fails, so a group is still listed without a name.
            NewGroup.R = this.GetOwnerName(group.Owner.RType, group.Owner.Rid);
            return NewGroup;
        }

        /// <summary>
        /// Lists grouped lights with their owners; each listed group costs one extra request for
        /// its owner name.
        /// </summary>
        internal List<m> fe()
        {
            List<m> Result = this.ProcessGetRequest<m, GroupResponse>(this.CreateRequest(RequestType.Get, "grouped_light", null), ConvertGroup);
            if (Result != null)
            {
                return Result;
            }
            else
            {
                return new List<m>();
            }
        }

        private Z ConvertScene(SceneResponse scene)
        {
            // This reads scene.Metadata and scene.Group without null tests, so a scene missing
            // either of them throws. That exception is caught in ProcessGetRequest and ends the
            // listing.
            if (scene == null || scene.Id == null || scene.Metadata.Name == null || scene.Group.Rid == null)
            {
                return null;
            }

            Z NewScene = new Z();
            NewScene.f = scene.Id;
            NewScene.R = scene.Metadata.Name;
            // L holds the id of the group that the scene belongs to, taken from scene.Group.Rid.
            NewScene.L = scene.Group.Rid;
            return NewScene;
        }

        internal List<Z> ff()
        {
            List<Z> Result = this.ProcessGetRequest<Z, SceneResponse>(this.CreateRequest(RequestType.Get, "scene", null), ConvertScene);
            if (Result != null)
            {
                return Result;
            }
            else
            {
                return new List<Z>();
            }
        }

        /// <summary>
        /// Builds the same Z shape as ConvertScene, with the same tests, so the scene and smart
        /// scene listings produce interchangeable entries.
        /// </summary>
        private Z ConvertSmartScene(SmartSceneResponse scene)
        {
            if (scene == null || scene.Id == null || scene.Metadata.Name == null || scene.Group.Rid == null)
            {
                return null;
            }

            Z NewScene = new Z();
            NewScene.f = scene.Id;
            NewScene.R = scene.Metadata.Name;
            NewScene.L = scene.Group.Rid;
            return NewScene;
        }

        /// <summary>
        /// Lists smart scenes. The list comes straight from ProcessGetRequest, which never returns
        /// null.
        /// </summary>
        internal List<Z> R()
        {
            return this.ProcessGetRequest<Z, SmartSceneResponse>(this.CreateRequest(RequestType.Get, "smart_scene", null), ConvertSmartScene);
        }

        /// <summary>
        /// Reads one light's state. A reply without an "on" block is rejected; dimming, colour
        /// temperature and xy colour are optional, and each field stays at its default when its
        /// block is absent.
        /// </summary>
        private a ConvertLightState(LightResponse light)
        {
            if (light == null || light.Id == null || light.On == null)
            {
                return null;
            }

            a Light = new a();
            Light.f = light.Id;
            Light.R = light.On.On;
            if (light.Dimming != null)
            {
                Light.L = light.Dimming.Brightness;
            }
            if (light.ColourTemperature != null)
            {
                Light.M = light.ColourTemperature.Mirek;
            }
            if (light.Colour != null)
            {
                Light.u = light.Colour.Xy.X;
                Light.C = light.Colour.Xy.Y;
            }

            return Light;
        }

        /// <summary>
        /// Fetches one light by id. Null means the request failed or the light's reply was
        /// unusable.
        /// </summary>
        internal a ex(string lightId)
        {
            List<a> Result = this.ProcessGetRequest<a, LightResponse>(this.CreateRequest(RequestType.Get, "light/" + lightId, null), ConvertLightState);
            if (Result == null || Result.Count == 0)
            {
                return null;
            }
            else
            {
                return Result[0];
            }
        }

        /// <summary>
        /// Returns the light's name; a reply with no name data gives null, and the item is dropped.
        /// </summary>
        private string GetLightName(LightResponse light)
        {
            if (light == null || light.Id == null || light.Data == null || light.Data.Name == null)
            {
                return null;
            }
            else {
                return light.Data.Name;
            }
        }

        /// <summary>
        /// Returns a light's name or null. ConvertDeviceToLights uses it to label each light
        /// service.
        /// </summary>
        internal string R(string lightId)
        {
            List<string> Result = this.ProcessGetRequest<string, LightResponse>(this.CreateRequest(RequestType.Get, "light/" + lightId, null), GetLightName);
            if (Result == null || Result.Count == 0)
            {
                return null;
            }
            else
            {
                return Result[0];
            }
        }

        /// <summary>
        /// Keeps the motion resource id and its enabled flag; R carries the enabled state.
        /// </summary>
        private G ConvertMotion(MotionResponse motion)
        {
            if (motion == null || motion.Id == null)
            {
                return null;
            }

            G Motion = new G();
            Motion.f = motion.Id;
            Motion.R = motion.Enabled;
            return Motion;
        }

        /// <summary>
        /// Falls back to 0 when the reply has no light block, and ProcessGetRequest keeps that 0,
        /// so a missing reading reads as darkness.
        /// </summary>
        private int ConvertLightLevel(LightLevelResponse lightLevel)
        {
            if (lightLevel == null || lightLevel.Light == null)
            {
                return 0;
            }

            return lightLevel.Light.LightLevel;
        }

        /// <summary>
        /// Same fallback rule as ConvertLightLevel: a reply without a temperature block yields 0,
        /// not a missing value.
        /// </summary>
        private double ConvertTemperature(TemperatureResponse temperature)
        {
            if (temperature == null || temperature.Temperature == null)
            {
                return 0;
            }

            return temperature.Temperature.Temperature;
        }

        /// <summary>
        /// Returns an empty G instead of null when there is no report. Because a reference result
        /// is only dropped when null, that empty entry still reaches the caller, with a null f and
        /// a false u.
        /// </summary>
        private G ConvertContact(ContactResponse contact)
        {
            G Contact = new G();

            if (contact == null || contact.ContactReport == null || string.IsNullOrEmpty(contact.ContactReport.State))
            {
                return Contact;
            }

            Contact.f = contact.Id;
            // True only for the exact state string "contact"; any other reported state gives
            // false.
            Contact.u = (contact.ContactReport.State == "contact") ? true : false;

            return Contact;
        }

        /// <summary>
        /// Combines up to four sensor resources into one G, with one GET for each id that is not
        /// empty. The motion read sets f and the enabled flag; light level goes to L, temperature
        /// to M, and contact to u.
        /// </summary>
        internal G f(string motionId, string lightLevelId, string temperatureId, string contactId)
        {
            G SensorState = new G();
            // A motion id whose read fails ends the whole call with null, even when the other ids
            // would have answered. Without a motion id, the result starts as an empty G.
            if (string.IsNullOrEmpty(motionId) == false)
            {
                List<G> Responses = this.ProcessGetRequest<G, MotionResponse>(this.CreateRequest(RequestType.Get, "motion/" + motionId, null), ConvertMotion);
                if (Responses == null || Responses.Count == 0)
                {
                    return null;
                }
                else
                {
                    SensorState = Responses[0];
                }
            }

            // A failed light level read stores 0 instead of leaving the field alone.
            if (string.IsNullOrEmpty(lightLevelId) == false)
            {
                List<int> Responses = this.ProcessGetRequest<int, LightLevelResponse>(this.CreateRequest(RequestType.Get, "light_level/" + lightLevelId, null), ConvertLightLevel);
                if ((Responses != null) && (Responses.Count > 0))
                {
                    SensorState.L = Responses[0];
                }
                else
                {
                    SensorState.L = 0;
                }
            }

            if (string.IsNullOrEmpty(temperatureId) == false)
            {
                List<double> Responses = this.ProcessGetRequest<double, TemperatureResponse>(this.CreateRequest(RequestType.Get, "temperature/" + temperatureId, null), ConvertTemperature);
                if ((Responses != null) && (Responses.Count > 0))
                {
                    SensorState.M = Responses[0];
                }
                else
                {
                    SensorState.M = 0;
                }
            }

            // A failed contact read changes nothing, so u keeps its default.
            if (string.IsNullOrEmpty(contactId) == false)
            {
                List<G> Responses = this.ProcessGetRequest<G, ContactResponse>(this.CreateRequest(RequestType.Get, "contact/" + contactId, null), ConvertContact);
                if ((Responses != null) && (Responses.Count > 0))
                {
                    SensorState.u = Responses[0].u;
                    // When a contact id is given, its resource id replaces the motion id in f;
                    // a blank contact result keeps the motion id.
                    SensorState.f = Responses[0].f ?? SensorState.f;
                }
            }

            return SensorState;
        }

        /// <summary>
        /// Reads a grouped light's state; both the dimming and on blocks are required, and a reply
        /// lacking either is dropped.
        /// </summary>
        private J ConvertGroupState(GroupResponse group)
        {
            if (group == null || group.Id == null || group.Dimming == null || group.On == null)
            {
                return null;
            }

            J NewState = new J();
            NewState.f = group.Id;
            NewState.L = group.Dimming.Brightness;
            NewState.R = group.On.On;

            return NewState;
        }

        /// <summary>
        /// Fetches one grouped light's state by id, or null when none could be read.
        /// </summary>
        internal J ey(string groupId)
        {
            List<J> Result = this.ProcessGetRequest<J, GroupResponse>(this.CreateRequest(RequestType.Get, "grouped_light/" + groupId, null), ConvertGroupState);
            if (Result == null || Result.Count == 0)
            {
                return null;
            }
            else
            {
                return Result[0];
            }
        }

        /// <summary>
        /// Keeps the battery level reported in the power state, with the resource id.
        /// </summary>
        private e ConvertDevicePower(DevicePowerResponse devicePower)
        {
            if (devicePower == null || devicePower.Id == null || devicePower.PowerState == null)
            {
                return null;
            }

            e Result = new e();
            Result.f = devicePower.Id;
            Result.R = devicePower.PowerState.BatteryLevel;

            return Result;
        }

        /// <summary>
        /// Fetches one device_power resource by id, or null when none could be read.
        /// </summary>
        internal e ez(string devicePowerId)
        {
            List<e> Result = this.ProcessGetRequest<e, DevicePowerResponse>(this.CreateRequest(RequestType.Get, "device_power/" + devicePowerId, null), ConvertDevicePower);
            if (Result == null || Result.Count == 0)
            {
                return null;
            }
            else
            {
                return Result[0];
            }
        }

        /// <summary>
        /// Reads the generic name from a reply for any resource type; a reply without metadata
        /// gives null and is dropped.
        /// </summary>
        private string GetResourceName(NameByRidResponse resource)
        {
            if (resource == null || resource.Metadata == null)
            {
                return null;
            }
            return resource.Metadata.Name;
        }

        /// <summary>
        /// Looks up a name by resource type and id. The special "bridge_home" type returns its own
        /// type string without a request. The comparison is case-sensitive and throws when
        /// resourceType is null.
        /// </summary>
        private string GetOwnerName(string resourceType, string resourceId)
        {
            if (resourceType.Equals("bridge_home"))
            {
                return resourceType;
            }
            // An empty string, not null, signals a failed lookup, so callers can store the result
            // directly as a name.
            List<string> Result = this.ProcessGetRequest<string, NameByRidResponse>(this.CreateRequest(RequestType.Get, resourceType + "/" + resourceId, null), GetResourceName);
            if (Result == null || Result.Count == 0)
            {
                return String.Empty;
            }
            else {
                return Result[0];
            }
        }

        private string GetDeviceName(NameByRidResponse device)
        {
            if (device == null || device.Metadata == null)
            {
                return null;
            }
            return device.Metadata.Name;
        }

        /// <summary>
        /// Looks up a device's name with a GET of "device/&lt;id&gt;", giving an empty string on
        /// failure.
        /// </summary>
        private string GetDeviceNameById(string deviceId)
        {
            List<string> Result = this.ProcessGetRequest<string, NameByRidResponse>(this.CreateRequest(RequestType.Get, "device/" + deviceId, null), GetDeviceName);
            if (Result == null || Result.Count == 0)
            {
                return String.Empty;
            }
            else
            {
                return Result[0];
            }
        }

        /// <summary>
        /// Serialises a request with the shared settings. On failure it logs the error and returns
        /// an empty string, which every sender treats as a reason to stop before dispatching
        /// anything.
        /// </summary>
        private string SerialiseContent(object content)
        {
            try
            {
                return JsonConvert.SerializeObject(content, Newtonsoft.Json.Formatting.None, serializerSettings);
            }
            catch (Exception E)
            {
                HueLogger.Log("PhilipsHue/HueHttpsClient", "SerialiseContent", E.Message);
                return String.Empty;
            }
        }

        /// <summary>
        /// Turns a light or group on at a brightness given on a 0 to 65535 scale. An optional
        /// transition is sent only when duration is positive. The result is true only when the
        /// bridge answers 200.
        /// </summary>
        private bool SetBrightness(string resource, int level, int duration)
        {
            // Clamps the level to 0 to 65535 and converts it to a percentage: 65535 gives 100,
            // 32768 gives about 50.0008, and negative input gives 0.
            double RR = Math.Min(Math.Max(level, (double)0), (double)65535) / (double)65535 * (double)100;
           
            LightRequest AC = new LightRequest();
            // Setting a brightness always switches the target on as well.
            AC.On = new RequestOn { On = true };
            AC.Dimming = new RequestDimming { Brightness = RR };
			if (duration > 0)
            {
                AC.Dynamics = new RequestDynamics {Duration = duration };
            }

			string Content = this.SerialiseContent(AC);
            if (string.IsNullOrEmpty(Content))
            {
                return false;
            }
            // resource is a path such as "light/<id>" or "grouped_light/<id>", supplied by the
            // public wrappers below.
            return this.ProcessPutRequest(this.CreateRequest(RequestType.Put, resource, Content));
        }

        public bool R(string lightId, int level, int duration)
        {
            return this.SetBrightness("light/" + lightId, level, duration);
        }

        public bool L(string groupId, int level, int duration)
        {
            return this.SetBrightness("grouped_light/" + groupId, level, duration);
        }

        /// <summary>
        /// Sets an xy colour from level, hue and saturation, each given on a 0 to 65535 scale. The
        /// target is switched on, and an optional transition is sent when duration is positive.
        /// </summary>
        private bool SetColour(string resource, int level, int hue, int saturation, int duration)
        {
            // Unlike SetBrightness, level is scaled to 0 to 1 here rather than to a percentage;
            // 32768 gives about 0.5.
            double RR = Math.Min(Math.Max(level, (double)0), (double)65535) / (double)65535;
            // Hue becomes degrees: 16384 gives about 90.0 and 65535 gives 360. Saturation on the
            // next line is scaled to 0 to 1.
            double HH = Math.Min(Math.Max(hue, (double)0), (double)65535) / (double)65535 * (double)360;
            double SS = Math.Min(Math.Max(saturation, (double)0), (double)65535) / (double)65535;
            // The first two elements of the returned array are sent as the x and y of the colour;
            // no brightness is sent with it.
            double[] Rs = ColourConverter.To_RGB(HH, SS, RR);

            LightRequest AC = new LightRequest() { On = new RequestOn { On = true }, Colour = new RequestColour() { XY = new RequestXY() {  X = Rs[0], Y = Rs[1] } } };
            if (duration > 0)
            {
                AC.Dynamics = new RequestDynamics { Duration = duration };
            }
            string Content = this.SerialiseContent(AC);
            if (string.IsNullOrEmpty(Content)) 
            {
                return false;
            }
            return this.ProcessPutRequest(this.CreateRequest(RequestType.Put, resource, Content));
        }

        public bool R(string lightId, int level, int hue, int saturation, int duration)
        {
            return this.SetColour("light/" + lightId, level, hue, saturation, duration);
        }

        public bool L(string groupId, int level, int hue, int saturation, int duration)
        {
            return this.SetColour("grouped_light/" + groupId, level, hue, saturation, duration);
        }

        /// <summary>
        /// Sets a colour temperature given in kelvin, converted to mirek. The target is switched
        /// on, and an optional transition is sent when duration is positive. level is not used in
        /// the request.
        /// </summary>
        private bool SetColourTemperature(string resource, int level, int temperature, int duration)
        {
            // Clamps the temperature to 2000 to 6500 K before dividing, which also rules out
            // division by zero. Integer division truncates: 2700 K gives 370 mirek, 6500 gives 153
            // and 2000 gives 500.
            int RR = (int)(1000000 / Math.Min(6500, Math.Max(2000, temperature)));
            LightRequest AC = new LightRequest() { On = new RequestOn { On = true }, ColourTemperature = new RequestColourTemperature() { Mirek = RR } };
            if (duration > 0)
            {
                AC.Dynamics = new RequestDynamics { Duration = duration };
            }

            string Content = this.SerialiseContent(AC);
            if (string.IsNullOrEmpty(Content))
            {
                return false;
            }
            return this.ProcessPutRequest(this.CreateRequest(RequestType.Put, resource, Content));
        }

        public bool R(string lightId, int level, int temperature, int duration)
        {
            return this.SetColourTemperature("light/" + lightId, level, temperature, duration);
        }

        public bool L(string groupId, int level, int temperature, int duration)
        {
            return this.SetColourTemperature("grouped_light/" + groupId, level, temperature, duration);
        }

        /// <summary>
        /// Recalls a scene, with action active or inactive chosen by the flag. A transition
        /// duration is added only when it is positive.
        /// </summary>
        public bool f(string sceneId, int duration, bool active)
        {
            object AC;

            SceneRequestAction Ra = (active) ? SceneRequestAction.active : SceneRequestAction.inactive;

            if (duration > 0)
            {
                // The nested initializer Recall = { ... } sets members on the Recall object that
                // already exists, so each request type must create Recall itself; otherwise this
                // line throws NullReferenceException.
                AC = new SceneTransitionedRequest() { Recall = { Action = Ra, 
                        Duration = duration} };
            }else{
                AC = new SceneRequest() { Recall = { Action = Ra } };
            }
            
            string Content = this.SerialiseContent(AC);
            if (string.IsNullOrEmpty(Content))
            {
                return false;
            }
            return this.ProcessPutRequest(this.CreateRequest(RequestType.Put, "scene/" + sceneId, Content));
        }

        /// <summary>
        /// Activates a smart scene; unlike the scene recall, it takes no duration or state flag.
        /// </summary>
        public bool fa(string smartSceneId)
        {
            SmartSceneRequest AC = new SmartSceneRequest() { Recall = new RequestRecall<SmartSceneRequestAction>() { Action = SmartSceneRequestAction.activate } };

            string Content = this.SerialiseContent(AC);
            if (string.IsNullOrEmpty(Content))
            {
                return false;
            }

            return this.ProcessPutRequest(this.CreateRequest(RequestType.Put, "smart_scene/" + smartSceneId, Content));
        }

        /// <summary>
        /// Switches a light or group on or off, with only the on state and an optional transition
        /// in the body, so brightness and colour are left as they are.
        /// </summary>
        private bool SetPower(string resource, bool on, int duration)
        {
            LightRequest AC = new LightRequest();
            AC.On = new RequestOn { On = on };

			if (duration > 0)
			{
				AC.Dynamics = new RequestDynamics { Duration = duration };
			}

			string Content = this.SerialiseContent(AC);
			if (string.IsNullOrEmpty(Content))
			{
				return false;
			}
			return this.ProcessPutRequest(this.CreateRequest(RequestType.Put, resource, Content));
        }

        public bool R(string lightId, bool on, int duration)
        {
            return this.SetPower("light/" + lightId, on, duration);
        }

        public bool L(string groupId, bool on, int duration)
        {
            return this.SetPower("grouped_light/" + groupId, on, duration);
        }

        /// <summary>
        /// Enables or disables a motion sensor resource by id; the result is true only on HTTP 200.
        /// </summary>
        public bool f(string motionId, bool enabled)
		{
            MotionRequest AC = new MotionRequest() {  Enabled = enabled };
            string Content = this.SerialiseContent(AC);
            if (string.IsNullOrEmpty(Content))
            {
                return false;
            }
            return this.ProcessPutRequest(this.CreateRequest(RequestType.Put, "motion/" + motionId, Content));
        }

        /// <summary>
        /// Aborts any request in flight before disposing the client.
        /// </summary>
        public void Dispose()
        {
            client.Abort();
            client.Dispose();
            // Clearing the field means any request method called after disposal fails with a
            // NullReferenceException, caught or not depending on the method.
            client = null;
        }
    }
}
