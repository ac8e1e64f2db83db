/*
 * Maps each API operation to a function name and a dictionary of string arguments. It returns
 * whatever text ApiClient.APICall gives back, and the caller picks the HTTP method. User and Token
 * build the two shared argument shapes. Each call gets a fresh dictionary, so Assign, SetPin and
 * Verify can add keys without touching any other call's arguments. UserType is read each time User
 * runs, so the mode in force when List, Assign or Verify is called decides the usertype that is
 * sent.
 */
using System.Collections.Generic;

namespace GalteMex.CSharpAPI
{
    /// <summary>
    /// One method for each API Service call. Each builds its arguments and goes through
    /// ApiClient.APICall, which adds the session.
    /// </summary>
    static class APIWrapper
    {
        /// <summary>
        /// "raw", or the default domain of AD mode; sent with every call that names a user.
        /// </summary>
        internal static string UserType { get; set; }

        /// <summary>
        /// The username and usertype keys always travel together. Even when UserType is still null,
        /// the usertype key is present, with a null value.
        /// </summary>
        private static Dictionary<string, string> User(string username)
        {
            return new Dictionary<string, string> { { "username", username }, { "usertype", UserType } };
        }

        private static Dictionary<string, string> Token(string tokenSerial)
        {
            return new Dictionary<string, string> { { "tokenserial", tokenSerial } };
        }

        internal static string List(string username, APIMethodType method)
        {
            return ApiClient.APICall("list", User(username), method);
        }

        internal static string CreateSoftToken(string tokenType, APIMethodType method)
        {
            return ApiClient.APICall("createsofttoken", new Dictionary<string, string> { { "tokentype", tokenType } }, method);
        }

        internal static string Assign(string username, string tokenSerial, APIMethodType method)
        {
            // The serial goes into the user dictionary, so assign sends username, usertype and
            // tokenserial in a single call.
            Dictionary<string, string> arguments = User(username);
            arguments.Add("tokenserial", tokenSerial);
            return ApiClient.APICall("assign", arguments, method);
        }

        internal static string Unassign(string tokenSerial, APIMethodType method)
        {
            return ApiClient.APICall("unassign", Token(tokenSerial), method);
        }

        internal static string Delete(string tokenSerial, APIMethodType method)
        {
            return ApiClient.APICall("delete", Token(tokenSerial), method);
        }

        internal static string Enable(string tokenSerial, APIMethodType method)
        {
            return ApiClient.APICall("enable", Token(tokenSerial), method);
        }

        internal static string Disable(string tokenSerial, APIMethodType method)
        {
            return ApiClient.APICall("disable", Token(tokenSerial), method);
        }

        internal static string SetPin(string tokenSerial, string pin, APIMethodType method)
        {
            // Unlike the arguments in Verify, the pin is added whatever its value, so an empty or
            // null pin still becomes a "pin" argument.
            Dictionary<string, string> arguments = Token(tokenSerial);
            arguments.Add("pin", pin);
            return ApiClient.APICall("setpin", arguments, method);
        }

        /// <summary>
        /// A null password or OTP is left out, so only the other one is checked.
        /// </summary>
        internal static string Verify(string username, string password, string otp, APIMethodType method)
        {
            Dictionary<string, string> arguments = User(username);
            // Only null leaves an argument out, so an empty string is still sent. With both null,
            // the call carries nothing but the username and usertype pair.
            if (password != null)
                arguments.Add("password", password);
            if (otp != null)
                arguments.Add("otp", otp);
            return ApiClient.APICall("verify", arguments, method);
        }

        internal static string WhoAmI(APIMethodType method)
        {
            // Calls that take no arguments pass an empty dictionary, never null.
            return ApiClient.APICall("whoami", new Dictionary<string, string>(), method);
        }

        internal static string SendSMS(string phoneNumber, APIMethodType method)
        {
            return ApiClient.APICall("sendsms", new Dictionary<string, string> { { "phonenumber", phoneNumber } }, method);
        }

        internal static string ListUnassignedHardtokens(APIMethodType method)
        {
            return ApiClient.APICall("listunassignedhardtokens", new Dictionary<string, string>(), method);
        }

        internal static string DeleteUnassigned(APIMethodType method)
        {
            return ApiClient.APICall("deleteunassigned", new Dictionary<string, string>(), method);
        }

        internal static string GetVersion(APIMethodType method)
        {
            return ApiClient.APICall("getversion", new Dictionary<string, string>(), method);
        }

        internal static string GetLicense(APIMethodType method)
        {
            return ApiClient.APICall("getlicense", new Dictionary<string, string>(), method);
        }

        internal static string CloseSession(APIMethodType method)
        {
            return ApiClient.APICall("closesession", new Dictionary<string, string>(), method);
        }
    }
}
