/*
 * Serializable opponent team card holding an id string and an integer lvl.
 */
using System;
[Serializable]
public class OpponentTeamCard
{
    public string id;
    public int lvl;
}
