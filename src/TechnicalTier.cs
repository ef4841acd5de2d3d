using System;
using System.Collections.Generic;

/// <summary>
/// The bots of a technical event for one mastery level, one entry per bot.
/// </summary>
[Serializable]
public class TechnicalTier
{
    public List<BotResultsEntry> BotsResults;
}
