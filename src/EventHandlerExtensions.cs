using System;

/// <summary>
/// Raises an event only when something is subscribed to it.
/// </summary>
public static class EventHandlerExtensions
{
	public static void Raise(this EventHandler handler, object sender)
	{
		if (handler != null)
		{
			handler(sender, EventArgs.Empty);
		}
	}
}
