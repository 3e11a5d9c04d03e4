using System.Collections.Generic;

/// <summary>
/// Counts the holders of the shared battle resources: each holder registers once and releases
/// once, and the release that leaves no holder may recycle the resources.
/// </summary>
public static class exchange_thread
{
    static List<string> holders = new List<string>();

    /// <summary>
    /// Registers a holder; true when it is the first.
    /// </summary>
    public static bool reference_amount_increase(string holder)
    {
        holders.Add(holder);
        return holders.Count == 1;
    }

    /// <summary>
    /// Releases one holder, or all of them; true when none is left.
    /// </summary>
    public static bool reference_amount_decrease(bool all)
    {
        if (all)
        {
            holders.Clear();
        }
        else if (holders.Count > 0)
        {
            holders.RemoveAt(holders.Count - 1);
        }
        return holders.Count == 0;
    }
}
