/*
 * Asset that only gives a faction a name; Dialogue_Actor references it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Faction", menuName = "Dialogue/Create FactionSettings")]
public class Dialogue_Faction : ScriptableObject
{
    public string Name;
}
