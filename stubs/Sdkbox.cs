// Stand-in for the Sdkbox in-app purchase plugin (Sdkbox.IAP), a billing service: it answers
// unpaid. A purchase fails, and a restore restores only what a test's own call put in owned.
// The scene wires its callbacks to the handlers of the game's shop button.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sdkbox
{
	public class Product
	{
		public string id, name, price;
	}

	public class IAP : MonoBehaviour
	{
		public List<Product> owned = new List<Product> ();
		public Action<Product, string> onFailure;
		public Action<Product> onRestored;
		public Action<string> onRestoreComplete;

		public void setDebug (bool debug)
		{
		}

		public void purchase (string name)
		{
			onFailure (new Product { name = name }, "not paid");
		}

		public void restore ()
		{
			foreach (Product product in owned) {
				onRestored (product);
			}
			onRestoreComplete ("restored " + owned.Count);
		}
	}
}
