using UnityEngine;

/// <summary>
/// The fish scene's light state; static, so it carries over scene loads as in the other animals.
/// </summary>
public class O_FishPlay : MonoBehaviour {
	public static ELightStatus s_estatusLight = ELightStatus.On;
}
