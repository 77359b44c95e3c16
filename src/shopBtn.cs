/*
 * Handles the in-app purchase that removes ads. Clicking the button starts the purchase, and the
 * IAP success and restore callbacks clear GlobVals.hasAds and hide the button. Restoring past
 * purchases is first requested one second after start and then again every three seconds; any
 * exception from a restore is only logged.
 */
using UnityEngine;
using System;

public class shopBtn : MonoBehaviour {

	public MainStageScript reference;
	public GameObject iAP;

	void Start(){
		iAP.GetComponent<Sdkbox.IAP> ().setDebug (false);
		Invoke ("getRestored",1);
	}

	void getRestored(){
		try{
			iAP.GetComponent<Sdkbox.IAP> ().restore();
		}
		catch(Exception e){
			Debug.Log(e);
		}
		// This is rescheduled even when restore throws, so the polling keeps going after a
		// failure.
		Invoke ("getRestored",3);
	}

	void OnMouseDown(){
		if (reference.canClickOnMenuBtn) {
			reference.gym_select.SetActive (false);
			reference.worldPannel.SetActive (false);
			reference.aboutPannel.SetActive (false);
			iAP.GetComponent<Sdkbox.IAP> ().purchase ("No Ads");
		}
	}

	public void onInitialized(bool success){

	}

	public void OnSuccess(Sdkbox.Product product){
		this.gameObject.SetActive (false);
		GlobVals.hasAds = false;
	}

	public void OnFailure(Sdkbox.Product product, string message){}

	public void OnRestored(Sdkbox.Product product){
		Debug.Log ("**++**++ PRODUCT ID: " + product.id);
		if (product.id == "no_ads") {
			GlobVals.hasAds = false;
			this.gameObject.SetActive (false);
		} else {
			GlobVals.hasAds = true;
			gameObject.GetComponent<CircleCollider2D> ().enabled = true;
		}
	}

	public void onCanceled(Sdkbox.Product product){
		Debug.Log ("PurchaseHandler.onCanceled product: " + product.name);
	}

	public void onProductRequestSuccess(Sdkbox.Product[] products){
		foreach (Sdkbox.Product p in products) {
			Debug.Log ("Product: " + p.name + " price: " + p.price);
		}
	}

	public void onProductRequestFailure(string message){
		Debug.Log ("PurchaseHandler.onProductRequestFailure: " + message);
	}

	public void onRestoreComplete(string message){
		Debug.Log ("PurchaseHandler.onRestoreComplete: " + message);
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
