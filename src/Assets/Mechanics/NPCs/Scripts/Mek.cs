/*
 * Declares a MainMenuTestingScene component with no members, so attaching it adds no behavior.
 */
using UnityEngine;

public class MainMenuTestingScene : MonoBehaviour
{
}
