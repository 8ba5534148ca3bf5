/*
 * Asset for a dialogue speaker: a name, a faction, a list of sentimentSprite entries, and a text
 * color that defaults to opaque white.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Actor", menuName = "Dialogue/Create Actor")]
public class Dialogue_Actor : ScriptableObject
{
    public string Name;
    public Dialogue_Faction Faction;

    public List<sentimentSprite> sentimentList;

    public Color FontColor = new Color(1f,1f,1f,1f);
}
