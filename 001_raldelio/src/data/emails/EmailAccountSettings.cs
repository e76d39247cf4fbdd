/*
 * Carries the connection settings for one email account: host, port, SSL flag, timeout, and either
 * default credentials or a login and password, under an Id. Every value is a plain read/write
 * property with no checks. An Email holds one as AccountSettings, so XmlSerializer writes all of
 * these values when it serializes that Email.
 */
namespace raldelio.data.emails {
    public class EmailAccountSettings {
        
        private string id;
        
        private string host;
        
        /// <summary>
        /// Defaults to 0 until set; no range is enforced.
        /// </summary>
        private int port;
        
        private bool isSslEnabled;
        
        /// <summary>
        /// Defaults to 0; the unit is not fixed by this class.
        /// </summary>
        private int timeout;
        
        /// <summary>
        /// No code here links this flag to Login and Password; both are kept whatever its value.
        /// </summary>
        private bool isDefaultCredentialsUsed;
        
        private string login;
        
        /// <summary>
        /// Stored as given in a plain string and serialized with the other public properties.
        /// </summary>
        private string password;

        public string Id {
            get {
                return id;
            }
            set {
                id = value;
            }
        }
        
        public string Host {
            get {
                return host;
            }
            set {
                host = value;
            }
        }
        
        public int Port {
            get {
                return port;
            }
            set {
                port = value;
            }
        }
        
        public bool IsSslEnabled {
            get {
                return isSslEnabled;
            }
            set {
                isSslEnabled = value;
            }
        }
        
        public int Timeout {
            get {
                return timeout;
            }
            set {
                timeout = value;
            }
        }
        
        public bool IsDefaultCredentialsUsed {
            get {
                return isDefaultCredentialsUsed;
            }
            set {
                isDefaultCredentialsUsed = value;
            }
        }
        
        public string Login {
            get {
                return login;
            }
            set {
                login = value;
            }
        }
        
        public string Password {
            get {
                return password;
            }
            set {
                password = value;
            }
        }
    }
}
