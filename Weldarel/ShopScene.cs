/*
 * Runs the shop screen, where five tabs switch between an equipment layer, a shop layer filled per
 * tab, and a top-up layer listing SMS and card rates. Shop items and charge rates are cached in
 * the GGDataBase singleton. When a cache is empty, a request goes out through GGMethod with this
 * object as the callback, and downloadComplete parses the reply, appends it to the cache and
 * rebuilds the rows. showUI sets currentTab, which then decides whether a reply may redraw the
 * shop layer and whether Update refreshes the VIP label.
 */
using UnityEngine;
using melrano;
using weldarel.model;
using System.Collections.Generic;
using weldarel.database;
using weldarel.util;
using com.problem9.payment;

public class ShopScene : weldarel.ADownload
{
		public GameObject layerTrangBi;
		public GameObject layerShop;
		public GameObject layerNapTien;
		public UISprite[] tabItem;
		public UIScrollView scrollView;
		/// <summary>
		/// Index into tabItem that holds one of the TAB_ values; it starts at 0, so the first
		/// showUI unhighlights tab 0.
		/// </summary>
		int currentTab;
		public UIScrollView gridShop;
		public UIScrollView gridNapTien;
		public UILabel labelVip;

		/// <summary>
		/// Tab ids double as tabItem indexes, so tabItem needs at least five sprites.
		/// </summary>
		int TAB_TB = 0;
		int TAB_VANG = 1;
		int TAB_SAO = 2;
		int TAB_VIP = 3;
		int TAB_NAP = 4;

		public void showUI (int tab)
		{
				// The old tab is unhighlighted before currentTab changes, and then the new one is
				// highlighted.
				tabItem [currentTab].spriteName = "tab-shop2";
				currentTab = tab;
				tabItem [currentTab].spriteName = "tab-shop1";
				if (currentTab == TAB_TB) {
						layerTrangBi.SetActive (true);
						layerNapTien.SetActive (false);
						layerShop.SetActive (false);

				} else if (currentTab == TAB_NAP) {
						layerTrangBi.SetActive (false);
						layerNapTien.SetActive (true);
						layerShop.SetActive (false);
				} else {
						// Shop tabs clear the VIP text, and on the top-up tab Update rewrites it
						// every frame.
						labelVip.text = string.Empty;
						layerTrangBi.SetActive (false);
						layerNapTien.SetActive (false);
						layerShop.SetActive (true);
						// A non-empty cache is treated as complete; otherwise the getShop reply
						// builds the rows through downloadComplete.
						if (GGDataBase.getInstanse ().listItemShop.Count > 0) {
								fillDataShop ();
						} else {
								GGMethod.getInstance ().getShop (this);
						}
				}
		}

		public void vipClick ()
		{
				Object obj = Resources.Load ("Prefabs/NGUI/ShopScene/PopupVip", typeof(Object));
				GameObject box = NGUITools.AddChild (GameObject.Find ("UI Root"), obj as GameObject);
		}

		public void tabThuongClicked ()
		{
				// Reselecting the open tab does nothing, so rows are not rebuilt and no request is
				// repeated.
				if (currentTab != TAB_VANG) {
						showUI (TAB_VANG);
				}
		}

		public void tabVipClicked ()
		{
				if (currentTab != TAB_VIP) {
						showUI (TAB_VIP);
				}
		}

		public void tabVinhDuClicked ()
		{
				if (currentTab != TAB_SAO) {
						showUI (TAB_SAO);
				}
		}

		public void tabBaoClicked ()
		{
				if (currentTab != TAB_TB) {
						showUI (TAB_TB);
				}
		}

		public void tabNapTienClicked ()
		{
				// With SubmitApple set, product data comes from IAPController and the top-up tab
				// is not opened.
				if (GGMethod.SubmitApple) {
						this.GetComponent<IAPController> ().getProductData ();
				} else if (currentTab != TAB_NAP) {
						showUI (TAB_NAP);
						// Rates are requested only when no card or SMS rates are cached yet; the
						// reply fills the list via fillTheCao.
						if (GGDataBase.getInstanse ().listCardCharge.Count <= 0 && GGDataBase.getInstanse ().listSmsCharge.Count <= 0) {
								GGMethod.getInstance ().getTyGia (this);
						}
						// Each group is toggled only if GameObject.Find returns it, and Find skips
						// inactive objects, so a group that is already hidden is left as it is.
						GameObject appota = GameObject.Find ("GroupAppota");
						GameObject weldarel = GameObject.Find ("GroupWeldarel");
						GameObject weldarel1 = GameObject.Find ("GroupWeldarel1");
						GameObject mworks = GameObject.Find ("GroupMWork");
						if(appota != null)
							appota.SetActive (false);
						if(weldarel != null)
							weldarel.SetActive (false);
						if(mworks != null)
							mworks.SetActive (true);
						if(weldarel1 != null)
							weldarel1.SetActive (false);
			
				}
				
		}

		public void btnNapAppotaClick()
		{
		}

