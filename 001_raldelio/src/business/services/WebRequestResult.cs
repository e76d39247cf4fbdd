/*
 * Holds a result value and a task log as two strings, each marked as a data member of a data
 * contract so a data contract serializer can write and read them.
 */
using System.Runtime.Serialization;

namespace raldelio.business.services
{
    /**
	 * a WebRequestResult class
	 *
	 ******************/

    [DataContract]
    public class WebRequestResult
    {
        #region attribut(s)

        /// <summary>
        /// Both fields start as empty strings, so a fresh result reads as empty text rather than
        /// null.
        /// </summary>
        private string myValue = "";
        private string myTaskLog = "";
        #endregion attribut(s)

        #region constructor(s)

        /**
		 * standard constructor.
		 *
		 * sets default values
		 *
		 ******************/
        public WebRequestResult()
        {

        }

        #endregion constructor(s)

        #region public Properties

        /**
		 * Value - string
		 *
		 ******************/

        [DataMember]
        public string Value
        {
            get { return myValue; }
            set { myValue = value; }
        }

        /**
		 * TaskLog - string
		 *
		 ******************/

        [DataMember]
        public string TaskLog
        {
            get { return myTaskLog; }
            // The setter accepts null, which replaces the empty default.
            set { myTaskLog = value; }
        }

        #endregion public Properties
    }
}
