using System;
using System.Collections.Generic;

/// <summary>
/// One bot's results; the first value is its best, from which its attempts are simulated.
/// </summary>
[Serializable]
public class BotResultsEntry
{
    public List<float> BotResults;
}
