using UnityEngine;

/// <summary>
/// The story dialog asset held by DataManager; no script reads it yet.
/// </summary>
[CreateAssetMenu(fileName = "ConversationStory", menuName = "GameData/ConversationStory", order = 6)]
public class ConversationStory : ScriptableObject
{
}
