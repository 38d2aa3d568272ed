/*
 * Runs the garage screen, where the player browses, buys, upgrades and customizes vehicles. Start
 * loads every Car-schema record into cars, instantiates a display model for each, and selects the
 * record whose key matches the user's saved car. The index nowCar is the shared state. Each
 * handler changes either that index or the current car's data (unlock, level, paint, wheel), then
 * FreashPage redraws the paging buttons, lock banner, item lists, stats and prices from it. Paint,
 * wheel and board picks arrive as notifications and are rebroadcast as FreashPartyBusSurface.
 * Horizontal mouse drags page between cars.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
// Manager all car's actions
public class Garage : SDKComponent {


	/// <summary>
	/// Index into both cars and carShows. Both lists are filled in the same order, so one index
	/// selects both the record and its model. OnLeft and OnRight keep it within 0..cars.Count-1.
	/// </summary>
	public int nowCar;
	public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();
	public List<GameObject> carShows = new List<GameObject>();
	public Transform busSpace;
	public Transform ccamera;

	public Button rightButton;
	public Button leftButton;
	public Image rightImage;
	public Image leftImage;
	public Color disableColor;
	public Color enableColor;

	public Text carNeedMoney;
	public Text carPurchasePrice;
	public ItemListCtrl paints;
	public ItemListCtrl wheels;
	public ItemListCtrl borads;

	public float maxSpeedValue = 70;
	public float maxHandle = 60;
	public ImageSlot speedInfo;
	public ImageSlot handlInfo;
	public Text upDateNeedMoney;
	public Text fullDateNeedMoney;

	/// <summary>
	/// Records whether the CarLock tween is currently shown. This way ShowTween and HideTween are
	/// called only when the lock state changes between pages.
	/// </summary>
	bool isnowPageLock =false;
	public GameObject daily;

	public Text nowCarIndex_text;
	public string[] carsName;
	public Text motorNameText;
	public Sprite[] carsNameSprite;
	public Image carsNameImage;
	int curPage = 1;

	/// <summary>
	/// Holds the most recently awakened Garage.
	/// </summary>
	public  static Garage instanse = null;
	void Awake(){
		instanse = this;
	}
	// Use this for initialization
	void Start () {

		// Load carsroot
		List<string> keys = Main.Sington().GetKeysBySchema("Car");
		for (int i = 0; i < keys.Count; i++) {
			GameDataEditor.GDECarData now;
			GameDataEditor.DictionaryExtensions.TryGetCustom (GameDataEditor.GDEDataManager.DataDictionary, keys [i], out now);
			cars.Add (now);
		}

		for (var i = 0; i < cars.Count; i++) {
			// Loads the model prefab named by the record's toshow field from Resources/ShowBus.
			// SetParent with false keeps the prefab's local transform under busSpace.
			GameObject car = (GameObject) Instantiate(Resources.Load("ShowBus/" + cars[i].toshow));
			car.transform.SetParent(busSpace,false);
			carShows.Add(car);
			// If no record matches, nowCar keeps its serialized value.
			if(cars[i].Key == Main.Sington().GetUserData().nowcar){
				nowCar = i;
			}
		}

		FreashPage ();
		PaintClick ();
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeColor");
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeWheel");
		NotificationCenter.DefaultCenter.AddObserver (this, "ChangeBoard");
		// daily bonus
		if (!DailyBonusCtrl.IsGot ()) {
			daily.SetActive(true);
		}

	}
	/// <summary>
	/// Grants one upgrade level without spending any money.
	/// </summary>
	public void WatchSuccess(){
		GetNowCar ().nowLevel++;
		MasterAudio.PlaySound ("upgrade", 1f, null, 0, null);
		FreashPage ();
	}
	/// <summary>
	/// One callback serves both purchases. A locked car is unlocked together with all its paints
	/// and wheels. An unlocked car jumps straight to level 5, the level at which FreashPage hides
	/// the upgrade button.
	/// </summary>
	public override void BuySucceeded(){
		if (!GetNowCar ().isunlcok) {
			GetNowCar ().isunlcok=true; 
			for (int i = 0; i < GetNowCar ().paint_list.Count; i++) {
				GetNowCar ().paint_list[i].isunlcok = true;
			}
			for (int i = 0; i < GetNowCar ().wheel_list.Count; i++) {
				GetNowCar ().wheel_list[i].isunlcok = true;
			}

			SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
			MasterAudio.PlaySound ("Buy", 1f, null, 0, null);
		} else {
			GetNowCar().nowLevel = 5;
			MasterAudio.PlaySound ("upgrade", 1f, null, 0, null);
		}
		FreashPage ();
	}
	public void Play(){
		// Stores the chosen car's key in user data before loading LevelSelect.
		Main.Sington ().GetUserData ().nowcar = GetNowCar ().Key;
		ChangeScene.StartChange ("LevelSelect",2);
	}
	public void OnBack(){
		ChangeScene.StartChange("Cover",2);
	}

	void ChangeColor(NotificationCenter.Notification note){
		// The sender must be an ItemBuyButton; its data becomes the current car's paint.
		GetNowCar ().nowpaint = ((ItemBuyButton)note.sender).data;
		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
		MasterAudio.PlaySound ("Paint", 1f, null, 0, null);
	}
	void ChangeWheel(NotificationCenter.Notification note){
		GetNowCar ().nowwheel = ((ItemBuyButton)note.sender).data;
		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
		MasterAudio.PlaySound ("WheelUpdate", 1f, null, 0, null);
	}
	void ChangeBoard(NotificationCenter.Notification note){
		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
		MasterAudio.PlaySound ("WheelUpdate", 1f, null, 0, null);
	}
	public GameDataEditor.GDECarData GetNowCar(){
		return cars [nowCar];
	}

	void FreashPage(){
		// Paging buttons are disabled at either end. For example, with 4 cars, index 0 disables
		// left and index 3 disables right; with a single car, both are disabled.
		if (nowCar == 0) {
			leftButton.enabled = false;
			leftImage.color = disableColor;
		} else {
			leftButton.enabled = true;
			leftImage.color = enableColor;
		}
		if (nowCar == cars.Count - 1) {
			rightButton.enabled = false;
			rightImage.color = disableColor;
		} else {
			rightButton.enabled = true;
			rightImage.color = enableColor;
		}
		if (motorNameText != null) {
			// carsName and carsNameSprite are indexed by nowCar, so they need at least cars.Count
			// entries.
			motorNameText.text = carsName[nowCar];
		}
		if (carsNameImage != null) {
			carsNameImage.sprite = carsNameSprite[nowCar];
			carsNameImage.SetNativeSize();
		}
		// show the show bus
		for (int i = 0; i < carShows.Count; i++) {
			// Hides every model, then shows only the current one.
			carShows[i].gameObject.SetActive(false);
		}
		carShows [nowCar].gameObject.SetActive (true);

		if(cars[nowCar].isunlcok){
			if(isnowPageLock){
				UITween.HideTween("CarLock");
				isnowPageLock = false;
			}
		}else{
			if(!isnowPageLock){
				UITween.ShowTween("CarLock");
				isnowPageLock = true;
			}
		}

		// The three item lists are rebuilt from the current car each time.
		paints.CreatList (cars [nowCar].paint_list);
		wheels.CreatList (cars [nowCar].wheel_list);
		borads.CreatList (cars [nowCar].borad_list);
		// up or full date button
		upDateNeedMoney.text = string.Empty + cars[nowCar].upDateMoney;
		fullDateNeedMoney.text = "$1.99";
		// Level 5 is treated as fully upgraded, which hides the upgrade button.
		if (cars [nowCar].nowLevel >= 5) {
			UITween.HideTween("UpgradeButton");
		}else {
			UITween.ShowTween("UpgradeButton");
		}


		// Speed Info
		float tempSpeed = cars [nowCar].speed + cars [nowCar].nowLevel * cars [nowCar].speedAdd;
		// Each stat is base + level × per-level gain, and the full value uses level 5. Example:
		// speed 40, speedAdd 4, level 2 gives current 48 and full 60. These are passed to
		// speedInfo together with maxSpeedValue 70.
		float fullSpeed = cars [nowCar].speed + 5 * cars [nowCar].speedAdd;
		float handle = cars [nowCar].handl + cars [nowCar].nowLevel * cars [nowCar].handlAdd;
		float fullHandle = cars [nowCar].handl + 5 * cars [nowCar].handlAdd;

		speedInfo.Init (maxSpeedValue, fullSpeed);
		speedInfo.FreshInfo (tempSpeed);
		handlInfo.Init (maxHandle, fullHandle);
		handlInfo.FreshInfo (handle);

		carNeedMoney.text = string.Empty + cars [nowCar].money;
		// "f2" gives two decimals, so 1.5 is shown as "$1.50".
		carPurchasePrice.text = "$" + cars [nowCar].price.ToString ("f2");
	}
	public void OnFullUpdate(){
		Debug.Log (GetNowCar ().fullUpdatekey);
		// Passes this component to the store purchase. When BuySucceeded runs for an unlocked car,
		// the car goes to level 5.
		SDKManager.Instance().BillItem (this, GetNowCar ().fullUpdatekey);
	}
	public void OnClickUpdate(){
		// The string "UpgradeYes" names the method below, which runs when the confirmation is
		// accepted.
		InfoWindowsCtrl.AddInfo(gameObject,"Do you wanna upgrade this truck?","UpgradeYes",false,string.Empty);	
	}
	// Logic implement
	void UpgradeYes(){
		// Money is checked and deducted before the level rises. On a shortfall, a second window
		// names GoShop instead.
		if (Main.Sington ().GetUserData ().money >= cars[nowCar].upDateMoney) {
			Main.Sington ().GetUserData ().money -= cars [nowCar].upDateMoney;
			cars [nowCar].nowLevel++;
			FreashPage ();
			MasterAudio.PlaySound ("upgrade", 1f, null, 0, null);
		}else{
			InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you want to buy some?","GoShop",false,string.Empty);	
		}
	}
	public void BuyCar(){
		InfoWindowsCtrl.AddInfo (gameObject, "Do you wanna buy this truck?", "BuyCarYes",false,string.Empty);	
	}
	// bus buy logic
	private void BuyCarYes(){
		// Same flow as UpgradeYes: check cash, deduct it, unlock, redraw; otherwise offer the
		// shop.
		if (Main.Sington ().GetUserData ().money >= GetNowCar ().money) {
			Main.Sington ().GetUserData ().money -= GetNowCar ().money;
			GetNowCar ().isunlcok = true;
					FreashPage();
				MasterAudio.PlaySound("Buy",1f,null,0,null);
		}else{
			InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you want to buy some?","GoShop",false,string.Empty);	
		}
	}
	public void PurchaseCar(){
		Debug.Log (GetNowCar ().purchaseId);
		SDKManager.Instance().BillItem (this, GetNowCar ().purchaseId);
	}
	void GoShop(){
		ChangeScene.StartChange ("Shop",2);
	}
	/// <summary>
	/// The index is clamped at 0, and FreashPage redraws even when the index did not change.
	/// </summary>
	public void OnLeft(){
		nowCar--;
		if (nowCar < 0) {
			nowCar = 0;
		}
		FreashPage ();
	}
	public void OnRight(){
		// At the last car the increment is undone, so the index stays at cars.Count-1.
		nowCar++;
		if (nowCar == cars.Count) {
			nowCar--;
		}
		FreashPage ();
	}
	public void OnMoveBtn(){
	
	}
	/// <summary>
	/// Shows one banner and enables one outline. GameObject.Find only finds active objects, so the
	/// three outline objects must be active in the scene.
	/// </summary>
	public void PaintClick(){
		UITween.ShowTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.HideTween ("BoardBanner");
		GameObject.Find ("PaintOutline").GetComponent<Image>().enabled = true;
		GameObject.Find ("WheelOutline").GetComponent<Image>().enabled = false;
		GameObject.Find ("BoardOutline").GetComponent<Image>().enabled = false;
	}
	public void WheelClick(){
		UITween.HideTween ("PaintBanner");
		UITween.ShowTween ("WheelBanner");
		UITween.HideTween ("BoardBanner");
		GameObject.Find ("WheelOutline").GetComponent<Image>().enabled = true;
		GameObject.Find ("PaintOutline").GetComponent<Image>().enabled = false;
		GameObject.Find ("BoardOutline").GetComponent<Image>().enabled = false;
	}
	public void BoardClick(){
		UITween.HideTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.ShowTween ("BoardBanner");
		GameObject.Find ("BoardOutline").GetComponent<Image>().enabled = true;
		GameObject.Find ("PaintOutline").GetComponent<Image>().enabled = false;
		GameObject.Find ("WheelOutline").GetComponent<Image>().enabled = false;
	}


	/// <summary>
	/// World-space point where the current mouse drag began.
	/// </summary>
	Vector3 lastTouchPos;
	bool flag = false;
	bool isMove = false;
	void Update () {
		TouchMove ();
	}
	void TouchMove(){
		if (flag) {
			if(Input.GetMouseButtonDown(0)){
				Debug.Log("aaaaaaa");
				lastTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
			Vector3 currentTouchPos = lastTouchPos - Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The start x minus the current x: more than 0.5 world units (a drag to the left)
			// pages to the previous car, and less than -0.5 pages to the next. Clearing flag makes
			// one drag page only once.
			if(currentTouchPos.x>0.5f){
				flag = false;
				OnLeft();
			}else if(currentTouchPos.x<-0.5f){
				flag = false;
				OnRight();
			}
		}
		// Releasing the mouse button always ends the drag.
		if (Input.GetMouseButtonUp (0)) {
			flag = false;
		}
	}
}
