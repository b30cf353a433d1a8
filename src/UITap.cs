using UnityEngine;

public class UITap : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // playing sound of a sparkle which is clicked by mouse.
        if (Input.GetMouseButtonDown(0))
        {

            bool isMouseClickedUI = false;

            // ScreenPointToRay いう関数を使って、カメラからRayを放つ、
            // それでfloat.PositiveInfinity)までの力で当たったのはCollider （Rayが当たるように、
            // ColliderをアタッチしたObjectの情報を知らせて、それの情報をhitに入れる
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Only a real hit sets the flag, so the tag check below never reads the collider of a
            // ray that hit nothing.
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
            {
                isMouseClickedUI = true;
            }
            if (isMouseClickedUI && hit.collider.gameObject.tag == "SoundUI")
            {
                audio.Play();
            }

        }
    }

    void OnApplicationPause(bool pauseStatus)
    {

        if (pauseStatus)
        {

        }
        else
        {

            // Runs on every resume and never on pause. It calls the static ToggleHideyBar of this
            // Android activity class each time the app comes back.
            AndroidJavaClass jc;

            jc = new AndroidJavaClass("com.rr.plugins.MainActivity");
            jc.CallStatic("ToggleHideyBar");
            jc.Dispose();

        }

    }
}
