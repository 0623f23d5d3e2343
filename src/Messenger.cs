using System;
using System.Collections.Generic;

/// <summary>
/// Event bus with string keys and parameterless handlers. A broadcast that nobody listens to is
/// an error (MessengerMode.REQUIRE_LISTENER). A handler added twice is called twice.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Action> eventTable = new Dictionary<string, Action>();

    public static void AddListener(string eventType, Action handler)
    {
        Action handlers;
        eventTable.TryGetValue(eventType, out handlers);
        eventTable[eventType] = handlers + handler;
    }

    public static void RemoveListener(string eventType, Action handler)
    {
        Action handlers;
        if (eventTable.TryGetValue(eventType, out handlers))
        {
            handlers -= handler;
            if (handlers == null)
                eventTable.Remove(eventType);
            else
                eventTable[eventType] = handlers;
        }
    }

    public static void Broadcast(string eventType)
    {
        Action handlers;
        if (eventTable.TryGetValue(eventType, out handlers))
        {
            handlers();
        }
        else
        {
            throw new InvalidOperationException("Broadcasting message \"" + eventType + "\" but no listener found.");
        }
    }
}
