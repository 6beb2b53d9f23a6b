/*
 * Holds one alert entry as plain mutable fields behind get/set properties, with no validation; the
 * AlertMessages collection finds entries by InternalID.
 */
using Valnoria.Globals.Enums;

namespace Valnoria.CCLibrary.Controls
{
  public class AlertMessage
  {
    protected string _id;
    protected string _timeStamp;
    protected string _eventName;
    protected string _msgText;
    protected string _eventID;
    protected int _internalID;
    protected MessageType _msgType;

    /// <summary>
    /// Only the type, text and timestamp are set here; ID, EventName and EventID stay null and
    /// InternalID stays 0 until they are assigned, so a lookup by InternalID needs it set first.
    /// </summary>
    public AlertMessage(MessageType messageType, string msgText, string timeStamp)
    {
      this.TimeStamp = timeStamp;
      this.MsgText = msgText;
      this.MessgeTypeEnum = messageType;
    }

    public int InternalID
    {
      get { return _internalID; }
      set { _internalID = value; }
    }

    public string ID 
    {
      get { return _id; }
      set { _id = value; }
    }

    public string TimeStamp
    {
      get { return _timeStamp; }
      set { _timeStamp = value; }
    }

    public string EventName
    {
      get { return _eventName; }
      set { _eventName = value; }
    }

    public string MsgText
    {
      get { return _msgText; }
      set { _msgText = value; }
    }

    public string EventID
    {
      get { return _eventID; }
      set { _eventID = value; }
    }


    public MessageType MessgeTypeEnum
    {
      get { return _msgType; }
      set { _msgType = value; }
    }



  }
}
