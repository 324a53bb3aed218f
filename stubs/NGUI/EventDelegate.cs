// Stand-in for NGUI's EventDelegate: a callback in a widget's event list (UIButton.onClick, UIToggle.onChange...).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    /// <summary>
    /// Unlike NGUI, which skips a callback already listed, this stub adds duplicates.
    /// </summary>
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.callback();
        }
    }
}
