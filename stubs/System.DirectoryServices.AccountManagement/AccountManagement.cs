// Stand-in for System.DirectoryServices.AccountManagement, which Mono lacks: credentials are
// checked against the users of the stand-in directory file named by GALTEMEX_DIRECTORY.
using System;
using Stubs;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Domain = 1
    }

    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message) : base(message) { }
    }

    public class PrincipalContext : IDisposable
    {
        private readonly DirectoryFile directory;

        public PrincipalContext(ContextType contextType) : this(contextType, null) { }

        /// <summary>A null domain is the file's own; any other domain has no server.</summary>
        public PrincipalContext(ContextType contextType, string name)
        {
            directory = DirectoryFile.FromEnvironment();
            if (directory == null)
                throw new PrincipalServerDownException("The server could not be contacted.");
            if (name != null && !directory.IsDomain(name))
                throw new PrincipalServerDownException("The server could not be contacted for domain " + name + ".");
        }

        /// <summary>The user is a bare name or name@domain of the file's domain.</summary>
        public bool ValidateCredentials(string userName, string password)
        {
            int at = userName.IndexOf('@');
            if (at != -1)
            {
                if (!directory.IsDomain(userName.Substring(at + 1).Split('.')[0]))
                    return false;
                userName = userName.Substring(0, at);
            }
            string expected;
            return directory.Users.TryGetValue(userName, out expected) && expected == password;
        }

        public void Dispose() { }
    }
}
