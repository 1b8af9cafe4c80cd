/*
 * Handles Google Play billing through GoogleIAB, using event handlers attached in Start. Five
 * seconds after start it queries inventory for every SKU. The query stores each price in
 * PlayerPrefs under the product id and consumes any owned item. A completed consumption grants
 * coins and sets NoAdsDone according to the SKU's position in allSkus. The all-cars purchase is
 * not consumed on purchase; instead it unlocks every car and removes ads at once.
 */
using UnityEngine;
using System.Collections.Generic;


public class InAppPurchaseManager : MonoBehaviour
{

	/// <summary>
	/// The PlayerPrefsX key under which Start writes its price array.
	/// </summary>
	public static string pricesArrayKey="pricesArrayKey";
	/// <summary>
	/// Order matters, because consumePurchaseSucceededEvent matches grants by index. Index 6 is the
	/// all-cars item: purchaseSucceededEvent does not consume it, but queryInventorySucceededEvent
	/// consumes every owned item, and that consumption grants 500000 coins.
	/// </summary>
	public static string[] allSkus=new string[]{"com.calvivia.speedxunstoppable.packet","com.calvivia.speedxunstoppable.box","com.calvivia.speedxunstoppable.crate","com.calvivia.speedxunstoppable.pile","com.calvivia.speedxunstoppable.plenty","com.calvivia.speedxunstoppable.load","com.calvivia.speedxunstoppable.allcars"};
	/// <summary>
	/// Null until the first successful inventory query fills it.
	/// </summary>
	public static List<GoogleSkuInfo> storeProducts;
		
		public static List<string> prices=new List<string>();

		// Use this for initialization
		
		void Start()
		{
			
			// Each start overwrites the stored array with these three fixed entries.
			string[] pricestmp=new []{"1","2","3"};
			PlayerPrefsX.SetStringArray(pricesArrayKey, pricestmp);
		
		
			
			
			var base64EncodedPublicKey = "your public key from the Android developer portal here";
			
			// phone specific key
			base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
		
			
			// Listen for all events so we can log to the console
			GoogleIAB.init( base64EncodedPublicKey ); // only needed if you are going to make purchases with GoogleIAB
			// The handlers attach to static GoogleIABManager events, so they react to billing
			// results from any purchase in the game.
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			
			// Invoke starts the inventory query after 5 s by the method's string name.
			Invoke("initQueryInventory",5);
		
		}
		void initQueryInventory()
		{
			
			GoogleIAB.queryInventory(allSkus);
		}
		void billingSupportedEvent()
		{
			Debug.Log( "Balutm billingSupportedEvent" );
		}

		void billingNotSupportedEvent( string error )
		{
			Debug.Log( "Balutm billingNotSupportedEvent: " + error );
		}

		
		void purchaseSucceededEvent( GooglePurchase purchase )
		{
			Debug.Log( "Balutm purchased Item="+purchase.productId);
		
			// Writes 20 "Unlock" entries to StoreManager.UnlockCars and sets NoAdsDone. Every
			// other product is consumed first, and its reward is granted only when the consumption
			// succeeds.
			if(purchase.productId == "com.calvivia.speedxunstoppable.allcars")  
			{
				string[] allunlock=new[]{"Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock","Unlock"};
				PlayerPrefsX.SetStringArray(StoreManager.UnlockCars,allunlock);
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
			}
			else
				GoogleIAB.consumeProduct(purchase.productId);
		}
		
		
		void purchaseFailedEvent( string error,int response )
		{
			Debug.Log( "purchaseFailedEvent: " + error+", response: "+response );
			
			// The inventory query after a failure lets an item left owned be found and consumed in
			// queryInventorySucceededEvent.
			GoogleIAB.queryInventory(allSkus);
			
		}
		
		
		void queryInventoryFailedEvent( string error )
		{
		}

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		storeProducts=skus;
		
	
		foreach(GooglePurchase pch in purchases )
		{
                Debug.Log("Balutm found owned Item Warning..###" + pch.productId);
			
			// Each consumption fires consumePurchaseSucceededEvent, which grants that item's
			// reward.
			GoogleIAB.consumeProduct(pch.productId);
		}
		
		foreach(GoogleSkuInfo gsf in skus)
		{
			// The localized price string is saved with the product id as its key, for example the
			// packet SKU maps to its store price.
			PlayerPrefs.SetString(gsf.productId, gsf.price);
			Debug.Log("-- Found items prices "+PlayerPrefs.GetString(gsf.productId)+" "+gsf.productId);
		}
	}
		
		

		void consumePurchaseSucceededEvent( GooglePurchase purchase )
		{
			// The checks are independent ifs keyed by index: packet gives 5000 coins, box 12000,
			// crate 30000, pile 75000 and plenty 200000. Load (index 5) only sets NoAdsDone, and
			// every branch sets NoAdsDone.
			if(purchase.productId == allSkus[0])
			{
				StoreManager.AddCoins(5000);
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
			}
			
			if(purchase.productId == allSkus[1])
			{
				StoreManager.AddCoins(12000);
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
			}
			if(purchase.productId == allSkus[2])
			{
				StoreManager.AddCoins(30000);
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
			}
			if(purchase.productId == allSkus[3])
			{
				StoreManager.AddCoins(75000);
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
			}
			if(purchase.productId == allSkus[4])
			{
				StoreManager.AddCoins(200000);
                PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
			}
			if(purchase.productId == allSkus[5])
			{
				PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
			}
			if(purchase.productId == allSkus[6])
			{
				StoreManager.AddCoins(500000);
				PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
			}
		// The store page is closed only in the Loopscene1 scene.
		if(Application.loadedLevelName=="Loopscene1")
		{
			if(StorePage.obj)
			{
				StorePage.obj.CloseStorepage();
			}
		}
			if(GameObject.Find("Cointext"))
			{
				// The coin label is refreshed from the stored balance if an object named Cointext
				// exists.
				GameObject.Find("Cointext").GetComponent<TextMesh>().text=StoreManager.SHOWCOINS().ToString();
			}
		}
		
		
		void consumePurchaseFailedEvent( string error )
		{
			Debug.Log( "consumePurchaseFailedEvent: " + error );
		}
	
}
