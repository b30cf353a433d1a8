/*
 * Holds three static boolean flags, two true and one false by default; Start is empty.
 */
using UnityEngine;

public class Android_Setting : MonoBehaviour
{
    public static bool needgoogleobb = true;
    public static bool needgooglestore = true;
    public static bool needamazonstore = false;
    // Use this for initialization
    void Start()
    {
    }
}