		/// <summary>
		/// Builds one row per SMS rate and then per card rate. count runs on across both lists so
		/// rows stack 64 units apart without overlap. Old rows are destroyed first, as in
		/// fillDataShop, so a refill does not stack on them.
		/// </summary>
		public void fillTheCao ()
		{
				int count = 0;
				// Destroy is deferred to the end of the frame, so children keep their indexes and
				// childCount stays fixed while this loop runs.
				for (int j = 0; j < gridNapTien.transform.childCount; j++) {
						Destroy (gridNapTien.transform.GetChild (j).gameObject);
				}
				SmsChargeModel model;
				for (int i = 0; i < GGDataBase.getInstanse().listSmsCharge.Count; i++) {
						Object obj = Resources.Load ("Prefabs/NGUI/ShopScene/ItemNapTien", typeof(Object));
						GameObject box = NGUITools.AddChild (gridNapTien.gameObject, obj as GameObject); 
						ItemCharge item = box.GetComponent<ItemCharge> ();
						// For example, with two SMS rates the first card rate gets count 2 and
						// sits at y = -128.
						box.transform.localPosition = new Vector3 (0, count * -64);
						model = GGDataBase.getInstanse ().listSmsCharge [i] as SmsChargeModel;
						item.price.text = model.price+"";
						item.desc.text = model.desc;
						count++;
				}
				for (int j = 0; j < GGDataBase.getInstanse ().listCardCharge.Count; j++) {
						Object obj = Resources.Load ("Prefabs/NGUI/ShopScene/ItemNapTien", typeof(Object));
						GameObject box = NGUITools.AddChild (gridNapTien.gameObject, obj as GameObject); 
						ItemCharge item = box.GetComponent<ItemCharge> ();
						box.transform.localPosition = new Vector3 (0, count * -64);
						item.price.text = GGDataBase.getInstanse().listCardCharge[j].price+"";
						item.desc.text = GGDataBase.getInstanse().listCardCharge[j].desc;
						count ++;
				}
		}

		private void fillDataShop ()
		{
				List<ShopItemModel> list = GGDataBase.getInstanse ().listItemShop;
				int count = 0;
				
				// This stays 0 when currentTab is not a shop tab, as when Start calls this method
				// before showUI; then only items with shop_type 0 match.
				int shopType = 0;
				if (currentTab == TAB_VANG) {
						shopType = ShopItemModel.SHOP_1;
				} else if (currentTab == TAB_SAO) {
						shopType = ShopItemModel.SHOP_2;
				} else if (currentTab == TAB_VIP) {
						shopType = ShopItemModel.SHOP_3;
				}

				for (int j = 0; j < gridShop.transform.childCount; j++) {
						Destroy (gridShop.transform.GetChild (j).gameObject);
			
				}
				for (int i = 0; i < list.Count; i++) {
						if (list [i].shop_type == shopType) {
								// VIP items use a taller prefab, so their rows step 278 units
								// instead of 143, and the third VIP row sits at y = -556.
								if (shopType == ShopItemModel.SHOP_3) {
										Object obj = Resources.Load ("Prefabs/NGUI/ShopScene/ItemShopVip", typeof(Object));
										GameObject box = NGUITools.AddChild (gridShop.gameObject, obj as GameObject); 
										ItemShopVip item = box.GetComponent<ItemShopVip> ();
										box.transform.localPosition = new Vector3 (0, count * -278);
										item.initData (list [i]);
								} else {
										Object obj = Resources.Load ("Prefabs/NGUI/ShopScene/ItemShop", typeof(Object));
										GameObject box = NGUITools.AddChild (gridShop.gameObject, obj as GameObject); 
										ItemShop item = box.GetComponent<ItemShop> ();
										box.transform.localPosition = new Vector3 (0, count * -143);
										item.initData (list [i]);
								}
								// count rises only for matching items, so skipped items leave no
								// gap.
								count++;
						}
				}
				scrollView.ResetPosition ();
		}

		public void cardPopup ()
		{
				// Card rates come only from the ACTION_TY_GIA reply, and until that reply has
				// added some, the popup is not opened.
				if (GGDataBase.getInstanse ().listCardCharge.Count > 0) {
						Object obj = Resources.Load ("Prefabs/NGUI/ShopScene/PopupCard", typeof(Object));
						GameObject box = NGUITools.AddChild (this.gameObject, obj as GameObject);
				} else {
						ToastMsg ("Nạp tiền bằng thẻ cào đang bảo trì.");
				}

		}

