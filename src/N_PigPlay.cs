/*
 * Drives the pig scene: a light switch that puts the pig to sleep, taps on the pig's body that
 * cycle through three animations, an optional autoplay sequence, and a return to the Setting
 * scene. Start caches the pig's animator, the glowing plane's material and the bright/dark texture
 * pairs, and restores the dark state if the static light status is already Off. Update pulses the
 * glow plane's alpha and routes each touched collider name to a handler. Several steps are chained
 * through Invoke timers, so handlers cancel pending timers before changing state.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 亮灯-触发小猪动作,点击小猪身体动作,返回设置场景
/// </summary>
public class N_PigPlay : MonoBehaviour {
  private Animator n_animatorPig;
  private GameObject n_goGlowing;
  private Material n_matSwitch;
  /// <summary>
  /// Static, so the light state outlives this component.
  /// </summary>
  public static ELightStatus s_estatusLight = ELightStatus.On;
  private int iTab;
  private Material[] n_matBrightPig;
  private Texture2D[] n_texDarkPig;
  private static bool s_bGlowing = false;
  private static float s_fGlowMin = 0.0f;
  private float m_tmGlowingStart;
  private static string s_nameSleep = "sleepLoop";
  private string nameAnim;
  private AsyncOperation async;
  public GameObject snowwindow;
  public GameObject snowChras;
  public GameObject[] bugumbrella;

  // Use this for initialization
  void Start() {
    n_animatorPig = GetComponent<Animator>();
    n_goGlowing = GameObject.Find("planeGlowing");
    n_matSwitch = n_goGlowing.GetComponent<MeshRenderer>().material;

    GameObject[] goBrightPig = GameObject.FindGameObjectsWithTag("BrightPig");
    // Fills n_matBrightPig and n_texDarkPig; turnOffLight walks both arrays by the same index.
    funcCommon.loadDarkTexture(goBrightPig, out n_matBrightPig, out n_texDarkPig);

    if (!s_bGlowing) {
      n_goGlowing.SetActive(false);
    }

    // With the light already Off, the pig goes straight to sleepLoop and the light can no longer
    // be tapped.
    if (s_estatusLight == ELightStatus.Off) {
      turnOffLight();
      playAnimation(s_nameSleep);
      GameObject.Find("goLight").collider.enabled = false;
    }
    // The glow plane starts pulsing five seconds after the scene starts.
    Invoke("startGlowing", 5.0f);

    if (J_MENU_Control.isautoplay) {
      AutoPlayAnimation();
    }
    if (J_MENU_Control.snowState == J_MENU_Control.Snow.Snowfall) {
      snowwindow.renderer.enabled = true;
      snowChras.renderer.enabled = true;
    }
  }

  //autoplay动画播放的具体功能
  private void animBegin(string nameAnim) {
    // Only in autoplay mode: idle queues the next sequence step in 5 s, and sleepLoop leaves for
    // Setting in 3 s.
    if (J_MENU_Control.isautoplay) {
      if (nameAnim == "idle") {
        Invoke("PigAutoPlay", 5f);
      }
      if (nameAnim == "sleepLoop") {
        Invoke("onTriggerBack", 3f);
      }
    } else {
    }
  }

  // Update is called once per frame
  void Update() {
    // The A key turns the light off and leaves for Setting in one press.
    if (Input.GetKeyDown(KeyCode.A)) {
      onTriggerLight();
      onTriggerBack();
    }
    if (s_estatusLight == ELightStatus.On) {
      if (s_bGlowing) {
        Color col = n_matSwitch.GetColor("_TintColor");
        float period = 2.0f;
        // The alpha pulse has a 2 s period. During the first period it ramps from 0 to 1. After
        // that, s_fGlowMin is 0.5 and the alpha forms a triangle wave between 1 and 0.5. For
        // example, passed 2.5 gives t 1.25 and na 0.25, so alpha is 0.5 − 0.25 + 0.5 = 0.75.
        float passed = Time.time - m_tmGlowingStart;
        float t = passed / period;
        float na = t - Mathf.Floor(t);
        if (passed < period) {
          col.a = na;
        }
        else {
          if (na < 0.5f) {
            s_fGlowMin = 0.5f;
            col.a = 0.5f - na;
          }
          else {
            col.a = na - 0.5f;
          }
        }
        col.a += s_fGlowMin;
        n_matSwitch.SetColor("_TintColor", col);
      }
    }

    string goName = TouchContrl.SingleTouchCtrl().ColliderName();
    if (goName != null) {
      switch (goName) {
        case "goLight":
          onTriggerLight();
          BugUmbrellaVis2();
          // The light switch works once; its collider stays off after the tap.
          GameObject.Find(goName).GetComponent<Collider>().enabled = false;
          break;
        case "goPigHead":
          break;
        case "goPigBogy":
          onTriggerPig();
          break;
        case "goBack":
          onTriggerBack();
          break;
        default:
          break;
      }
    }
  }

  List<string> AniNum;
  string[] AniName;

  //autoplay动画数组初始化
  void AutoPlayAnimation() {
    AniName = new string[] { "tap1_curtsey 0", "tap2_3steps 0", "tap3_ring 0", "startsleep", "goToSleep" };
    AniNum = new List<string>(AniName);

  }

  /// <summary>
  /// Each call plays AniName[playcount] and then advances playcount. Reaching "startsleep" also
  /// turns the light off, which plays startsleep and cancels the pending PigAutoPlay.
  /// </summary>
  void PigAutoPlay() {
    if (AniNum.Count > 0) {

      playAnimation(AniName[playcount]);
      if (AniName[playcount] == "tap3_ring 0") {
        // The umbrellas appear 5 s into the ring animation.
        Invoke("BugUmbrellaVis", 5f);
      }
      if (AniName[playcount] == "startsleep") {
        onTriggerLight();
      }
      playcount++;

    }
  }

  private int playcount = 0;

  private void turnOffLight() {
    for (int i = 0; i < n_matBrightPig.Length; i++) {
      // Entries with no dark texture keep their bright texture.
      if (!n_texDarkPig[i]) {
        continue;
      }
      n_matBrightPig[i].mainTexture = n_texDarkPig[i];
    }

    var col = n_matSwitch.GetColor("_TintColor");
    col.a = 0.0f;
    n_matSwitch.SetColor("_TintColor", col);

    // Cancels the pending umbrella reveal so it cannot appear in the dark.
    if (IsInvoking("BugUmbrellaVis")) {
      CancelInvoke("BugUmbrellaVis");
    }
    n_goGlowing.SetActive(false);
  }

  //小猪亮灯关灯
  private void onTriggerLight() {
    nameAnim = string.Empty;
    // Only On changes anything. When Off, nameAnim stays empty and playAnimation does nothing.
    if (s_estatusLight == ELightStatus.On) {

      turnOffLight();

      s_estatusLight = ELightStatus.Off;
      CancelAutoFunction();
      nameAnim = "startsleep";
    }
    else if (s_estatusLight == ELightStatus.Off) {

    }
    playAnimation(nameAnim);
  }
  void BugUmbrellaVis() {
    foreach (GameObject b in bugumbrella) {
      b.SetActive(true);
    }

  }
  void BugUmbrellaVis2() {
    foreach (GameObject b in bugumbrella) {
      b.SetActive(false);
    }
  }

  //取消开机页面模式倒计时，回到小猪展示
  void CancelOnTriggerBack() {
    if (IsInvoking("onTriggerBack")) {
      CancelInvoke("onTriggerBack");
    }
  }
  //取消自动播放模式的倒计时
  void CancelAutoFunction() {
    if (J_MENU_Control.isautoplay) {
      if (IsInvoking("PigAutoPlay")) {
        CancelInvoke("PigAutoPlay");
      }
    }
  }
  //点击小猪动作
  private void onTriggerPig() {
    nameAnim = string.Empty;
    if (s_estatusLight == ELightStatus.On) {
      // iTab runs 1, 2, 3 and then resets to 0, so taps cycle curtsey, steps and ring.
      iTab++;

      //出现播放的动画
      switch (iTab) {
        case 1:
          nameAnim = "tap1_curtsey";
          CancelAutoFunction();
          if (IsInvoking("BugUmbrellaVis")) {
            CancelInvoke("BugUmbrellaVis"); BugUmbrellaVis2();
          }
          else
            BugUmbrellaVis2();
          break;
        case 2:
          nameAnim = "tap2_3steps";
          CancelAutoFunction();
          if (IsInvoking("BugUmbrellaVis")) {
            CancelInvoke("BugUmbrellaVis"); BugUmbrellaVis2();

          }

          else
            BugUmbrellaVis2();

          break;
        case 3:
          // Ring hides the umbrellas now and shows them again after 5 s, unless another tap or the
          // light switch cancels that first.
          nameAnim = "tap3_ring";
          BugUmbrellaVis2();
          Invoke("BugUmbrellaVis", 5f);

          CancelAutoFunction();
          break;

        default:
          break;
      }

      if (iTab == 3) {
        iTab = 0;
      }
    }

    else if (s_estatusLight == ELightStatus.Off && !J_MENU_Control.isautoplay) {
      // In the dark, a tap only takes effect while the pig is in the sleepLoop state; it then
      // plays tap4.
      AnimatorStateInfo stateInfo = n_animatorPig.GetCurrentAnimatorStateInfo(0);
      if (stateInfo.IsName(s_nameSleep)) {
        nameAnim = "tap4";
        s_nameSleep = "sleepLoop";
      }
    }
    playAnimation(nameAnim);
  }

  private void startGlowing() {
    s_fGlowMin = 0f;
    n_goGlowing.SetActive(true);
    s_bGlowing = true;
    m_tmGlowingStart = Time.time;
  }

  private void onTriggerBack() {

    // Already leaving: a second load would queue behind the held one and stall.
    if (async != null) return;
    GameObject.Find("DarkObj").SendMessage("TurnDark");
    // The Setting scene loads in the background but is held back from activating. This gives
    // TurnDark time to run before LoadSetting releases it 2.1 s later.
    async = Application.LoadLevelAsync("Setting");
    async.allowSceneActivation = false;
    Invoke("LoadSetting", 2.1f);
    if (J_MENU_Control.isautoplay) {

      GameObject.Find("goPlaceHome").SendMessage("CloseSTopBtnAsyn");

    }
    I_Intro_SceneSelection.IsSetting = true;

  }
  void LoadSetting() {
    async.allowSceneActivation = true;
  }

  private void playAnimation(string nameAnim) {
    // An empty name means that no animation was chosen, so the current state keeps playing.
    // Otherwise the clip plays on layer 0.
    if (nameAnim != string.Empty) {
      n_animatorPig.Play(nameAnim, 0);
    }
  }

}
