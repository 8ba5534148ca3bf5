/*
 * Empty ScriptableObject type that can be created from the Dialogue asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New System", menuName = "Dialogue/Create System")]
public class Dialogue_System : ScriptableObject
{
}
