/*
 * Holds a name and a creation time for a database item. They start as null and DateTime.MinValue
 * until they are set.
 */
using System;

namespace raldelio.data.database
{
    public class DatabaseElement
    {
        private string myName;
        private DateTime myCreationTime;

        public DatabaseElement()
        {
        }

        public string Name
        {
            get { return myName; }
            set { myName = value; }
        }

        public DateTime CreationTime
        {
            get { return myCreationTime; }
            set { myCreationTime = value; }
        }
    }
}