		public void smsPopup ()
		{
				if (GGDataBase.getInstanse ().listSmsCharge.Count > 0) {
						Object obj = Resources.Load ("Prefabs/NGUI/ShopScene/PopupSms", typeof(Object));
						GameObject box = NGUITools.AddChild (this.gameObject, obj as GameObject);
						PopupSms popup = box.GetComponent<PopupSms> ();
						// The labels show the first SMS rate, which is the same entry
						// PopupSms.sendSms sends.
						popup.labelSyntax.text = GGDataBase.getInstanse().listSmsCharge[0].syntax;
						popup.labelNumber.text = GGDataBase.getInstanse().listSmsCharge[0].number;
				} else {
						ToastMsg ("Nạp tiền bằng tin nhắn đang bảo trì.");
				}	
		}
		// Use this for initialization
		void Start ()
		{
				// In NGUI colour markup, [ffff00] starts yellow and [-] ends it; with vipId 2 the
				// text names VIP 2 and the next level VIP 3.
				labelVip.text = "Nạp càng nhiều, càng nhiều lợi ích. Đang là [ffff00]VIP " + UserModel.getInstance ().vipId + "[-] - nạp thêm [ffff00]" + UserModel.getInstance ().goldNextVip + "[-] vàng nữa sẽ lên [ffff00]VIP " + (UserModel.getInstance ().vipId + 1) + "[-]";
				// With a cached shop list the rows are built at once; otherwise showUI and the
				// server reply build them. The top-up rows are built from the cached rates.
				if (GGDataBase.getInstanse ().listItemShop.Count > 0) {
						fillDataShop ();
				}
				fillTheCao ();
				// The screen opens on the equipment tab, which leaves the VIP text set above
				// unchanged.
				this.showUI (TAB_TB);
				
		}

		public override void downloadComplete (int actionId, byte[] data)
		{
				base.downloadComplete (actionId, data);
				if (actionId == GGMethod.GET_SHOP) {
						CommonVector model = GGMethod.parse<CommonVector> (data);
						// Each shop item is six longs (shop_type, class_id, item_id, shopId,
						// price, price_type), so 12 longs give two items, which are appended to
						// the cached list.
						for (int i = 0; i < model.aLong.Count; i += 6) {
								ShopItemModel entity = new ShopItemModel ();
								entity.shop_type = (int)model.aLong [i];entity.class_id = (int)model.aLong [i + 1];entity.item_id = (int)model.aLong [i + 2];
								entity.shopId = (int)model.aLong [i + 3];entity.price = (int)model.aLong [i + 4]; entity.price_type = (int)model.aLong [i + 5];
								GGDataBase.getInstanse ().listItemShop.Add (entity);
						}
						// After the list arrives the shop layer is shown and rows are built, unless
						// the player has moved on to the equipment or top-up tab.
						if (currentTab != TAB_TB && currentTab != TAB_NAP) {
								layerTrangBi.SetActive (false);
								layerShop.SetActive (true);
								layerNapTien.SetActive (false);
								this.fillDataShop ();
						}
						fillTheCao ();
				} else if (actionId == GGMethod.ACTION_TY_GIA) {
						CommonVector res = GGMethod.parse<CommonVector> (data) as CommonVector;
						// The first three longs are on/off flags for each card type, where 1 means
						// enabled.
						int mobi = (int)res.aLong [0];
						int vina = (int)res.aLong [1];
						int vt = (int)res.aLong [2];
						GGDataBase.getInstanse ().cardMobi = mobi == 1 ? true : false;
						GGDataBase.getInstanse ().cardVina = vina == 1 ? true : false;
						GGDataBase.getInstanse ().cardViettel = vt == 1 ? true : false;
						for (int i = 0; i < res.aString.Count; i++) {
							// Prices start at aLong[3], so string i pairs with aLong[3 + i].
							int p = (int)res.aLong[3+i];
							string s = res.aString[i];
							// An '@' after the first character marks an SMS rate packed as
							// desc@syntax@number, so a@b@c gives desc a, syntax b and number c;
							// any other string, including one that starts with '@', becomes a card
							// rate.
							if(s.IndexOf("@") > 0){
								string[] s1 = s.Split('@');
								SmsChargeModel model1 = new SmsChargeModel();
								model1.desc = s1[0];
								model1.syntax = s1[1];
								model1.number = s1[2];
								model1.price = p;
								// Rates are appended without clearing the cache first, and
								// tabNapTienClicked requests rates only when both lists are empty.
								GGDataBase.getInstanse().listSmsCharge.Add(model1);
							}else{
								CardChargeModel model2 = new CardChargeModel();
								model2.desc = s;
								model2.price = p;
								GGDataBase.getInstanse().listCardCharge.Add(model2);
							}
						}
						this.fillTheCao ();
				}
		}

		// Update is called once per frame
		void Update ()
		{
				// The label is rewritten each frame on the top-up tab, so the VIP level and the
				// gold still needed follow UserModel as it changes.
				if (currentTab == TAB_NAP) {
						labelVip.text = "Nạp càng nhiều, càng nhiều lợi ích. Đang là [ffff00]VIP " + UserModel.getInstance ().vipId + "[-] - nạp thêm [ffff00]" + UserModel.getInstance ().goldNextVip + "[-] vàng nữa sẽ lên [ffff00]VIP " + (UserModel.getInstance ().vipId + 1) + "[-]";
				}
		}
}
