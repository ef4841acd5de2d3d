/*
 * Carries one event's results to GameOver: the discipline, each character's result list and looks,
 * both players' indexes into that list and whether mastery was gained.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameOverData
{
    public Discipline Disc;
    public List<CharacterResultData> CharactersResultDataSet = new List<CharacterResultData>();
    /// <summary>
    /// Index into CharactersResultDataSet; GameOver treats 0 as first place.
    /// </summary>
    public int Player1Position;
    public int Player2Position;
    public bool masteryReached;
    public GameOverData(Discipline Disc)
    {
        this.Disc = Disc;
    }
}
public struct CharacterResultData
{
    public List<float> Results;
    public int Country;
    public int Gender;
    public int SkinColor;
    public CharacterResultData(List<float> results, int country, int gender, int skinColor)
    {
        this.Results = results;
        this.Country = country;
        this.Gender = gender;
        this.SkinColor = skinColor;
    }
}
