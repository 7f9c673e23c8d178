using UnityEngine;

// A dialogue asset, handed to GameEvents to start or end a conversation
[CreateAssetMenu(fileName = "ConversationData", menuName = "ScriptableObjects/ConversationData")]
public class ConversationData : ScriptableObject
{
}
