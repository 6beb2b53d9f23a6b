using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
namespace Valnoria.Utils.EventLogger
{
    /// <summary>
    /// Summary description for EventLogs
    /// </summary>
    [XmlRoot("eventlogs")]
    public class EventLogs
    {

        /// <summary>
        /// Serialized as &lt;Items&gt; holding &lt;eventLog&gt; elements; entries of any other type
        /// fail serialization.
        /// </summary>
        [XmlArray("Items")]
        [XmlArrayItem("eventLog", typeof(BELLATOREventLog))]
        public ArrayList listEventLog;
        /// <summary>
        /// The archive version suffix starts at 1.1 and grows by 0.1 for each name clash. It is a
        /// float, so its text form can show rounding digits.
        /// </summary>
        private float _versionNumber = 1.1F;

        /// <summary>
        /// Constructor
        /// </summary>
        public EventLogs()
        {
            listEventLog = new ArrayList();
        }

        /// <summary>
        /// Adds an event log item, archiving the current file when it is full.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int AddItem(BELLATOREventLog item)
        {
            // Up to 500 items are held in memory; the 501st add archives the file and starts a new
            // list.
            if (listEventLog.Count < 500)
            {
                // Returns the index of the added item.
                return listEventLog.Add(item);
            }
            else
            {
                // Archives the completely used current Event Log file and
                // Creates a new Event Log file.

                // Sets the Version,
                // this will create another archive file, if file already exists.
                this.SetVersion();

                // Saves the current Event Log file.
               this.WriteToFile(this);

                // Archives the currently used file.
                string strFile = Application.StartupPath + "\\test.xml";
                // The archive name uses the long date with "/" replaced by ":", plus "V-" and the
                // version, and has no extension. The Archive folder must exist, and Move throws if
                // the target already exists.
                System.IO.File.Move(strFile, Application.StartupPath + "\\Archive\\test-" + System.DateTime.Now.ToLongDateString().Replace("/", ":") + "V-" + _versionNumber); 

                // Creates a new Log File if one does not exists.
                if (!System.IO.File.Exists(Application.StartupPath + "\\test.xml"))
                {
                    // Recreates an empty file, since LoadFile treats an empty file as no saved
                    // log.
                    FileStream fs = File.Create(Application.StartupPath + "\\test.xml");
                    fs.Close();
                }
                // Creates a new clear EventLog.
                listEventLog.Clear(); 

                // Adds the requested item.
                return listEventLog.Add(item);

            }

        }

        /// <summary>
        /// Sets the version of the archive file.
        /// This is call recursively if the archive file exists.
        /// </summary>
        private void SetVersion()
        {
            string strFile = "";
            // Must build the same name as the Move in AddItem, or the clash check misses.
            strFile = Application.StartupPath + "\\Archive\\test-" + System.DateTime.Now.ToLongDateString().Replace("/", ":") + "V-" + _versionNumber;

            if (System.IO.File.Exists(strFile))
            {
                // Each clash bumps the version and checks again. For example, if 1.1 exists, the
                // next check is for 1.2.
                this._versionNumber = this._versionNumber + 0.1F;
                this.SetVersion();
            }
        }
        /// <summary>
        /// Loades the current log file in memory.
        /// And deserilizes the file.
        /// </summary>
        /// <returns></returns>
        public EventLogs LoadFile()
        {
            // If test.xml is missing, an empty file is created and an item is added to this
            // instance only; it is not written to disk.
            FileStream fs = null;

            try
            {
                if (!System.IO.File.Exists(Application.StartupPath + "\\test.xml"))
                {
                    fs = File.Create(Application.StartupPath + "\\test.xml");
                    BELLATOREventLog bellatorEventLog = new BELLATOREventLog();
                    this.AddItem(bellatorEventLog);
                }
            }
            catch (Exception)
            {

            }
            finally{
                    // The file must be closed before the StreamReader below opens it.
                    if (fs != null)fs.Close();
            }
            

            TextReader tr = null;

            try
            {
                XmlSerializer xmlSerialize = new XmlSerializer(typeof(EventLogs));
                tr = new StreamReader(Application.StartupPath + "\\test.xml");

                // An empty file returns this instance, keeping the item just added.
                if (tr.Peek() != -1)
                    return (EventLogs)xmlSerialize.Deserialize(tr);
                else return this;
            }
            catch
            {
                // Any read or parse failure returns this unchanged instance rather than throwing.
                return this;
            }
            finally
            {
                if (tr != null) tr.Close();
            }
           
        }

