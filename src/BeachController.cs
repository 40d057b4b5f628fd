using UnityEngine;

// The beach event's stage: the rooms and props the cutscenes change, and the Obmelia flags shown on it
public class BeachController : MonoBehaviour
{
    public static bool IsObmeliaFlagVisible;
    /// <summary>
    /// One flag per spot, seven in all, all false at start.
    /// </summary>
    public static bool[] IsObmeliaFlagShows = new bool[7];

    [SerializeField] public GameObject DEAD004_CGroom;
    [SerializeField] public GameObject Chikusei;
}
