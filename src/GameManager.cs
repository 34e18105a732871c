using UnityEngine;

/// <summary>
/// The "GameManager" scene object. Holds the dragon's stage flags and growth counters for the other scripts.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static bool IsEgg, IsBabyDragon, IsTeenDragon;
    public static float EggTime, BabyTime, TeenTime;
    public static int TrainTime;
}
