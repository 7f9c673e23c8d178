/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behavior.
 */
using URandom = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelLoadByID : MonoBehaviour
{

}
