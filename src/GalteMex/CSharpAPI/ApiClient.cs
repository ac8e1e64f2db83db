/*
 * Calls a remote HTTP API over HTTPS for the rest of the library, keeping one shared session token
 * and an index into Config.Servers for the server in use. APICall is the entry point: it makes
 * sure a session exists, sends the request through APICallInner to the current server, and on an
 * unreadable or unauthorized reply renews the session and tries once more. UpdateSession gets a
 * session by challenge and response: getchallenge is sent with failover across servers, the
 * challenge is signed with HMAC-SHA1 under Config.ClientKey, and newsession returns the token.
 * Config must be parsed before the first call, because the server list, the key and the timeout
 * come from it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace GalteMex.CSharpAPI
{
    static class ApiClient
    {
        /// <summary>
        /// Like Func but with an out parameter, which Func cannot declare; the out flag tells the
        /// failover loop whether the server itself could not be reached.
        /// </summary>
        private delegate Tuple<string, bool> Fun<T0, T1, T2>(T0 server, T1 url, out T2 bWebException);

        /// <summary>
        /// Held as a long so Interlocked.Read and Interlocked.Exchange give atomic access across
        /// threads; int.MaxValue here means every server failed.
        /// </summary>
        private static long currentServer_s;
        /// <summary>
        /// Format string whose {0} takes one entry of Config.Servers; the function name is appended
        /// after its trailing slash.
        /// </summary>
        private static readonly string url_s;

        // session id
        private static string Session { get; set; }
        internal static string CurrentDomain { get; private set; }
        private static string ServerException { get; set; }

        internal static int CurrentServer
        {
            get
            {
                return Convert.ToInt32(Interlocked.Read(ref currentServer_s));
            }
            set
            {
                // Exchange returns the old value, so the exception below is raised only on the
                // change into int.MaxValue, and setting it again while already int.MaxValue stays
                // silent. The new value is stored before the throw, so Connectivity reports false
                // afterwards.
                long previous = Interlocked.Exchange(ref currentServer_s, Convert.ToInt64(value));
                if (value == int.MaxValue && previous != int.MaxValue)
                {
                    string strErrMsg = Config.Servers.Count > 1 ? "All configured API Service instances are unavailable" : "The single configured API Service instance is unavailable";
                    // The last failure text saved by APICallInner is added only when
                    // VerboseLogging is on.
                    if (Config.VerboseLogging && !string.IsNullOrWhiteSpace(ServerException))
                        strErrMsg += Environment.NewLine + Environment.NewLine + (ServerException ?? string.Empty);
                    throw new InvalidOperationException(strErrMsg);
                }
            }
        }

        /// <summary>
        /// False from the moment the failover loop finds no reachable server until a later failover
        /// call succeeds and stores a real index.
        /// </summary>
        internal static bool Connectivity
        {
            get { return CurrentServer != int.MaxValue; }
        }

        static ApiClient()
        {
            url_s = "https://{0}/galtemex/api/authentication/v4/RawHttpWithSSL/";

            // A callback set elsewhere is kept; otherwise a server certificate is accepted only
            // when the SSL policy check reports no errors.
            if (ServicePointManager.ServerCertificateValidationCallback == null)
            {
                ServicePointManager.ServerCertificateValidationCallback += (a, b, c, d) =>
                {
                    return d == SslPolicyErrors.None;
                };
            }

            // Starts on the first configured server; this goes through the setter, which cannot
            // throw for 0.
            CurrentServer = 0;

            // local domain name
            try
            {
                // First label of the machine's DNS domain, e.g. sales.corp.local gives sales; with
                // no domain the result is an empty string, and only an exception falls back to
                // domain.
                CurrentDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName.Split('.')[0];
            }
            catch (Exception)
            {
                CurrentDomain = "domain";
            }
        }

        // make an API call
        internal static string APICall(string fun, Dictionary<string, string> arguments, APIMethodType method = APIMethodType.Post)
        {
            // Returns the server's reply text, or an exception message when no session can be set
            // up, so callers get failures as strings and not as exceptions. The caller's arguments
            // dictionary gets a session entry added.
            string oldSession = Session;
            // if not session has been started, try to create one...
            if (string.IsNullOrWhiteSpace(oldSession))
            {
                Trace.Write("Attempting to create a session");
                try
                {
                    // An exception from UpdateSession, including the one the CurrentServer setter
                    // throws when no server answers, ends the call with its message as the result.
                    UpdateSession(oldSession);
                }
                catch (Exception ex)
                {
                    return ex.Message ?? "exception";
                }
            }

            Tuple<string, bool> res = null;

            // At most two attempts: e.g. an unauthorized reply renews the session and the call
            // repeats once; if the second reply is unauthorized too, the session is renewed again
            // and that second reply is returned.
            int retry = 0;
            while (retry < 2)
            {
                // Read again on each pass because UpdateSession, or another thread, may have
                // replaced it; UpdateSession compares against this value.
                oldSession = Session;
                arguments["session"] = oldSession;  // session required

                // No failover here: ordinary calls stay on CurrentServer, and only getchallenge in
                // UpdateSession moves to another server.
                res = APICallInner(fun, arguments, method, false);

                Dictionary<string, string> resultDict = null;
                // Item2 is true only for HTTP 403, whose reply is returned as it is, with no
                // session renewal.
                if (res != null && res.Item2)
                    break;
                if (res != null && !res.Item2)
                    resultDict = ParseApiJson(res.Item1);
                // A null dictionary covers empty replies, error texts from APICallInner that
                // ParseApiJson rejects, and bodies that are not JSON, so each of these also
                // triggers a renewal.
                if (resultDict == null || (resultDict.ContainsKey("result") && resultDict["result"] == "unauthorized"))
                {
                    retry++;
                    Trace.Write("Attempting to renew session");
                    try
                    {
                        UpdateSession(oldSession); // maybe we timed out
                    }
                    catch (Exception ex)
                    {
                        return ex.Message ?? "exception";
                    }
                }
                else // For any other reason, we are out of here
                {
                    break;
                }
            }

            return res != null ? res.Item1 : string.Empty;
        }

        /// <summary>
        /// Synchronized lets one renewal run at a time; a thread that waited finds Session changed
        /// from the value it saw and returns without a second exchange.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void UpdateSession(string oldSession)
        {
            // Must be the one updating it for it to expire
            var sessionInCache = Session;
            // With an empty cached session, or the same one the caller saw, a new one is fetched.
            if (!string.IsNullOrWhiteSpace(sessionInCache) && sessionInCache != oldSession)
                return;
            // do another call to fetch the remote token
            Dictionary<string, string> arguments = new Dictionary<string, string>();

            // getchallenge is the only call made with failover, so it also picks the server that
            // newsession and later calls use; it carries no session argument.
            string result = APICallInner("getchallenge", arguments, APIMethodType.Get, true).Item1;

            if (string.IsNullOrWhiteSpace(result))
                throw new Exception("Failed to call GetChallenge");

            Dictionary<string, string> resultDict = ParseApiJson(result);
            if (resultDict == null)
            {
                var strErrMsg = "GetChallenge call failed";
                if (Config.VerboseLogging)
                    strErrMsg += ", server response: " + Environment.NewLine + Environment.NewLine + (result ?? "<null>");

                throw new Exception(strErrMsg);
            }

            // The expected reply has result set to success and the challenge in details as base64
            // text.
            if (resultDict.ContainsKey("result") && resultDict["result"] == "success")
            {
                if (resultDict.ContainsKey("details"))
                {
                    // ok, now we can invoke newsession
                    string strChallenge = resultDict["details"];

                    string strResponse = ComputeResponse(strChallenge);

                    Dictionary<string, string> newSessionArgDict = new Dictionary<string, string>();
                    newSessionArgDict.Add("response", strResponse);
                    // Runs without failover, so it goes to the server that the getchallenge
                    // failover picked.
                    result = APICallInner("newsession", newSessionArgDict, APIMethodType.Post, false).Item1;

                    if (string.IsNullOrWhiteSpace(result))
                        throw new Exception("Failed to call NewSession");

                    resultDict = ParseApiJson(result);
                    if (resultDict == null)
                        throw new Exception(string.Format("NewSession call failed, server response: {0}", result ?? "<null>"));

                    if (resultDict.ContainsKey("result") && resultDict["result"] == "success")
                    {
                        if (resultDict.ContainsKey("details"))
                        {
                            // save it
                            Session = resultDict["details"];
                            return;
                        }

                        throw new Exception("NewSession missing required key 'Details'");
                    }

                    if (resultDict.ContainsKey("result"))
                    {
                        // An error result whose details are unknown is reported as a client key
                        // problem.
                        if (resultDict["result"] == "error" && resultDict.ContainsKey("details") && resultDict["details"] == "unknown")
                            throw new Exception("NewSession failed. ClientKey is likely to be invalid.");
                        throw new Exception("NewSession failed. Result = " + result);
                    }

                    throw new Exception("NewSession missing required key 'Result'");
                }

                throw new Exception("GetChallenge missing required key 'details'");
            }

            if (resultDict.ContainsKey("result"))
            {
                throw new Exception("GetChallenge failed. Result = " + result);
            }

            throw new Exception("GetChallenge output missnig required key 'result'");
        }

        /// <summary>
        /// The challenge must be base64, or Convert.FromBase64String throws a FormatException,
        /// which reaches APICall through UpdateSession. The response is the base64 of the 20-byte
        /// HMAC-SHA1 of the decoded challenge, keyed with Config.ClientKey, so the server has to
        /// compute the same value with the same key.
        /// </summary>
        private static string ComputeResponse(string challenge)
        {
            // do a yubikey thing
            byte[] byteChallenge = Convert.FromBase64String(challenge);

            var hmac = new HMACSHA1(Config.ClientKey);
            byte[] hash = hmac.ComputeHash(byteChallenge);

            string hashB64 = Convert.ToBase64String(hash);

            Trace.WriteLine("Client Key: " + Config.ClientKey);
            Trace.WriteLine("challenge: " + challenge);
            Trace.WriteLine("challenge binary: " + byteChallenge);
            Trace.WriteLine("challenge hashed: " + hash);

            Trace.WriteLine("Response calculated");

            return hashB64;
        }

        /// <summary>
        /// With bFailover false, only the current server is tried; with true, servers are tried
        /// in order from the current one, wrapping around.
        /// </summary>
        private static Tuple<string, bool> APICallInner(string function, Dictionary<string, string> arguments, APIMethodType methodType, bool bFailover)
        {
            // Makes one request to one server and reports through bWebException whether it failed
            // in a way that should move on to the next server; only a WebException other than 403
            // sets it.
            Fun<string, string, bool> callApi = (string server, string strUrl, out bool bWebException) =>
            {
                bWebException = false;

                switch (methodType)
                {
                    case APIMethodType.Get:
                    case APIMethodType.Put:
                    case APIMethodType.Delete:
                        // Arguments go into the query string, e.g. key session with value ab+c
                        // gives ?session=ab%2Bc, with & before each later pair.
                        StringBuilder str = new StringBuilder(strUrl);
                        str.Append(function);

                        bool bStarted = false;
                        var keys = arguments.Keys;
                        foreach (string key in keys)
                        {
                            // Argument values are escaped, so values with '&', '=', '+' or
                            // spaces reach the server unchanged.
                            str.Append(bStarted ? "&" : "?");
                            bStarted = true;
                            str.Append(key + "=" + Uri.EscapeDataString(arguments[key]));
                        }

                        // The query holds the session and may hold a password, PIN or OTP, so
                        // only the function is traced.
                        Trace.WriteLine("Request: " + strUrl + function);

                        // call the remote web site
                        WebRequest request = null;
                        try
                        {
                            request = WebRequest.Create(str.ToString());
                            // Config.Timeout is in seconds, e.g. 10 gives 10000 ms; this limit is
                            // set only on this path, not on the WebClient used for POST.
                            request.Timeout = Config.Timeout * 1000; // timeout in milliseconds
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Bad API Request String : " + str, ex);
                        }

                        switch (methodType)
                        {
                            case APIMethodType.Get: request.Method = "GET"; break;
                            case APIMethodType.Put: request.Method = "PUT"; break;
                            case APIMethodType.Delete: request.Method = "DELETE"; break;
                            case APIMethodType.Post: request.Method = "POST"; break;
                        }

                        try
                        {
                            // retrieve the answer
                            using (WebResponse response = request.GetResponse())
                            using (Stream stream = response.GetResponseStream())
                            {
                                byte[] bytes = ReadStream(stream);

                                // assume it's a string
                                string val = System.Text.Encoding.UTF8.GetString(bytes);

                                return Tuple.Create(val, false);
                            }
                        }
                        catch (WebException wex)
                        {
                            // see if this is 403, if so then there may be no connectivity to domain controller or the account does not exist in domain at all
                            var bForbidden = false;
                            // Only a ProtocolError carries an HTTP response; on 403 the server
                            // answered, so it counts as reached and the reply comes back with
                            // Item2 true, while any other WebException marks the server as failed.
                            if (wex.Status == WebExceptionStatus.ProtocolError)
                            {
                                HttpWebResponse errResponse = wex.Response as HttpWebResponse;
                                if (errResponse != null)
                                    bForbidden = errResponse.StatusCode == HttpStatusCode.Forbidden;
                            }

                            bWebException = !bForbidden;

                            return Tuple.Create(HandleWebException(wex, server), bForbidden);
                        }
                        catch (Exception ex)
                        {
                            // Other exceptions cause no failover, and their text does not parse as
                            // JSON, so APICall treats them as a failed reply.
                            var strErrMsg = "Exception: " + (ex.Message ?? "no description");
                            return Tuple.Create(strErrMsg, false);
                        }

                    case APIMethodType.Post:

                        // POST sends the arguments as a form body with UploadValues; the trace
                        // shows only the parameter names, not their values.
                        using (WebClient client = new WebClient())
                        {
                            var nameValueCol = new System.Collections.Specialized.NameValueCollection();

                            keys = arguments.Keys;
                            foreach (var key in keys)
                            {
                                nameValueCol.Add(key, arguments[key]);
                            }

                            try
                            {
                                byte[] response = client.UploadValues(strUrl + function, nameValueCol);
                                Trace.WriteLine("POST request: " + strUrl + function);
                                foreach (var key in keys)
                                {
                                    Trace.WriteLine("Param: " + key);
                                }
                                // do nothing with the response for now
                                var strResponse = (response != null && response.Length > 0) ? System.Text.Encoding.UTF8.GetString(response) : "No response received";
                                return Tuple.Create(strResponse, false);
                            }
                            catch (WebException wex)
                            {
                                // see if this is 403, if so then there may be no connectivity to domain controller or the account does not exist in domain at all
                                var bForbidden = false;
                                if (wex.Status == WebExceptionStatus.ProtocolError)
                                {
                                    HttpWebResponse errResponse = wex.Response as HttpWebResponse;
                                    if (errResponse != null)
                                        bForbidden = errResponse.StatusCode == HttpStatusCode.Forbidden;
                                }

                                bWebException = !bForbidden;

                                return Tuple.Create(HandleWebException(wex, server), bForbidden);
                            }
                            catch (Exception ex)
                            {
                                var strErrMsg = "Exception: " + (ex.Message ?? "no description");
                                return Tuple.Create(strErrMsg, false);
                            }
                        }

                    default:
                        throw new InvalidOperationException("Invalid HTTP method");
                }
            };

            Tuple<string, bool> res = null;

            // try to connect an API instance (until there is one up and running or all of them are unavailable)
            bool bServerFailed = false;
            // Calls start again from the first server when the current one is no index of the
            // server list: after every server failed (int.MaxValue), or after a reload with fewer servers.
            int startFrom = CurrentServer < Config.Servers.Count ? CurrentServer : 0;
            // Without failover a failed server is not marked: CurrentServer stays as it is and the
            // error text goes back to the caller.
            if (!bFailover)
            {
                var strApiServer = Config.Servers[startFrom];
                var strApiServerUrl = string.Format(url_s, strApiServer);
                Trace.WriteLine(string.Format("Using server {0} and URL {1}", strApiServer, strApiServerUrl));
                res = callApi(strApiServer, strApiServerUrl, out bServerFailed);
            }
            else
            {
                for (int i = 0; i < Config.Servers.Count; ++i)
                {
                    // Walks the list in a ring from startFrom, e.g. with three servers and
                    // startFrom 2 the order is 2, 0, 1.
                    int serverIndex = startFrom + i;
                    if (serverIndex >= Config.Servers.Count)
                        serverIndex -= Config.Servers.Count;

                    var strApiServer = Config.Servers[serverIndex];
                    var strApiServerUrl = string.Format(url_s, strApiServer);
                    Trace.WriteLine(string.Format("Using server {0} and URL {1}", strApiServer, strApiServerUrl));
                    res = callApi(strApiServer, strApiServerUrl, out bServerFailed);
                    if (!bServerFailed)
                    {
                        // The first server that answers becomes the current one for later calls.
                        CurrentServer = serverIndex;
                        break;
                    }
                    else
                    {
                        Trace.Write(string.Format("Failed to communicate with server {0}", strApiServer));
                    }
                }

                // bServerFailed holds the flag of the last attempt, so this branch runs only when
                // every server failed; the last error text is saved for the message the
                // CurrentServer setter builds.
                if (bServerFailed)
                {
                    Trace.Write("API Service unavailable");
                    // set the current server to the last one and save the latest connection error
                    ServerException = res.Item1;
                    // Throws InvalidOperationException on the first change into this state, so the
                    // return below is reached here only when the servers were already marked
                    // unavailable.
                    CurrentServer = int.MaxValue;
                }
            }

            return res;
        }

        /// <summary>
        /// The result always starts with WebException, which ParseApiJson uses to tell it apart
        /// from an API reply; the HTTP body, if any, follows the exception message.
        /// </summary>
        private static string HandleWebException(WebException ex, string server)
        {
            bool bDescriptionRetrieved = false;
            var strErrMsg = string.Format("WebException for server {0}: ", server);
            if (!string.IsNullOrEmpty(ex.Message))
            {
                strErrMsg += ex.Message;
                strErrMsg += " ";
                bDescriptionRetrieved = true;
            }
            if (ex.Response != null && ex.Response is HttpWebResponse)
            {
                // The error response is disposed once its body has been read.
                using (HttpWebResponse resp = (HttpWebResponse)ex.Response)
                using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                {
                    var strDesc = reader.ReadToEnd();
                    if (!string.IsNullOrEmpty(strDesc))
                    {
                        strErrMsg += strDesc;
                        bDescriptionRetrieved = true;
                    }
                }
            }
            if (!bDescriptionRetrieved)
                strErrMsg += "no description";

            return strErrMsg;
        }

        /// <summary>
        /// Reads until Read returns 0, copying each chunk out of the reused buffer; e.g. reads of
        /// 1024, 1024 and 452 bytes give one 2500-byte array, joined in order.
        /// </summary>
        private static byte[] ReadStream(Stream stream)
        {
            List<byte[]> listTotalBytes = new List<byte[]>();
            int iTotalLength = 0;

            byte[] buffer = new byte[1024];

            while (true)
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                if (read == 0)
                    break;

                iTotalLength += read;

                byte[] bRead = new byte[read];
                Array.Copy(buffer, bRead, read);
                listTotalBytes.Add(bRead);
            }

            // now join
            byte[] bres = new byte[iTotalLength];
            var iOfs = 0;
            foreach (byte[] current in listTotalBytes)
            {
                Array.Copy(current, 0, bres, iOfs, current.Length);
                iOfs += current.Length;
            }

            return bres;
        }

        // should work for (properly formatted JSON)
        //  {"result":"success","details":"Number of Users = 172264" }
        internal static Dictionary<string, string> ParseApiJson(string str)
        {
            // A text containing WebException in any letter case counts as an error even when it is
            // valid JSON.
            if (string.IsNullOrWhiteSpace(str) || CultureInfo.InvariantCulture.CompareInfo.IndexOf(str, "WebException", CompareOptions.IgnoreCase) != -1)
                return null;

            // Only the JSON parsing that comes with .NET is used (JavaScriptSerializer),
            // so no third-party JSON library has to be distributed with the application.

            try
            {
                var ser = new JavaScriptSerializer();
                var dict = ser.Deserialize<Dictionary<string, object>>(str);
                // Each value becomes its ToString text, e.g. the number 5 becomes "5"; a JSON null
                // value throws here, so the whole result becomes null.
                return dict.ToDictionary(pair => pair.Key, pair => pair.Value.ToString()); // only interested in string values
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
