/*
 * Static publish points for notification signals. Each delegate type is paired with a static event
 * and a matching raiser method. When at least one handler is subscribed, the raiser logs a message
 * on the notification channel and then invokes every subscriber with the given arguments.
 * Subscribers attach directly to the static events, and the class stores no other state.
 */
namespace Core.Notifications
{
	public class NotificationEvents
	{
		public delegate void UnseenMessagesDelegate(string location, int num);

		public static event UnseenMessagesDelegate SendUnseenMessages;

		public delegate void GotNotificationsDelegate();

		public static event GotNotificationsDelegate GotNotifications;

		public delegate void RefreshingNotificationsDelegate();

		public static event RefreshingNotificationsDelegate RefreshingNotifications;

        public delegate void AddLocalNotificationDelegate(string item, string location);

        public static event AddLocalNotificationDelegate AddLocalNotification;
	    
	    public static void SendUnseenMessagesEvent(string location, int num)
		{
			// Raising an event with no subscribers would throw a NullReferenceException, so with
			// no handlers the call does nothing, not even log.
			if (SendUnseenMessages != null)
			{
				Debugging.Debugger.Log("Event Unseen Messages Sent " + location + ", " + num, Debugging.Debugger.Severity.MESSAGE, Debugging.Debugger.Channel.NOTIFICATION);
				// Subscribers run synchronously in subscription order; an exception thrown by one
				// stops the remaining handlers and propagates to this caller.
				SendUnseenMessages(location, num);
			}
		}

		public static void SendGotNotificationsEvent()
		{
			if (GotNotifications != null)
			{
				Debugging.Debugger.Log("Got notifications", Debugging.Debugger.Severity.MESSAGE, Debugging.Debugger.Channel.NOTIFICATION);
				GotNotifications();
			}
		}

	    public static void RefreshingNotificationsEvent()
		{
			if (RefreshingNotifications != null)
			{
				Debugging.Debugger.Log("Refreshing notifications", Debugging.Debugger.Severity.MESSAGE, Debugging.Debugger.Channel.NOTIFICATION);
				RefreshingNotifications();
			}
		}

        public static void SendAddLocalNotificationEvent(string item, string location)
		{
			if (AddLocalNotification != null)
			{
				Debugging.Debugger.Log("AddLocalNotification", Debugging.Debugger.Severity.MESSAGE, Debugging.Debugger.Channel.NOTIFICATION);
				AddLocalNotification(item, location);
			}
		}
		
		public delegate void ClearNotificationsLocationDelegate(string location);
		
		public static event ClearNotificationsLocationDelegate ClearNotificationsLocation;
		
		public static void SendClearNotificationsLocationDelegateEvent(string location)
		{
			if (ClearNotificationsLocation != null)
			{
				// The log text names only the method, so the location passed to handlers is not
				// recorded here.
				Debugging.Debugger.Log("SendClearNotificationsLocationDelegateEvent", Debugging.Debugger.Severity.MESSAGE, Debugging.Debugger.Channel.NOTIFICATION);
				ClearNotificationsLocation(location);
			}
		}
	}
}
