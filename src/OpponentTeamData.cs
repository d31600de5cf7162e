using System;
using System.Collections.Generic;
using Assets.Scripts.Objects.LeveledCards.Presets;
using Assets.Scripts.Screens.LevelScreen;

// An opponent's team as the server's cloud script sends it: who the opponent is and the cards of the team.
[Serializable]
public class OpponentTeamData
{
    public string opponentId;
    public string opponentName;
    public int opponentMPPoints;
    public string opponentCountry;
    public List<OpponentTeamCard> team;

    public List<LevelCardSetup> ToCardSetups()
    {
        var cards = new List<LevelCardSetup>();
        if (team == null)
        {
            return cards;
        }
        foreach (var card in team)
        {
            cards.Add(new LevelCardSetup { CardID = CardIDUtils.ToEnum(card.id), Level = card.lvl });
        }
        return cards;
    }
}