        /// <summary>
        /// Loads the file indicated in file.
        /// This is used to load the archived file.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public EventLogs LoadFile(string file)
        {
            TextReader tr = null;

            try
            {
                XmlSerializer xmlSerialize = new XmlSerializer(typeof(EventLogs));
                // Reads any path, such as an archive file; a missing file falls back to this
                // instance.
                tr = new StreamReader(file);

                if (tr.Peek() != -1)
                    return (EventLogs)xmlSerialize.Deserialize(tr);
                else return this;
            }
            catch
            {
                return this;
            }
            finally
            {
                if (tr != null) tr.Close();
            }

        }

        /// <summary>
        /// Serializes the object into the test.xml.
        /// </summary>
        /// <param name="eventLogs"></param>
        public void WriteToFile(EventLogs eventLogs)
        {
            // Overwrites test.xml with the given instance; the writer is not closed if
            // serialization throws.
            XmlSerializer xmlSerialize = new XmlSerializer(typeof(EventLogs));
            TextWriter tw = new StreamWriter(Application.StartupPath + "\\test.xml");
            xmlSerialize.Serialize(tw, eventLogs);
            tw.Close();

        }
    }

    /// <summary>
    /// Holds BELLATOREventLog datatype
    /// </summary>
    [Serializable]
    public class BELLATOREventLog
    {

        /// <summary>
        /// XML-serialized through the public properties; IsExceededCount has no setter, so it is
        /// not written.
        /// </summary>
        string _id;
        LogType _type;
        string _description;
        string _source;
        string _date;
        string _time;
        bool _isExceededCount;

        /// <summary>
        /// Constructor
        /// Creates and initializes an BELLATOREventLog.
        /// </summary>
        public BELLATOREventLog()
        {
            // Each new entry gets a unique ID.
            this.ID = Guid.NewGuid().ToString();
            // The date and time are stored as text in the current culture's short date and long
            // time formats.
            this.Date = System.DateTime.Now.Date.ToShortDateString().ToString(Valnoria.BusinessObjects.SymConverter.Culture);
            this.Time = System.DateTime.Now.ToLongTimeString().ToString(Valnoria.BusinessObjects.SymConverter.Culture);
        }

        /// <summary>
        /// Gets and sets ID of the Event Log
        /// </summary>
        [XmlAttribute("ID")]
        [Browsable(false)]
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;

            }
        }

        /// <summary>
        /// Gets and sets the type of the Event Log.
        /// This member is from the predefined Enum, LogType.
        /// </summary>
        [XmlAttribute("Type")]
        public LogType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;

            }
        }

        /// <summary>
        /// Gets and sets the date of the Event Log.
        /// </summary>
        [XmlAttribute("Date")]
        public string Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;

            }
        }

        /// <summary>
        /// Gets and sets the time of the Event Log.
        /// </summary>
         [XmlAttribute("Time")]
        public string Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;

            }
        }

        /// <summary>
        /// Gets and sets the source of the Event Log.
        /// </summary>
        [XmlAttribute("Source")]
        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;

            }
        }

        /// <summary>
        /// Gets and sets the description of the event log.
        /// </summary>
        [XmlAttribute("Description")]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;

            }
        }

        /// <summary>
        /// Returns whether the number of events is exceeded. 
        /// </summary>
        [Browsable(false)]
        public bool IsExceededCount
        {
            get
            {
                return _isExceededCount;
            }
        }

        /// <summary>
        /// Holds Log type
        /// </summary>
        public enum LogType
        {
            /// <summary>
            /// The numeric values are explicit; the XML attribute stores the enum name.
            /// </summary>
            ERROR = 0,
            WARNING = 1,
            INFORMATION = 2
        }

    }
}
