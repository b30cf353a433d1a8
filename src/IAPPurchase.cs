/*
 * Runs the in-app purchase screen. On start it builds localized label prefabs, places the back
 * button for the screen's aspect ratio, and then shows either the purchased label or the buy and
 * reload controls, depending on a saved PlayerPrefs key. While nothing is purchased, ShowPrice is
 * polled: it writes a localized price text and shows or hides the buy controls depending on
 * whether a price string has arrived, and it stops after a fixed number of calls. Update turns
 * TouchContrl presses into pressed-sprite feedback and turns a release over the same control into
 * one of three actions: leaving for the Menu scene, starting a purchase, or starting a consume
 * call through OpenIABPlugin. CheckPurchase records a completed purchase and switches the screen
 * to its purchased state, and the Android activity fetched in Start is reused for a native
 * no-connection popup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Every public GameObject field and tm are used in Start or Update without null checks, so all of
/// them must be assigned in the Inspector.
/// </summary>
public class IAPPurchase : MonoBehaviour {
	/// <summary>
	/// Price label: ShowPrice rewrites its text, and its renderer is toggled together with the buy
	/// control.
	/// </summary>
	public TextMesh tm;	
	
	/// <summary>
	/// Back-button root: Start moves it for some aspect ratios, and the key-back path disables its
	/// collider.
	/// </summary>
	public GameObject goback;
	/// <summary>
	/// Normal and pressed arrow sprites; Update keeps exactly one of the two renderers enabled.
	/// </summary>
	public GameObject goback_arrow;
	public GameObject goback_arrowactive;
	/// <summary>
	/// Localized "purchased" label, shown only in the purchased state.
	/// </summary>
	public GameObject purchasedButton;
	/// <summary>
	/// The parent of buyButton is the object whose activation and collider gate the whole buy
	/// control.
	/// </summary>
	public GameObject buyButton;
	/// <summary>
	/// Reload control: ReloadPurchases parents the localized reload label under it, and its
	/// collider is turned off once a consume request is sent.
	/// </summary>
	public GameObject reloadbtn;
	public GameObject buyButtonactive;
	
	private GameObject m_goHited;
	/// <summary>
	/// Menu scene load, created with activation held back; it stays null until a back action
	/// starts, and LoadMenu or DeviceBacKToMenu releases it.
	/// </summary>
	private AsyncOperation	asyn;
	
	/// <summary>
	/// Records which control was last pressed. A press sets exactly one of these flags, so a
	/// release fires only the action of the control that was pressed.
	/// </summary>
	private bool backbHit = false;
	private bool buybHit = false;
	private bool reloadbhit = false;
	
	RaycastHit hit;
	
	/// <summary>
	/// Counts ShowPrice calls; it is never reset here, so the polling cap applies once per
	/// component instance.
	/// </summary>
	int tempcount=0;
	/// <summary>
	/// Input blocker created once in Start with its collider off; ShowColliderWall and
	/// DeleteColliderWall toggle it.
	/// </summary>
	GameObject bgcollider;
	
	/// <summary>
	/// Holds whichever localized prefab was instantiated last; each builder method overwrites it
	/// and uses it only to set that prefab's parent.
	/// </summary>
	GameObject reloadpurchase;
	
	/// <summary>
	/// Child renderers looked up by scene name in Start; they stay null when those objects are
	/// absent, which is why Update null-checks them.
	/// </summary>
	GameObject reload;
	GameObject reloadactive;
	
	public GameObject openiab;
	
	/// <summary>
	/// One-shot latch, so the Escape/P path starts the menu load at most once.
	/// </summary>
	bool Isdeviceback = true;
	
	/// <summary>
	/// Current Android activity, passed to the native popup call in Start and in Update.
	/// </summary>
	AndroidJavaObject m_jo;
	
	void Start () 
	{
		// GameObject.Find for "AnimalsSet1", "MonkeyFishPig" and, later, "purchased" must succeed,
		// or setting the parent throws on a null result.
		AnimalsSet1();
		
		MonkeyFishPig();
		
		float backX3b2 = 1f;
		float backX16b9 = 3f;
		
		// For example, 1920×1080 gives about 1.78. A branch runs only when the ratio lies within
		// 0.1 of one of the funcCommon ratios, tested in order, so the first close match wins.
		float widthByHeight =(float)Screen.width/Screen.height;
		
		// The first ratio match leaves goback where the scene placed it.
		if(Mathf.Abs(funcCommon.s_4b3 - widthByHeight) < 0.1)
		{
		}else if(Mathf.Abs(funcCommon.s_iPhone4 - widthByHeight) < 0.1)
		{	
			goback.transform.position = new Vector3 (backX3b2,0,0);
		}else if(Mathf.Abs(funcCommon.s_16b9 - widthByHeight) < 0.1)
		{
			goback.transform.position = new Vector3 (backX16b9,0,0);
		}
		
		goback_arrowactive.renderer.enabled = false;
		
		// Only the key's presence matters here, not its stored value.
		if (IsPurchased())
		{
			Purchased();
			
			purchasedButton.renderer.enabled = true;
			
			HideButton();
		}
		else
		{
			purchasedButton.renderer.enabled = false;	// Set "Purchased" text off
			buyButton.renderer.enabled = true;	// Set "BuyButton" on
			buyButtonactive.renderer.enabled = false;
			
			// Polling starts at 0.1 s and repeats every 0.6 s, because the price can arrive late;
			// ShowPrice cancels itself after its 13th call, and CheckPurchase cancels it sooner.
			ReloadPurchases();
			InvokeRepeating("ShowPrice",0.1f,0.6f);
		}
		
		bgcollider = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/BGCollider"));
		bgcollider.transform.parent = (Camera.main).transform;
		bgcollider.transform.localPosition = new Vector3(0f, 0f, 1f);
		
		// Starts disabled so touches reach the buttons until ShowColliderWall enables it.
		bgcollider.collider.enabled = false;
		
		if(GameObject.Find("ReloadPurchases"))
		{
			reload = GameObject.Find("ReloadPurchases").transform.GetChild(0).gameObject;
			reload.renderer.enabled = true;
		}
		
		if(GameObject.Find("ReloadPurchases_active"))
		{
			reloadactive = GameObject.Find("ReloadPurchases_active").transform.GetChild(0).gameObject;
			reloadactive.renderer.enabled =false;
		}
		
///Check internet
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity is fetched here, and the buy branch of Update reuses it; that works because
		// Start runs before the first Update.
		m_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		// When the device is offline, the buy controls are hidden and the native plugin shows a
		// popup with the localized message and an "OK" button label; a reachable device changes
		// nothing here.
		if(iPhoneSettings.internetReachability!=iPhoneNetworkReachability.NotReachable)
		{
		}else
		{
			HideButton();
			
			AndroidJavaClass jcinterent = new AndroidJavaClass("com.rr.plugins.MainActivity");
			jcinterent.CallStatic("showPopMessage",m_jo, ShowNetWorkMessage(),"OK");
		}
	}
	
	/// <summary>
	/// Deactivating the buy parent also takes its collider out of play; only the non-empty-price
	/// branch of ShowPrice reactivates these three objects.
	/// </summary>
	void HideButton(){
		buyButton.transform.parent.gameObject.SetActive(false);
		tm.renderer.enabled = false;		//Show Prices
		reloadbtn.SetActive(false);
	}
	
	/// <summary>
	/// Checks every 0.5 s until the ping finishes or 5 s of game time have passed, and hides the
	/// purchase controls if it never finished.
	/// </summary>
	IEnumerator TestConnection() {
		Ping pingMasterServer = new Ping("8.8.8.8");
		
		// wait until response is done, timeout after 5 seconds
		float startTime = Time.time;
		while (!pingMasterServer.isDone && Time.time < startTime + 5) {
			yield return new WaitForSeconds(0.5f);
		}
		
		if (pingMasterServer.isDone) {
			print("have network");
		} else {
			
			HideButton();
			
			print("no network");
		}	
	}
	
	/// <summary>
	/// Static, so it can be asked without an instance; CheckPurchase is the writer of this key in
	/// this class.
	/// </summary>
	public static bool IsPurchased()
	{
		if (PlayerPrefs.HasKey("Purchased"))
		{
			return true;
		}
		return false;
	}
	
	void Update () 
	{
		// Escape and P act as a device back button.
		if (Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.P)) 
		{
			// Skipped while backbHit is set, which means the back arrow was the last control
			// pressed.
			if(!backbHit)
			{
				if(Isdeviceback)
				{
					Isdeviceback = false;
					
					// Turns off the arrow's collider so a touch cannot start a second load after
					// the key has started one.
					goback.collider.enabled = false;	
					
					GameObject.Find("DarkObj").SendMessage("TurnDark");
					
					AddColliderWall();
					
					// The load runs in the background at once, but the scene switch waits for
					// LoadMenu 2.1 s later, which leaves the TurnDark effect on screen in between.
					asyn = Application.LoadLevelAsync("Menu");
					asyn.allowSceneActivation = false;
					Invoke("LoadMenu",2.1f);
				}
			}	
		}
		
		
		// Press phase: shows the pressed sprite and remembers the control. The action itself waits
		// for the release handled below.
		string ColliderName = TouchContrl.SingleTouchCtrl().ColliderName();
		if(ColliderName == "LANG_ARROW")
		{
			goback_arrow.renderer.enabled = false;
			goback_arrowactive.renderer.enabled = true;
			
			backbHit = true;
			buybHit = false;
			reloadbhit = false;
		}
		else if(ColliderName == "buyButton")
		{
			buybHit = true;
			backbHit = false;
			reloadbhit = false;
			
			buyButton.renderer.enabled = false ;
			buyButtonactive.renderer.enabled = true;
			
			// The reachability check is repeated on each buy press, so going offline after Start
			// still hides the controls and shows the popup.
			if(iPhoneSettings.internetReachability!=iPhoneNetworkReachability.NotReachable)
			{
			}else
			{
				HideButton();
				
				AndroidJavaClass jcinterent = new AndroidJavaClass("com.rr.plugins.MainActivity");
				jcinterent.CallStatic("showPopMessage",m_jo, ShowNetWorkMessage(),"OK");
			}
		}
		else if(ColliderName =="Reload")
		{
			reloadbhit = true;
			
			buybHit = false;
			backbHit = false;
			
			// These may be null if Start did not find their objects by name.
			if(reload)
			{
				reload.renderer.enabled = false;
			}
			
			if(reloadactive)
			{
				reloadactive.renderer.enabled = true;
			}
		}
		
		// Release phase: any release first restores every normal sprite, then dispatches on the
		// released collider.
		string ColliderName_Up = TouchContrl.SingleTouchCtrl().UpColliderName();
		if(ColliderName_Up != null)
		{
			goback_arrow.renderer.enabled = true;
			goback_arrowactive.renderer.enabled = false;
			
			buyButton.renderer.enabled = true ;
			buyButtonactive.renderer.enabled = false;
			
			if(reload)
			{
				reload.renderer.enabled = true;
			}
			
			if(reloadactive)
			{
				reloadactive.renderer.enabled =false;
			}
			
			// An action needs both the release over the control and its press flag; pressing one
			// control and releasing over another does nothing.
			if(ColliderName_Up == "LANG_ARROW" && backbHit)
			{
				GameObject.Find("DarkObj").SendMessage("TurnDark");
				
				AddColliderWall();
				
				asyn = Application.LoadLevelAsync("Menu");
				asyn.allowSceneActivation = false;
				Invoke("LoadMenu",2.1f);
			}
			else if(ColliderName_Up == "buyButton" && buybHit)
			{
				
				OpenIABPlugin openiabplugin = openiab.GetComponent<OpenIABPlugin>();
				
				openiabplugin.ToBuy();
				
				// The parent's collider is turned off so further taps are ignored until
				// SetColliderOpen or ReopenCollider turns it back on.
				buyButton.transform.parent.gameObject.collider.enabled = false;
			}
			else if(ColliderName_Up =="Reload" && reloadbhit)
			{
				// The reload collider is disabled before the consume call, and nothing in this
				// class enables it again.
				reloadbtn.collider.enabled = false;
				
				OpenIABPlugin openiabplugin = openiab.GetComponent<OpenIABPlugin>();
				
				openiabplugin.ToConsume();
			}
		}
	}
	
	/// <summary>
	/// Re-enables the buy collider that a buy release turned off; ReopenCollider does the same.
	/// </summary>
	void SetColliderOpen(){
		buyButton.transform.parent.gameObject.collider.enabled = true;
	}
	
	/// <summary>
	/// Lets the held Menu load activate; it does nothing if no back action has started a load.
	/// </summary>
	void DeviceBacKToMenu()
	{
		if(asyn != null)
		{
			asyn.allowSceneActivation = true;
		}
	}
	
	/// <summary>
	/// Each call adds a new blocker in front of the camera at the same spot as bgcollider; it is
	/// not stored, so this class never disables or removes it.
	/// </summary>
	void AddColliderWall() 
	{
		GameObject colliderwall = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/BGCollider"));
		colliderwall.transform.parent = (Camera.main).transform;
		colliderwall.transform.localPosition = new Vector3(0f, 0f, 1f);
	}
	
	/// <summary>
	/// Called through Invoke 2.1 s after a back action, and releases the held scene activation.
	/// </summary>
	void LoadMenu()
	{
		if(asyn != null)
		{
			asyn.allowSceneActivation = true;
		}
	}
	
	/// <summary>
	/// Blocks touches to the buttons behind it while its collider is on.
	/// </summary>
	public void ShowColliderWall()
	{
		
		bgcollider.collider.enabled = true;
		
		
	}
	
	public void DeleteColliderWall()
	{
		bgcollider.collider.enabled = false;
	}
	
	/// <summary>
	/// Cancelling the polling first stops a later ShowPrice tick from reactivating the buy
	/// controls. With the key already present, polling is the only thing that changes.
	/// </summary>
	public void CheckPurchase()
	{
		if (IsInvoking("ShowPrice"))
		{
			CancelInvoke("ShowPrice");
		}
		
		if (!PlayerPrefs.HasKey("Purchased"))
		{
			
			// The string "yes" is stored, but IsPurchased checks only that the key exists.
			PlayerPrefs.SetString("Purchased", "yes");
			
			Purchased();
			
			purchasedButton.renderer.enabled = true;
			
			HideButton();
		}
	}
	
	void ReopenCollider(){
		buyButton.transform.parent.gameObject.collider.enabled = true;
	}
	
	/// <summary>
	/// Each comparison calls getLangWords again. Any unlisted language code falls back to the EN
	/// prefab, so a prefab is always instantiated.
	/// </summary>
	void MonkeyFishPig(){
		if(J_MENUPlay.getLangWords()=="de")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/DE_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="es"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/ES_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="fr"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/FR_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="it"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/IT_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="jp"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/JP_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="ko"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/KO_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="nl"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/NL_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="no"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/NO_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="pt")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/PT_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="ru")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/RU_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="se")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/SE_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="tr")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/TR_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="en")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/EN_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="zh")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/ZH_MonkeyFishPig"));
		}
		else if(J_MENUPlay.getLangWords()=="tw")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/TW_MonkeyFishPig"));
		}
		else
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/MonkeyFishPig/EN_MonkeyFishPig"));
		}
		
		// The prefab goes under the scene object named "MonkeyFishPig", so its position comes from
		// that object.
		reloadpurchase.transform.parent = GameObject.Find("MonkeyFishPig").transform;
	}
	
	/// <summary>
	/// Same language selection as MonkeyFishPig, using the AnimalsSet1 prefab folder and parent.
	/// </summary>
	void AnimalsSet1(){
		if(J_MENUPlay.getLangWords()=="de")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/DE_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="es"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/ES_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="fr"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/FR_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="it"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/IT_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="jp"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/JP_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="ko"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/KO_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="nl"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/NL_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="no"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/NO_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="pt")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/PT_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="ru")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/RU_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="se")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/SE_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="tr")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/TR_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="en")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/EN_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="zh")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/ZH_AnimalsSet1"));
		}
		else if(J_MENUPlay.getLangWords()=="tw")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/TW_AnimalsSet1"));
		}
		else
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/AnimalsSet1/EN_AnimalsSet1"));
		}
		
		reloadpurchase.transform.parent = GameObject.Find("AnimalsSet1").transform;
	}
	
	/// <summary>
	/// Creates the localized purchased label in the same way; it is called from Start and from
	/// CheckPurchase.
	/// </summary>
	void Purchased(){
		if(J_MENUPlay.getLangWords()=="de")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/DE_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="es"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/ES_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="fr"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/FR_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="it"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/IT_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="jp"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/JP_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="ko"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/KO_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="nl"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/NL_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="no"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/NO_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="pt")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/PT_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="ru")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/RU_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="se")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/SE_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="tr")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/TR_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="en")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/EN_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="zh")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/ZH_purchased"));
		}
		else if(J_MENUPlay.getLangWords()=="tw")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/TW_purchased"));
		}
		else
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/purchased/EN_purchased"));
		}
		
		reloadpurchase.transform.parent = GameObject.Find("purchased").transform;
	}
	
	/// <summary>
	/// The label is parented to reloadbtn, so it is hidden and shown together with the reload
	/// control.
	/// </summary>
	void ReloadPurchases(){
		if(J_MENUPlay.getLangWords()=="de")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/DE_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="es"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/ES_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="fr"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/FR_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="it"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/IT_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="jp"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/JP_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="ko"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/KO_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="nl"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/NL_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="no"){
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/NO_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="pt")
		{
			reloadpurchase = (GameObject)(GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/PT_ReloadPurchases")));
		}
		else if(J_MENUPlay.getLangWords()=="ru")
		{
			reloadpurchase = (GameObject)(GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/RU_ReloadPurchases")));
		}
		else if(J_MENUPlay.getLangWords()=="se")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/SE_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="tr")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/TR_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="en")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/EN_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="zh")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/ZH_ReloadPurchases"));
		}
		else if(J_MENUPlay.getLangWords()=="tw")
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/TW_ReloadPurchases"));
		}
		else
		{
			reloadpurchase = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ReloadPurchase/EN_ReloadPurchases"));
		}
		
		reloadpurchase.transform.parent = reloadbtn.transform;
	}
	
	/// <summary>
	/// Runs through InvokeRepeating and rebuilds the label on each tick from
	/// GetPriceDelay.rec_price, so the text follows that value until polling stops.
	/// </summary>
	public void ShowPrice()
	{
		if(J_MENUPlay.getLangWords()=="de")
		{
			tm.text = "für " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="es"){
			tm.text = "por " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="fr"){
			tm.text = "pour " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="it"){
			tm.text = "a " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="jp"){
			// For "jp" the price is shown with no prefix.
			tm.text =GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="ko"){
			tm.text ="의 가격에 "+GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="nl"){
			tm.text = "voor " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="no"){
			tm.text = "for " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="pt")
		{
			tm.text = "por " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="ru")
		{
			tm.text = "за " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="se")
		{
			tm.text = "ör " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="tr")
		{
			tm.text = "pour " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="en")
		{
			tm.text = "for " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="zh")
		{
			tm.text = "支付 " + GetPriceDelay.rec_price;
		}
		else if(J_MENUPlay.getLangWords()=="tw")
		{
			tm.text = "支付 " + GetPriceDelay.rec_price;
		}
		else
		{
			tm.text = "for " + GetPriceDelay.rec_price;
		}
		
		Debug.Log(tm.text + " the price ");
		
		// Calls 1 to 12 keep polling. The 13th call makes the count 13, which cancels the repeat
		// at about 0.1 + 12 × 0.6 = 7.3 s.
		tempcount += 1;	
		if(tempcount > 12)
		{
			CancelInvoke("ShowPrice");
		}
		
		// An empty price hides the buy controls, and a non-empty one shows them, so the controls
		// can appear on any later tick once the price arrives.
		if(GetPriceDelay.rec_price == string.Empty)
		{
			HideButton();
		}else
		{
			// This reactivates the controls even if the offline check in Start had hidden them.
			reloadbtn.SetActive(true);
			tm.renderer.enabled = true;		//Show Prices
			buyButton.transform.parent.gameObject.SetActive(true);		
		}
	}
	
	/// <summary>
	/// Builds the text for the native popup. Some codes, and any unlisted code, get the English
	/// message.
	/// </summary>
	public string ShowNetWorkMessage()
	{
		if(J_MENUPlay.getLangWords()=="de")
		{
			return "Es besteht keine Verbindung zum Internet. Bitte prüfen Sie die Interneteinstellungen.";
		}else if(J_MENUPlay.getLangWords()=="es")
		{
			return "El dispositivo no está conectado a internet. Por favor verifica tu configuración de internet.";
		}else if(J_MENUPlay.getLangWords()=="fr")
		{
			return "Le périphérique n'est pas connecté à internet. Merci de vérifier vos paramètres internet.";
		}else if(J_MENUPlay.getLangWords()=="it")
		{
			return "Il dispositivo non è connesso a Internet. Si prega di verificare le impostazioni Internet.";
		}else if(J_MENUPlay.getLangWords()=="jp")
		{
			return "お使いのデバイスはインターネットに接続されていません。  インターネット設定をご確認ください。";
		}else if(J_MENUPlay.getLangWords()=="ko")
		{
			return "The device is not connected to the internet. Please check your internet settings.";
		}else if(J_MENUPlay.getLangWords()=="nl")
		{
			return "Je bent niet verbonden met internet. Controleer aub je internet instellingen.";
		}else if(J_MENUPlay.getLangWords()=="no")
		{
			return "The device is not connected to the internet. Please check your internet settings.";
		}else if(J_MENUPlay.getLangWords()=="pt")
		{
			return "O dispositivo não está ligado à Internet. Por favor, verifique suas configurações de Internet.";
		}else if(J_MENUPlay.getLangWords()=="ru")
		{
			return "Устройство не подключено к Интернету. Пожалуйста, проверьте настройки Интернета.";
		}else if(J_MENUPlay.getLangWords()=="se")
		{
			return "Enheten är inte ansluten till internet. Kontrollera dina internetinställningar.";
		}else if(J_MENUPlay.getLangWords()=="tr")
		{
			return "Aygıt Internet'e bağlı değildir. İnternet ayarlarınızı kontrol edin.";
		}else if(J_MENUPlay.getLangWords()=="en")
		{
			return "The device is not connected to the internet. Please check your internet settings.";
		}else if(J_MENUPlay.getLangWords()=="zh")
		{
			return "设备未能连接到网络，请检查您的网络设置。";
		}else if(J_MENUPlay.getLangWords()=="tw")
		{
			return "設備未能連接到網路，請檢查您的網路設置.";
		}else
		{
			return "The device is not connected to the internet. Please check your internet settings.";
		}
	}
}
