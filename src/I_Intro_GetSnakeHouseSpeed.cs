using UnityEngine;

public class I_Intro_GetSnakeHouseSpeed : MonoBehaviour
{
    private float lateX = 0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// LateUpdate runs after every Update, so lateX holds this frame's final x position.
    /// </summary>
    void LateUpdate()
    {
        lateX = transform.position.x;
    }
}
